/*
 * Brings the communication managers up and tears them down on a background thread, reporting each
 * outcome to an ISystemObserver through SetEvent instead of through return values or exceptions.
 * Initialize and Release check the observer at once, then queue Init or Final with delegate
 * BeginInvoke and return before that work runs. Init and Final run one at a time under a static
 * lock and switch the initialized flag. Every Get...Manager method throws until Init has set that
 * flag, so callers must wait for the observer's success event before asking for a manager, and
 * should call Release only after that.
 */
using System; 
using Ralmevex.Valronia.Biz.Common.ComApi; 
using Ralmevex.Valronia.Biz.Common.SystemMonitor; 
using Ralmevex.Valronia.Biz.SystemMonitor; 
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.ComApi {      
  using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
  public class ComApiComponent : IComApiComponent,IComponentProcess
  {       
    /// <summary>
    /// These two delegates exist only so that Init and Final can be queued with BeginInvoke.
    /// </summary>
    private delegate void InitializedEventHandler(ISystemObserver observer);
    private delegate void FinalizeEventHandler(ISystemObserver observer);
    /// <summary>
    /// The lock is static, so Init and Final never overlap, even across different ComApiComponent
    /// instances, although the initialized flag belongs to each instance.
    /// </summary>
    private static readonly object comApILock = new object();         

    private ComAdManagerImpl comADManager;
    private ComDiscoveryManagerImpl disManager;
    private ComEmailManagerImpl emailManager;
    private ComHttpManagerImpl  httpManager;
    private ComPjlManagerImpl pjlManager;
    private ComSnmpManagerImpl snmpManager;
    /// <summary>
    /// networkApi, commonApi and pluginApi are used only inside Init, and Final releases every
    /// class through its static Release instead of through these fields.
    /// </summary>
    NetworkAPI networkApi;
    CommonAPI commonApi;
    ComFXManagerImpl fxManager;
    PluginAPI pluginApi;

    internal bool Initialized
    {
        get { return initialized; }
    }

    /// <summary>
    /// The flag is written only inside the lock in Init and Final, but the getters read it without
    /// taking the lock.
    /// </summary>
    private bool initialized;         

    public void Initialize(ISystemObserver observer)
    {
        // The null check runs on the caller's thread, so a null observer throws straight back to
        // the caller instead of being reported as an event.
        if (observer == null)
        {
            throw new GaiaException("observer is null",
                            GaiaError.SYSTEM_WARNING_NULL,
                            GaiaLevel.MIDDLE_ERROR);
        }
             InitializedEventHandler eventhandler =
                 new InitializedEventHandler(Init);
             // The IAsyncResult is discarded and no callback is given, so completion is known only
             // through the observer. Calling Initialize twice queues two Init runs, and the second
             // one reports the "initialized is true" warning.
             eventhandler.BeginInvoke(observer, null, null);      
    }
    
    public void Release(ISystemObserver observer)
    {
        if (observer == null)
        {
            throw new GaiaException("observer is null",
                            GaiaError.SYSTEM_WARNING_NULL,
                            GaiaLevel.MIDDLE_ERROR);
        }
            FinalizeEventHandler eventhandler =
                new FinalizeEventHandler(Final);
            // Like Initialize, this returns before Final has run, and its result arrives only
            // through observer.SetEvent.
            eventhandler.BeginInvoke(observer, null, null);      
    }

    public IComAdManager GetAdManager()
    {
        // Because Initialize returns before Init finishes, calling a getter right after it can
        // still throw here. After Final clears the flag the getter throws again, even though the
        // field still refers to the earlier instance.
        if (!initialized)
        {
            throw new GaiaException("ComApiComponent doesn't Initialize", 
                                     GaiaError.SYSTEM_ERROR_PREPROCESS, 
                                     GaiaLevel.MIDDLE_ERROR);
        }
        return this.comADManager;
    }

    public IComDiscoveryManager GetDiscoveryManager()
    {
        if (!initialized)
        {
            throw new GaiaException("ComApiComponent doesn't Initialize", 
                                        GaiaError.SYSTEM_ERROR_PREPROCESS, 
                                        GaiaLevel.MIDDLE_ERROR);
        } 
       return this.disManager;
    }

    public IComEmailManager GetEmailManager()
    {
        if (!initialized)
        {
            throw new GaiaException("ComApiComponent doesn't Initialize", 
                                        GaiaError.SYSTEM_ERROR_PREPROCESS, 
                                        GaiaLevel.MIDDLE_ERROR);
        }
        return this.emailManager;
    }

    public IComHttpManager GetHttpManager()
    {
        if (!initialized)
        {
            throw new GaiaException("ComApiComponent doesn't Initialize", 
                                        GaiaError.SYSTEM_ERROR_PREPROCESS, 
                                        GaiaLevel.MIDDLE_ERROR);
        }
        return this.httpManager; 
    }

    public IComPjlManager GetPjlManager()
    {
        if (!initialized)
        {
            throw new GaiaException("ComApiComponent doesn't Initialize",
                                        GaiaError.SYSTEM_ERROR_PREPROCESS,
                                        GaiaLevel.MIDDLE_ERROR);
        }
        return this.pjlManager;
    }

    public IComSnmpManager GetSnmpManager()
    {
        if (!initialized)
        {
            throw new GaiaException("ComApiComponent doesn't Initialize",
                                        GaiaError.SYSTEM_ERROR_PREPROCESS,
                                        GaiaLevel.MIDDLE_ERROR);
        }
        return this.snmpManager;
    }
    
    public IComFXManager GetFxManager()
    {
        if (!initialized)
        {
            throw new GaiaException("ComApiComponent doesn't Initialize",
                                        GaiaError.SYSTEM_ERROR_PREPROCESS,
                                        GaiaLevel.MIDDLE_ERROR);
        }
        return this.fxManager;
    }

    /// <summary>
    /// Runs on a thread-pool thread. Every outcome, whether duplicate, success or failure, goes to
    /// the observer, and no exception leaves this method.
    /// </summary>
    private void Init(ISystemObserver observer)
    {
        GaiaException gaiaAlarm;
        lock (comApILock)
        {
            try
            {
                // A repeated Init changes nothing and only reports a warning.
                if (initialized)
                {
                    gaiaAlarm = new GaiaException("initialized is true", 
                                                    GaiaError.SYSTEM_ERROR_PREPROCESS, 
                                                    GaiaLevel.MIDDLE_WARNING);
                    observer.SetEvent(gaiaAlarm);
                    return; 
                }
                //設定環境變數
                string path = ";";
                // The new entry starts with ";" so it stays separate from the existing entries.
                // For example, if Gaia.AbsPath is C:\App, the text appended is
                // ";C:\App\xml\ComApi".
                path += System.IO.Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),@"xml\ComApi");
                Log.WriteLog("ComApi", "environment config", path);
                // The base value is read from the Machine target, so anything earlier added only
                // to this process's PATH is replaced.
                string paths = System.Environment.GetEnvironmentVariable("path", EnvironmentVariableTarget.Machine);
                paths += path;
                // The Process target changes PATH for this running process only and leaves the
                // machine setting alone.
                System.Environment.SetEnvironmentVariable("path", paths, EnvironmentVariableTarget.Process);
                Log.WriteLog("ComApi", "environment config", paths ); 

                Log.WriteLog("ComApi", "Init", "Start");

                comADManager = ComAdManagerImpl.GetInstance();
                Log.WriteLog("ComApi", "ComAdManagerImpl Init", "success"); 
                disManager = ComDiscoveryManagerImpl.GetInstance();
                Log.WriteLog("ComApi", "ComDiscoveryManagerImpl Init", "success");
                emailManager = ComEmailManagerImpl.GetInstance();
                Log.WriteLog("ComApi", "ComEmailManagerImpl Init", "success");
                httpManager = ComHttpManagerImpl.GetInstance();
                Log.WriteLog("ComApi", "ComHttpManagerImpl Init", "success");
                pjlManager = ComPjlManagerImpl.GetInstance();
                Log.WriteLog("ComApi", "ComPjlManagerImpl Init", "success");
                snmpManager = ComSnmpManagerImpl.GetInstance();
                Log.WriteLog("ComApi", "ComSnmpManagerImpl Init", "success"); 
                // NetworkAPI, CommonAPI and PluginAPI need an explicit Init call after
                // GetInstance, while the six manager classes are used as GetInstance returns them.
                networkApi = NetworkAPI.GetInstance();
                Log.WriteLog("ComApi", "NetworkAPI GetInstance", "success");
                networkApi.Init();
                Log.WriteLog("ComApi", "NetworkAPI Init", "success");
                commonApi = CommonAPI.GetInstance();
                Log.WriteLog("ComApi", "CommonAPI GetInstance", "success");
                commonApi.Init();
                Log.WriteLog("ComApi", "CommonAPI Init", "success");

                fxManager= Ralmevex.Valronia.Biz.Common.ComApi.ComFXManagerImpl.GetInstance();
                pluginApi = PluginAPI.GetInstance();
                pluginApi.Init(); 

                
                // The flag is set only after every step above has succeeded. If any step throws,
                // the catch reports failure and the flag stays false, but the fields assigned
                // before the failure keep their values.
                initialized = true;
                gaiaAlarm = new GaiaException("Init is Success", 
                                                GaiaError.NO_ERROR, 
                                                GaiaLevel.MIDDLE_DEBUG);
                observer.SetEvent(gaiaAlarm);
                Log.WriteLog("ComApi", "Init", "End");   
            }
            catch
            {
                // The bare catch takes every exception, and the observer receives only this fixed
                // message, not the exception's details.
                gaiaAlarm = new GaiaException("Init is failed", 
                                                GaiaError.SYSTEM_CLASS_INITIALIZE, 
                                                GaiaLevel.MIDDLE_ERROR);
                observer.SetEvent(gaiaAlarm);
            }
        }
    }

    /// <summary>
    /// Final releases through static Release calls on each class, including ComThreadManager, which
    /// Init never fetched.
    /// </summary>
    private void Final(ISystemObserver observer)
    {
        GaiaException gaiaAlarm;
        lock (comApILock)
        {
            try
            {
                // Releasing without a prior Init only warns. Because the return is inside the try,
                // the finally block still runs and StopServer is still called.
                if (!initialized)
                {
                    gaiaAlarm = new GaiaException("initialized is false",
                                                    GaiaError.SYSTEM_ERROR_PREPROCESS,
                                                    GaiaLevel.MIDDLE_WARNING);
                    observer.SetEvent(gaiaAlarm);
                    return; 
                }

                ComAdManagerImpl.Release();
                ComDiscoveryManagerImpl.Release();
                ComEmailManagerImpl.Release();
                ComHttpManagerImpl.Release();
                ComPjlManagerImpl.Release();
                ComSnmpManagerImpl.Release();
                ComThreadManager comThreadManager = ComThreadManager.GetInstance();
                comThreadManager.Release();
                NetworkAPI.Release();
                CommonAPI.Release();
                ComFXManagerImpl.Release(); 
                PluginAPI.Release();
                // If any Release above throws, the flag stays true, so a later Final will attempt
                // every release again.
                initialized = false;
                gaiaAlarm = new GaiaException("Release is success", 
                                                GaiaError.NO_ERROR, 
                                                GaiaLevel.MIDDLE_DEBUG);
                observer.SetEvent(gaiaAlarm);
            }
            catch
            {            
                gaiaAlarm = new GaiaException("Release failed", 
                                                GaiaError.SYSTEM_CLASS_INITIALIZE, 
                                                GaiaLevel.MIDDLE_ERROR);
                observer.SetEvent(gaiaAlarm);
            }
            finally
            {
              // The finally block runs on every path: success, failure, and the early return when
              // not initialized.
              ComApiFactory comApiFactory = ComApiFactory.GetInstance();
              comApiFactory.StopServer();                 
            }
        }
    }
  }
}
