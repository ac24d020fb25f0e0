using System;
using System.IO;
using System.Reflection;

namespace Gaia.Tests
{
    /// <summary>
    /// The code finds its web root as Directory.GetParent(BaseDirectory).Parent, which needs the trailing separator that
    /// Windows gives. The test host under Mono gives site/bin without it; put it back, as the service host stand-in does.
    /// </summary>
    public static class TestSite
    {
        static TestSite()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase = baseDirectory + Path.DirectorySeparatorChar;
            }
            Root = Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName;
        }

        /// <summary>The web root: site/.</summary>
        public static string Root { get; private set; }
    }
}
