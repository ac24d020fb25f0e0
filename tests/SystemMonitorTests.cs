/*
 * The tests exercise SystemConfig.xml through SystemEditorImpl, and the start chain through
 * SystemController, whose start reads the component metadata path from the running monitor's
 * editor. Tests that change the config file save its text first and write it back in a finally
 * block. The assembly attribute turns off parallel runs because these tests rewrite shared files.
 * AnsweringComponent reports success to its observer on both Initialize and Release, and its
 * factory returns it for any class name the metadata gives.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gaia.Tests
{
    public class SystemMonitorTests
    {
        /// <summary>
        /// The path of SystemConfig.xml under the test site root.
        /// </summary>
        private static string ConfigPath
        {
            get { return Path.Combine(TestSite.Root, "xml", "SystemConfig.xml"); }
        }

        [Fact]
        public void SystemEditorReadsAndWritesSystemConfig()
        {
            // The whole file's text is saved so that both the changed value and the added key are
            // undone.
            string original = File.ReadAllText(ConfigPath);
            try
            {
                ISystemEditor editor = new SystemEditorImpl();
                Assert.Equal("Log", editor.GetValue("SystemMonitor.Log.Path").GetSystemConfigValue());
                Assert.Equal(TestSite.Root, editor.GetValue("Gaia.AbsPath").GetSystemConfigValue());
                // An unknown key returns null rather than throwing. An empty key throws, as the
                // next test shows.
                Assert.Null(editor.GetValue("No.Such.Key"));

                editor.SetValue("DBversion", "2.5");
                editor.SetValue("Test.New.Key", "added");
                Assert.Equal("2.5", editor.GetValue("DBversion").GetSystemConfigValue());

                // A fresh editor reads the file again, which shows that SetValue wrote to disk.
                ISystemEditor reread = new SystemEditorImpl();
                Assert.Equal("2.5", reread.GetValue("DBversion").GetSystemConfigValue());
                Assert.Equal("added", reread.GetValue("Test.New.Key").GetSystemConfigValue());
            }
            finally
            {
                File.WriteAllText(ConfigPath, original);
            }
        }

        [Fact]
        public void SystemEditorRejectsEmptyKey()
        {
            Assert.NotNull(TestSite.Root);
            ISystemEditor editor = new SystemEditorImpl();
            // An empty key throws a GaiaException carrying GaiaError.Parameter.
            var e = Assert.Throws<GaiaException>(() => editor.GetValue(""));
            Assert.Equal(GaiaError.Parameter, e.GetError());
        }

        [Fact]
        public void StartReportsFailureWhenAComponentCannotBeCreated()
        {
            const string key = "SystemMonitor.GaiaStartStopMeta.xml";
            string original = File.ReadAllText(ConfigPath);
            // The start reads the metadata path through the running monitor's editor.
            ISystemEditor editor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemEditor();
            // The current metadata path is saved. The finally block resets it through this editor
            // before restoring the file's text.
            string meta = editor.GetValue(key).GetSystemConfigValue();
            try
            {
                // This metadata names a component that cannot be created, so Initialize leaves
                // IsInitialize false instead of throwing.
                editor.SetValue(key, Path.Combine("..", "tests", "data", "FailingStartStopMeta.xml"));
                var controller = new SystemController();
                controller.Initialize();
                Assert.False(controller.IsInitialize);

                // Started again (as a continue after a pause does), it takes the component's answer.
                editor.SetValue(key, Path.Combine("..", "tests", "data", "AnsweringStartStopMeta.xml"));
                // The start runs on a task with a 60-second wait, so a start that hangs fails the
                // test instead of blocking it.
                Assert.True(Task.Run(() => controller.Initialize()).Wait(60000));
                Assert.True(controller.IsInitialize);
                controller.Release();
            }
            finally
            {
                editor.SetValue(key, meta);
                File.WriteAllText(ConfigPath, original);
            }
        }
    }

    /// <summary>The factory of a component that answers its start and stop at once, for the start chain in these tests.</summary>
    public class AnsweringComponentFactory : AbstractComponentFactory
    {
        private static readonly AnsweringComponentFactory instance = new AnsweringComponentFactory();

        /// <summary>
        /// new hides the base GetInstance, so callers of this type get the single instance held in
        /// the static field.
        /// </summary>
        public static new AnsweringComponentFactory GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The class name is ignored, and each call returns a new AnsweringComponent.
        /// </summary>
        public override IComponentProcess GetComponent(string concreteClassName)
        {
            return new AnsweringComponent();
        }
    }

    public class AnsweringComponent : IComponentProcess
    {
        /// <summary>
        /// Success is reported at Info level straight to the observer, with no other work.
        /// </summary>
        public void Initialize(ISystemObserver observer)
        {
            observer.SetEvent(new GaiaException("No Error", GaiaError.Success, GaiaLevel.Info));
        }

        public void Release(ISystemObserver observer)
        {
            observer.SetEvent(new GaiaException("No Error", GaiaError.Success, GaiaLevel.Info));
        }
    }
}
