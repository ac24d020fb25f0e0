/*
 * Log component whose life runs through a level: None or SecondEnd, then FirstStart (debug
 * logger), SecondStart (log metadata loaded and database accesser bound), FirstEnd, and finally
 * SecondEnd (the factory's instance is cleared). Each transition runs on its own thread started by
 * AsyncInitialize. The outcome goes to the observer as a GaiaException carrying Success or an
 * error code, and is not thrown to the caller. AddLog, ClearLog and GetLog need SecondStart, while
 * GetDebugLogger already works at FirstStart. The static mainLock serializes the transitions and
 * the database queries.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Data;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Log;
using Ralmevex.Valronia.Biz.LogComponent;
using Ralmevex.Valronia.Biz.Common.Log;

namespace Ralmevex.Valronia.Biz.Log
{
    public class LogComponent : IBasicComponentProcess, ILogComponent
    {
        #region 定数宣言
        private const string METADATAMAPPING = "Mapping.xml";
        private const string ATTRPARAMETERNAME = "ParameterName";
        private const string ATTRCOLUMN = "Column";
        private const string COLUMNDATETIME = "DateTime";
        #endregion

        #region 変数宣言

        /// <summary>
        /// The lock is static, so every LogComponent object shares it. A transition on one object
        /// blocks queries on all of them.
        /// </summary>
        private static readonly object mainLock = new object();

        /// <summary>
        /// It is volatile because the public methods read it without the lock, while another thread
        /// writes it.
        /// </summary>
        private volatile InitializeLevel level;

        /// <summary>
        /// Created on each FirstInitializer run.
        /// </summary>
        private IDebugLogger debugLogger = null;
        /// <summary>
        /// Assigned in SecondInitializer from the accesser singleton.
        /// </summary>
        private LogDataBaseAccesser logDataBaseAccesser = null;
        #endregion

        /// <summary>
        /// Objects are made by LogFactory through Activator with non-public access.
        /// </summary>
        private LogComponent() { }

        #region ILogComponent メンバ

        /// <summary>
        /// 存在Logデータ
        /// </summary>
        public int AddLog(string metaData, Dictionary<string, object> dataList)
        {
            if (this.level != InitializeLevel.SecondStart)
            {
                throw new GaiaException("LogComponent is not Initialized", GaiaError.NotCreatedInstance, GaiaLevel.Fatal);
            }

            if (string.IsNullOrEmpty(metaData))
            {
                throw new GaiaException("MetaData is null or empty", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            if (dataList == null)
            {
                throw new GaiaException("DataList is null", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            // Unlike ClearLog and GetLog, this path does not take mainLock.
            Log log = new Log(metaData, dataList);
            return Convert.ToInt32(log.Save());
        }

        /// <summary>
        /// 根据预设置条件（日付）删除log
        /// </summary>
        public int ClearLog(string metaData, DateTime? startTime, DateTime? endTime)
        {
            if (this.level != InitializeLevel.SecondStart)
            {
                throw new GaiaException("LogComponent is not Initialized", GaiaError.NotCreatedInstance, GaiaLevel.Fatal);
            }

            if (string.IsNullOrEmpty(metaData))
            {
                throw new GaiaException("metaData is null", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            lock (mainLock)
            {
                // For an unknown name GetMeta returns null. LogDataBaseAccesser.ClearLog then
                // throws an IllegalParam GaiaException instead of returning a result.
                return logDataBaseAccesser.ClearLog(LogMetaParser.GetInstance().GetMeta(metaData), startTime, endTime);
            }
        }

        /// <summary>
        /// 获取log列表
        /// </summary>
        public DataTable GetLog(string metaData, DateTime? startTime, DateTime? endTime)
        {
            if (this.level != InitializeLevel.SecondStart)
            {
                throw new GaiaException("LogComponent is not Initialized", GaiaError.NotCreatedInstance, GaiaLevel.Fatal);
            }

            if (string.IsNullOrEmpty(metaData))
            {
                throw new GaiaException("metaData is null", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            lock (mainLock)
            {
                return logDataBaseAccesser.GetLog(LogMetaParser.GetInstance().GetMeta(metaData), startTime, endTime);
            }
        }

        #endregion

        public IDebugLogger GetDebugLogger()
        {
            // Debug logging is allowed from FirstStart, before the database side is ready. It
            // throws in None, FirstEnd and SecondEnd.
            if (this.level != InitializeLevel.FirstStart && this.level != InitializeLevel.SecondStart)
            {
                throw new GaiaException("LogComponent is not Initialized", GaiaError.NotCreatedInstance, GaiaLevel.Fatal);
            }

            return debugLogger;
        }

        #region IBasicComponentProcess メンバ

        /// <summary>
        /// コンポーネントを初期化（非同期式）
        /// </summary>
        /// <param name="observer">Observer</param>
        public void FirstInitialize(ISystemObserver observer)
        {
            // Returns at once, and the result reaches the observer later. Callers must wait for
            // the observer's event before calling SecondInitialize, because a call made too early
            // finds the level still short of FirstStart and reports a mismatch.
            AsyncInitialize(observer, this.FirstInitializer);
        }
        public void SecondInitialize(ISystemObserver observer)
        {
            AsyncInitialize(observer, this.SecondInitializer);
        }

        /// <summary>
        /// ファイナライズ部品（非同期式）
        /// </summary>
        /// <param name="observer">Observer</param>
        public void FirstRelease(ISystemObserver observer)
        {
            // Release reuses AsyncInitialize, so it reports to the observer the same way and needs
            // the same call order.
            AsyncInitialize(observer, this.FirstFinalizer);
        }
        public void SecondRelease(ISystemObserver observer)
        {
            AsyncInitialize(observer, this.SecondFinalizer);
        }

        /// <summary>
        /// 非同期初期化
        /// </summary>
        /// <param name="observer">Observer</param>
        /// <param name="initializer">初期化メソッド</param>
        private static void AsyncInitialize(ISystemObserver observer, ParameterizedThreadStart initializer)
        {
            if (observer == null)
            {
                throw new GaiaException("Observer is null", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            if (initializer == null)
            {
                throw new GaiaException("initializer is null", GaiaError.IllegalParam, GaiaLevel.Exception);
            }

            // If the thread cannot be created or started, the caught exceptions are dropped and
            // the observer receives no event at all.
            try
            {
                // A new thread is a foreground thread by default, so the process does not exit
                // while a transition is running.
                var th = new Thread(initializer);
                th.Start(observer);
            }
            catch (ArgumentNullException)
            {
            }
            catch(ThreadStateException)
            {
            }
            catch (OutOfMemoryException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        /// <param name="observer">Observer</param>
        private void FirstInitializer(object observer)
        {
            // The argument is always the observer handed to Thread.Start in AsyncInitialize.
            ISystemObserver tmpObserver = (ISystemObserver)observer;
            lock (mainLock)
            {
                // First initialization is accepted from None (a fresh object) or SecondEnd (after
                // a full release), so the same object can go through the cycle again. Any other
                // level reports a mismatch and leaves the state as it was.
                if (this.level != InitializeLevel.None && this.level != InitializeLevel.SecondEnd)
                {
                    tmpObserver.SetEvent(new GaiaException("InitializeLevel is mismatch, current=" + this.level, GaiaError.NotCreatedInstance, GaiaLevel.Exception));
                    return;
                }

                this.level = InitializeLevel.FirstStart;
                this.debugLogger = new DebugLogger();
                tmpObserver.SetEvent(new GaiaException("First Initialize Successful", GaiaError.Success, GaiaLevel.Info));
            }
        }
        private void SecondInitializer(object observer)
        {
            ISystemObserver tmpObserver = (ISystemObserver)observer;
            lock (mainLock)
            {
                if (this.level != InitializeLevel.FirstStart)
                {
                    tmpObserver.SetEvent(new GaiaException("InitializeLevel is mismatch, current=" + this.level, GaiaError.NotCreatedInstance, GaiaLevel.Exception));
                    return;
                }

                // If Init throws, level stays FirstStart and the failure is sent to the observer.
                try
                {
                    LogMetaParser.GetInstance().Init();
                }
                catch (Exception ex)
                {
                    tmpObserver.SetEvent(new GaiaException("Second Initialize Failed: " + ex.Message, GaiaError.NotCreatedInstance, GaiaLevel.Fatal));
                    return;
                }
                // The level is set before the accesser is assigned on the next line. ClearLog and
                // GetLog take mainLock before they use the accesser, so they wait until that
                // assignment is done.
                this.level = InitializeLevel.SecondStart;
                this.logDataBaseAccesser = LogDataBaseAccesser.GetInstance();
                tmpObserver.SetEvent(new GaiaException("Second Initialize Successful", GaiaError.Success, GaiaLevel.Info));
            }
        }

        /// <summary>
        /// ファイナライズ部品
        /// </summary>
        /// <param name="observer">Observer</param>
        private void FirstFinalizer(object observer)
        {
            ISystemObserver tmpObserver = (ISystemObserver)observer;
            lock (mainLock)
            {
                // Release is accepted only from SecondStart. FirstEnd then blocks AddLog,
                // ClearLog, GetLog and GetDebugLogger.
                if (this.level != InitializeLevel.SecondStart)
                {
                    tmpObserver.SetEvent(new GaiaException("InitializeLevel is mismatch, current=" + this.level, GaiaError.NotCreatedInstance, GaiaLevel.Exception));
                    return;
                }

                this.level = InitializeLevel.FirstEnd;

                tmpObserver.SetEvent(new GaiaException("First Finalize Successful", GaiaError.Success, GaiaLevel.Info));
            }
        }
        private void SecondFinalizer(object observer)
        {
            ISystemObserver tmpObserver = (ISystemObserver)observer;
            lock (mainLock)
            {
                if (this.level != InitializeLevel.FirstEnd)
                {
                    tmpObserver.SetEvent(new GaiaException("InitializeLevel is mismatch, current=" + this.level, GaiaError.NotCreatedInstance, GaiaLevel.Exception));
                    return;
                }

                // After SecondEnd the factory's component is cleared. GetBasicComponent() then
                // throws, and this object can start again at FirstInitializer.
                this.level = InitializeLevel.SecondEnd;
                LogFactory logFactory = LogFactory.GetInstance();
                logFactory.ClearInstance();
                tmpObserver.SetEvent(new GaiaException("Second Finalize Successful", GaiaError.Success, GaiaLevel.Info));
            }
        }
        #endregion
    }
}
