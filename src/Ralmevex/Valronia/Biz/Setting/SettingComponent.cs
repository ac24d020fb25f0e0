/*
 * Serves system and normal settings to callers and steps through a four-stage start and stop
 * cycle. FirstInitialize, SecondInitialize, FirstRelease and SecondRelease each start a thread.
 * That thread takes a shared lock, checks the current level, does its work, moves the level on and
 * reports to the given observer as a GaiaException carrying a success or error code. Only the
 * second start loads the data accesser, the system setting and the normal setting manager, and
 * most read and write methods refuse to run until it has finished. Callers should wait for each
 * observer event before starting the next stage, because the threads may run in any order and a
 * stage that sees the wrong level only reports a mismatch.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;
using System.Xml.Xsl;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Setting
{
    /// <summary>
    /// SettingComponentクラス
    /// </summary>
    public class SettingComponent : IBasicComponentProcess, ISetting
    {

        /// <summary>
        /// Static, so every instance serializes its lifecycle stages on one lock; the getters and
        /// setters do not take it.
        /// </summary>
        private static readonly Object mainLock = new Object();

        private NormalSettingManager normalSettingManager;
        private SystemSetting systemSetting;
        /// <summary>
        /// Moves FirstStart, then SecondStart, then FirstEnd, then SecondEnd, after which a new
        /// first start may run. It is written only inside mainLock and read without it, hence
        /// volatile. It begins at the enum's zero value.
        /// </summary>
        private volatile InitializeLevel level = 0;

        #region ISettingインターフェことースのメンバー

        /// <summary>
        /// Has no level check and returns null until SecondInitializer first assigns the field.
        /// </summary>
        public SystemSetting GetSystemSettingObj()
        {
            return systemSetting;
        }


        /// <summary>
        /// GetNormalSettingメソッド
        /// </summary>
        public List<SettingInfo> GetNormalSetting(String settingType)
        {
            // Normal settings exist only after SecondInitializer has run the managers' Initializer
            // calls, so every normal-setting method requires SecondStart.
            if (InitializeLevel.SecondStart != level)
            {
                throw new GaiaException("SettingComponent is not Initialized", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }
            if (string.IsNullOrEmpty(settingType))
            {
                throw new GaiaException("settingName is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }

            return normalSettingManager.GetNormalSetting(settingType);
        }


        /// <summary>
        /// GetNormalSettingメソッド
        /// </summary>
        public SettingInfo GetNormalSetting(String settingType, String settingInfoKey)
        {
            if (InitializeLevel.SecondStart != level)
            {
                throw new GaiaException("SettingComponent is not Initialized", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }
            if (string.IsNullOrEmpty(settingType))
            {
                throw new GaiaException("settingName is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }
            if (string.IsNullOrEmpty(settingInfoKey))
            {
                throw new GaiaException("settingInfoKey is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }

            return normalSettingManager.GetNormalSetting(settingType, settingInfoKey);
        }

        /// <summary>
        /// GetSystemSettingメソッド
        /// </summary>
        public String GetSystemSetting(string systemSettingKey)
        {
            // Readable at FirstStart as well as SecondStart, earlier than normal settings; at
            // FirstStart only the system monitor is consulted.
            if ((InitializeLevel.FirstStart != level) && (InitializeLevel.SecondStart != level))
            {
                throw new GaiaException("SettingComponent is not Initialized", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_Low);
            }
            if (string.IsNullOrEmpty(systemSettingKey))
            {
                throw new GaiaException("systemSettingKey is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }

            // The system monitor's editor is asked first, and a value found there wins over the
            // stored system setting.
            SystemMonitorFactory sFactory = SystemMonitorFactory.GetInstance();
            ISystemMonitorComponent sComponent = sFactory.GetSystemMonitorComponent();
            ISystemEditor sEditor = sComponent.GetSystemEditor();

            ISystemConfigInfo configInfo = sEditor.GetValue(systemSettingKey);

            if (configInfo != null)
            {
                return configInfo.GetSystemConfigValue();
            }

            // Falls back to the stored system setting only once SecondStart has loaded it; at
            // FirstStart a key unknown to the monitor yields null.
            if (InitializeLevel.SecondStart == level)
            {
                return systemSetting.GetSystemSetting(systemSettingKey);
            }

            return null;
        }



        /// <summary>
        /// SetNormalSettingメソッド
        /// </summary>
        public void SetNormalSetting(String settingType, SettingInfo info)
        {
            if (InitializeLevel.SecondStart != level)
            {
                throw new GaiaException("SettingComponent is not Initialized", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }
            if (string.IsNullOrEmpty(settingType))
            {
                throw new GaiaException("settingName is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }
            // Unlike the list overloads below, a null entry is an error here, not a silent no-op.
            if (null == info)
            {
                throw new GaiaException("SettingInfo is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }

            normalSettingManager.SetNormalSetting(settingType, info);


        }

        /// <summary>
        /// SetMultiNormalSettingメソッド
        /// </summary>
        public void SetMultiNormalSetting(String settingType, List<SettingInfo> settingInfos)
        {
            if (InitializeLevel.SecondStart != level)
            {
                throw new GaiaException("SettingComponent is not Initialized", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }
            if (string.IsNullOrEmpty(settingType))
            {
                throw new GaiaException("settingName is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }

            // A null or empty list returns without calling the manager, whereas a bad settingType
            // throws.
            if (null == settingInfos)
            {
                return;
            }
            if (settingInfos.Count <= 0)
            {
                return;
            }

            normalSettingManager.SetMultiNormalSetting(settingType, settingInfos);
        }



        /// <summary>
        /// Performs the same checks as SetMultiNormalSetting but calls the manager's plural-named
        /// method, so any difference between the two lies in the manager.
        /// </summary>
        public void SetMultiNormalSettings(string settingType, List<SettingInfo> settingInfos)
        {
            if (InitializeLevel.SecondStart != level)
            {
                throw new GaiaException("SettingComponent is not Initialized", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }
            if (string.IsNullOrEmpty(settingType))
            {
                throw new GaiaException("settingName is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }
            if (settingInfos == null)
            {
                return;
            }
            if (settingInfos.Count <= 0)
            {
                return;
            }
            normalSettingManager.SetMultiNormalSettings(settingType, settingInfos);
        }

        /// <summary>
        /// DeleteNormalSettingメソッド
        /// </summary>
        public void DeleteNormalSetting(String settingType, String key)
        {
            if (InitializeLevel.SecondStart != level)
            {
                throw new GaiaException("SettingComponent is not Initialized", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }
            if (string.IsNullOrEmpty(settingType))
            {
                throw new GaiaException("settingName is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }
            // Both the type and the key must be non-empty before the manager is asked to delete.
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }

            normalSettingManager.DeleteNormalSetting(settingType, key);

        }

        /// <summary>
        /// SetSystemSettingメソッド
        /// </summary>
        public void SetSystemSetting(String key, String value)
        {
            if (InitializeLevel.SecondStart != level)
            {
                throw new GaiaException("SettingComponent is not Initialized", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }
            // Only the key is checked; a null or empty value is passed to the system setting as it
            // is.
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("key is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }

            systemSetting.SetSystemSetting(key, value);
        }


        /// <summary>
        /// SetPingStatusメソッド
        /// </summary>
        public void SetPingStatus(String ip, bool ping)
        {
            // The status, check and transformer methods have no level check. Before the first
            // completed second start the field is null, and these calls throw
            // NullReferenceException.
            systemSetting.SetPingStatus(ip, ping);
        }

        /// <summary>
        /// SetSnmpStatusメソッド
        /// </summary>
        public void SetSnmpStatus(String ip, bool ping)
        {
            systemSetting.SetSnmpStatus(ip, ping);
        }

        public void SetPjlStatus(String ip, bool ping)
        {
            systemSetting.SetPjlStatus(ip, ping);
        }
        /// <summary>
        /// CheckPingStatusメソッド
        /// </summary>
        public bool CheckPingStatus(String ip)
        {
            return systemSetting.CheckPingStatus(ip);
        }

        /// <summary>
        /// CheckPjlStatusメソッド
        /// </summary>
        public bool CheckPjlStatus(String ip)
        {
            return systemSetting.CheckPjlStatus(ip);
        }

        /// <summary>
        /// CheckSnmpStatusメソッド
        /// </summary>
        public bool CheckSnmpStatus(String ip)
        {
            return systemSetting.CheckSnmpStatus(ip);
        }
        
        /// <summary>
        /// Delegates to the system setting without a level check, like the status methods above.
        /// </summary>
        public XslCompiledTransform GetXslTransformer(string xsltPath)
        {
            return this.systemSetting.GetXslTransformer(xsltPath);
        }
        #endregion




        #region IBasicComponentProcessインターフェことースのメンバー

        /// <summary>
        /// FirstInitializeメソッド
        /// </summary>
        public void FirstInitialize(ISystemObserver observer)
        {
            // Returns as soon as the thread starts, so the outcome reaches the caller only through
            // observer.SetEvent.
            AsyncInitialize(observer, new ParameterizedThreadStart(FirstInitializer));

        }

        /// <summary>
        /// SecondInitializeメソッド
        /// </summary>
        public void SecondInitialize(ISystemObserver observer)
        {
            AsyncInitialize(observer, new ParameterizedThreadStart(SecondInitializer));

        }

        /// <summary>
        /// FirstReleaseメソッド
        /// </summary>
        public void FirstRelease(ISystemObserver observer)
        {
            AsyncInitialize(observer, new ParameterizedThreadStart(FirstFinalizer));
        }

        /// <summary>
        /// SecondReleaseメソッド
        /// </summary>
        public void SecondRelease(ISystemObserver observer)
        {
            AsyncInitialize(observer, new ParameterizedThreadStart(SecondFinalizer));
        }
        #endregion


        /// <summary>
        /// Null arguments throw on the caller's thread; everything after that is reported on the
        /// worker thread through the observer. The catch blocks cover only errors from creating or
        /// starting the thread and write them to Trace, and in that case the worker never runs and
        /// the observer gets no event.
        /// </summary>
        private static void AsyncInitialize(ISystemObserver observer, ParameterizedThreadStart initializer)
        {
            if (null == observer)
            {
                throw new GaiaException("Observer is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }
            if (null == initializer)
            {
                throw new GaiaException("initializer is null", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_Low);
            }
            try
            {
                // The observer is passed as the thread's start argument, and each worker casts it
                // back to ISystemObserver.
                Thread initializeThread = new Thread(initializer);
                initializeThread.Start(observer);
            }
            catch (ArgumentNullException ae)
            {
                Trace.WriteLine(ae.InnerException.Message);
            }
            catch (ThreadStateException te)
            {
                Trace.WriteLine(te.InnerException.Message);
            }
            catch (OutOfMemoryException oe)
            {
                Trace.WriteLine(oe.InnerException.Message);
            }
            catch (InvalidOperationException ie)
            {
                Trace.WriteLine(ie.InnerException.Message);
            }
        }

        private void FirstInitializer(Object observer)
        {
            ISystemObserver initializeResult = (ISystemObserver)observer;
            lock (mainLock)
            {
                // Starting is allowed on a fresh component or after a full release, so the whole
                // cycle can repeat.
                if ((InitializeLevel.Uninitialized != level) && (InitializeLevel.SecondEnd != level))
                {
                    initializeResult.SetEvent(new GaiaException("InitializeLevel is mismatch, current=" + level,
                        GaiaError.ErrorCode_SystemError, GaiaLevel.Level_Low));
                    return;
                }

                // The first stage only moves the level; it loads nothing.
                level = InitializeLevel.FirstStart;


                initializeResult.SetEvent(new GaiaException("First Initialize Successful", GaiaError.ErrorCode_Success, GaiaLevel.Level_Unknown));
            }

        }

        private void SecondInitializer(Object observer)
        {

            ISystemObserver initializeResult = (ISystemObserver)observer;
            lock (mainLock)
            {

                try
                {
                    // Requires the first stage to have finished; a thread that finds any other
                    // level reports a mismatch and changes nothing.
                    if (InitializeLevel.FirstStart != level)
                    {
                        initializeResult.SetEvent(new GaiaException("InitializeLevel is mismatch, current=" + level,
                            GaiaError.ErrorCode_SystemError, GaiaLevel.Level_Low));
                        return;
                    }

                    // The three singletons are initialized in this order. The level moves to
                    // SecondStart only after all three Initializer calls return, so a throw leaves
                    // the level at FirstStart and SecondInitialize can be tried again.
                    SettingDataAccesser dbObj = SettingDataAccesser.GetInstance();
                    dbObj.Initializer();

                    systemSetting = SystemSetting.GetInstance();
                    systemSetting.Initializer();

                    normalSettingManager = NormalSettingManager.GetInstance();
                    normalSettingManager.Initializer();

                    level = InitializeLevel.SecondStart;

                    initializeResult.SetEvent(new GaiaException("Second Initialize Successful", GaiaError.ErrorCode_Success, GaiaLevel.Level_Unknown));

                }
                catch
                {
                    // Unassigned fields are skipped. The data accesser is fetched again because
                    // the try block's local is out of scope here.
                    if (systemSetting != null)
                    {
                        systemSetting.ClearInstance();
                    }
                    if (normalSettingManager != null)
                    {
                        normalSettingManager.ClearInstance();
                    }
                    SettingDataAccesser dbObj = SettingDataAccesser.GetInstance();
                    dbObj.ClearInstance();
                    // The caught exception itself is not passed on, so the observer sees only a
                    // generic failure.
                    initializeResult.SetEvent(new GaiaException("Second Initialize false", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_Low));
                }

            }

        }

        private void FirstFinalizer(Object observer)
        {
            ISystemObserver finalizeResult = (ISystemObserver)observer;
            lock (mainLock)
            {
                // The first release mirrors the second start: it needs SecondStart and clears the
                // singletons that stage loaded.
                if (InitializeLevel.SecondStart != level)
                {
                    finalizeResult.SetEvent(new GaiaException("InitializeLevel is mismatch, current=" + level,
                        GaiaError.ErrorCode_SystemError, GaiaLevel.Level_Low));
                    return;
                }

                // Each singleton is fetched through GetInstance before being cleared, and the
                // fields keep their references afterwards.
                systemSetting = SystemSetting.GetInstance();
                systemSetting.ClearInstance();

                normalSettingManager = NormalSettingManager.GetInstance();
                normalSettingManager.ClearInstance();

                SettingDataAccesser dbObj = SettingDataAccesser.GetInstance();
                dbObj.ClearInstance();

                // From FirstEnd on, every normal-setting method and GetSystemSetting throw, since
                // they accept only the start levels.
                level = InitializeLevel.FirstEnd;

                finalizeResult.SetEvent(new GaiaException("First Finalize Successful", GaiaError.ErrorCode_Success, GaiaLevel.Level_Unknown));
            }

        }
        private void SecondFinalizer(Object observer)
        {
            ISystemObserver finalizeResult = (ISystemObserver)observer;
            lock (mainLock)
            {
                // The second release needs FirstEnd.
                if (InitializeLevel.FirstEnd != level)
                {
                    finalizeResult.SetEvent(new GaiaException("InitializeLevel is mismatch, current=" + level,
                        GaiaError.ErrorCode_SystemError, GaiaLevel.Level_Low));
                    return;
                }

                SettingFactory settingFactory = SettingFactory.GetInstance();
                // Drops the factory's cached component, so GetComponent throws and the factory's
                // next GetBasicComponent builds a new SettingComponent.
                settingFactory.ClearInstance();

                // SecondEnd is one of the two levels FirstInitializer accepts, so this object can
                // begin a new cycle.
                level = InitializeLevel.SecondEnd;
                finalizeResult.SetEvent(new GaiaException("Second Finalize Successful", GaiaError.ErrorCode_Success, GaiaLevel.Level_Unknown));

            }

        }
    }



}
