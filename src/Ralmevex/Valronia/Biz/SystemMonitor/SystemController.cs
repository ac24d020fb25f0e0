/*
 * Starts and stops the components listed by MetadataParse in groups ordered by their start
 * numbers. SetComponentOrder loads each component's factory by reflection and files its lifecycle
 * methods into index-aligned group lists keyed by start number; ChangeExecuteOrder then sorts
 * those groups in ascending order. Initialize and Release start every member of a group
 * asynchronously and poll waitFlag until each one has called SetSuccessState. They abort when
 * SetErrorState raises a break flag for an error or a timer timeout. Any failure calls StopIIS,
 * which stops the IIS site bound to port 801 and the server and sets errorFlag so later callbacks
 * are ignored.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Reflection;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Microsoft.Web.Administration;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
     public class SystemController:ISystemMonitorComponent
     {
  
         private delegate void InitializeEventHandler();

         private delegate void FinalizeEventHandler();

         /// <summary>
         /// Every bound component method must match this signature. Its observer carries a Key made
         /// of the assembly name plus a suffix, which is the form that SetSuccessState and
         /// SetErrorState parse.
         /// </summary>
         private delegate void ExecuteEventHandler(SystemObserverImpl observer);
         /// <summary>
         /// ChangeIISStates compares this port with the port parsed from each site binding when
         /// StopIIS stops the site.
         /// </summary>
         private const int PORTNO = 801;       
         // 初期、終了処理に時間で管理し、超えたら事件を発生
         private const int TIMEOUTSECOND = 15000;

         /// <summary>
         /// A component callback key is the assembly name plus "I" (init) or "F" (final). A timer
         /// key is "I" or "F" followed by "TIMEOUT".
         /// </summary>
         private static readonly string init = "I";

         private static readonly string final = "F";

         /// <summary>
         /// This suffix marks timer keys. Since "ITIMEOUT" ends in "T", it never matches the init
         /// or final suffix tests in SetErrorState.
         /// </summary>
         private static readonly string timeout = "TIMEOUT";

         // 初期化（以下、ロック）
         private static object locker = new object();

         // 起動（以下、ロック）
         private static object initLocker = new object();

         // 終了（以下、ロック）
         private static object releaseLocker = new object();

         // 初期化済みのフラグ
         private bool initializeFlag = false;

         // 再起動のフラグ
         private bool restartFlag = false;

         // 待ち中のシスコン数
         private List<List<ExecuteEventHandler>> executeInitList = new List<List<ExecuteEventHandler>>();

         // 待ち中のシスコン数
         private List<List<string>> keyInitList = new List<List<string>>();

         // 待ち中のシスコン数
         private List<int> orderInitList = new List<int>();

         /// <summary>
         /// This counts the members of the running group that have not yet reported success; -1
         /// means no group is running. For example, a group of 3 starts at 3, and the wait loop
         /// ends after three SetSuccessState calls.
         /// </summary>
         private int waitFlag = -1;

         /// <summary>
         /// SetErrorState raises this flag for an init failure or an init timeout. The Initialize
         /// wait loop polls it, clears it and throws.
         /// </summary>
         private bool initBreakFlag = false;

         /// <summary>
         /// This is the release counterpart of initBreakFlag, polled by the Release wait loop.
         /// </summary>
         private bool finalBreakFlag = false;

         /// <summary>
         /// It is set by StopIIS and cleared when Initialize starts again. Until then, every success
         /// and error callback is ignored.
         /// </summary>
         private bool errorFlag = false;

         private Log log = Log.GetLogger();

         /// <summary>
         /// executeReleaseList, keyReleaseList and orderReleaseList are index-aligned: position n
         /// of each refers to the same start number. Within a group, key j names handler j.
         /// </summary>
         private List<List<ExecuteEventHandler>> executeReleaseList = new List<List<ExecuteEventHandler>>();

         private List<List<string>> keyReleaseList = new List<List<string>>();

         /// <summary>
         /// Start numbers are unique within this list, because SaveReleaseOrder appends to an
         /// existing group instead of adding a duplicate.
         /// </summary>
         private List<int> orderReleaseList = new List<int>();

         /// <summary>
         /// This becomes true only after every init group finishes. Release does nothing unless it
         /// is true, and Release's finally block sets it back to false.
         /// </summary>
         public bool IsInitialize
        {
            get { return initializeFlag; }
        }

         /// <summary>
         /// Initialize sets this to true before any work, and Release sets it to false.
         /// </summary>
         public bool RestartFlag
         {
             get { return restartFlag; }
         }

         private ISystemMonitor systemMonitor;

         /// <summary>
         /// GetSystemEditor creates this on first use; Release sets it back to null, so the next
         /// call builds a new editor.
         /// </summary>
         private ISystemEditor editor = null;
         
         // デフォルト
         public void Initialize()
         {
             // initLocker serializes Initialize calls only. Release takes releaseLocker, so this
             // lock does not keep the two methods apart.
             lock ( initLocker )
             {
                 //起動の時だけ
                 if (!initializeFlag)
                 {
                     // Clearing errorFlag lets callbacks count again after an earlier StopIIS.
                     // Without it, every SetSuccessState would return early and the wait loop
                     // could only end through an exception.
                     restartFlag = true;
                     errorFlag = false;
                     try
                     {
                         //メタデータの取得
                        MetadataParse MP = new MetadataParse();
                        // If this returns null, the try block ends without logging success or
                        // setting initializeFlag, so IsInitialize stays false.
                        List<AbstractComponentInfo> componentInfos = MP.GetComponentInfoList();

                         if (componentInfos != null)
                         {

                             // シスコン初期、終了処理をリストに加える
                             for (int i = 0; i < componentInfos.Count; i++)
                             {
                                 var info = componentInfos[i];
                                 // Each entry adds its delegates to the unsorted group lists. A
                                 // missing assembly or type throws here and lands in the catch
                                 // below.
                                 SetComponentOrder(info);
                             }

                             // 根据命令重进行顺序排列
                             ChangeExecuteOrder();

                             // 先初期化
                             for (int i = 0; i < executeInitList.Count; i++)
                             {
                                 //进行初期化
                                 var infoLst = executeInitList[i];
                                 var keyLst = keyInitList[i];
                                 // Each group gets its own timer, whose observer key is "I" +
                                 // "TIMEOUT"; SetErrorState treats that key as an init timeout.
                                 // The using block disposes the timer even when the wait loop
                                 // throws.
                                 using (TimerManager timer = new TimerManager(new SystemObserverImpl(this) { Key = init + timeout }, true))
                                 {
                                     timer.StartTimer(TIMEOUTSECOND);

                                     // 一个时点全部コンポーネント
                                     waitFlag = infoLst.Count;

                                     // All handlers of one start number are started together, so
                                     // members of the same group run concurrently in no fixed
                                     // order.
                                     for (int j = 0; j < infoLst.Count; j++)
                                     {
                                         SystemObserverImpl observer = new SystemObserverImpl(this);
                                         // For example, assembly "Foo.Core" gives the key
                                         // "Foo.CoreI", which SetSuccessState logs as an init
                                         // success.
                                         observer.Key = keyLst[j] + init;

                                         // No AsyncCallback is passed, so the controller only sees
                                         // completion when waitFlag is decremented.
                                         infoLst[j].BeginInvoke(observer,null,null);
                                     }


                                     // コンポーネントの進行courseを待ち
                                     while (waitFlag != 0)
                                     {
                                         // The loop checks every 100 ms. An error throws at once,
                                         // and groups with higher start numbers are never started.
                                         if (initBreakFlag == true)
                                         {
                                             // コンポーネントの初期化処理は失敗、システムを一時停止
                                             initBreakFlag = false;
                                             // The catch below clears all group lists and calls
                                             // StopIIS.
                                             throw new GaiaException();
                                         }

                                         // 演算機パフォーマンス対策
                                         System.Threading.Thread.Sleep(100);
                                     }
                                     // waitFlag goes back to -1 between groups, and this group's
                                     // timer is stopped before the next group starts its own.
                                     waitFlag = -1;
                                     timer.StopTimer();
                                 }
                             }

                             log.Write("初期化処理成功");
                             // 起動完了
                             initializeFlag = true;
                         }
                     }
                     catch (Exception)
                     {
                         log.Write("初期化処理失敗");

                         // 初期化が失敗する、すべてのNULLにする
                         initializeFlag = false;
                         // Every list is cleared so that a later Initialize rebuilds the groups
                         // from metadata. Otherwise SetComponentOrder would append the same
                         // handlers a second time.
                         executeInitList.Clear();
                         executeReleaseList.Clear();
                         orderInitList.Clear();
                         orderReleaseList.Clear();
                         keyInitList.Clear();
                         keyReleaseList.Clear();

                         // StopIIS also sets errorFlag, so callbacks from components still running
                         // after the failure are ignored.
                         StopIIS();
                     }
                     finally
                     {
                         waitFlag = -1;
                     }
                 }
                 else
                 {
                     log.Write("Gaiaシステムを起動中、二回初期化できない");
                 }
             }
         }

         public void Release()
         {
             // A different lock from Initialize. The IsInitialize check means a second Release
             // only logs.
             lock ( releaseLocker )
             {
                 //終了の時だけ
                 if (IsInitialize)
                 {
                     // restartFlag is cleared first, so RestartFlag reads false while release is
                     // running.
                     restartFlag = false;
                     try
                     {
                         // 先初期化、後解放
                         for (int i = 0; i < executeReleaseList.Count; i++)
                         {
                             // 解放する
                             var infoLst = executeReleaseList[i];
                             var keyLst = keyReleaseList[i];
                             // The release timer uses the key "F" + "TIMEOUT"; SetErrorState maps
                             // it to finalBreakFlag.
                             using (TimerManager timer = new TimerManager(new SystemObserverImpl(this) { Key = final + timeout }, true))
                             {
                                 timer.StartTimer(TIMEOUTSECOND);

                                 // 一个时点全部コンポーネント
                                 waitFlag = infoLst.Count;

                                 // Release groups run in ascending ReleaseStartNumber order, each
                                 // waiting like an init group. Keys end in "F" so callbacks are
                                 // logged as release results.
                                 for (int j=0;j<infoLst.Count;j++)
                                 {
                                     SystemObserverImpl observer = new SystemObserverImpl(this);
                                     observer.Key = keyLst[j] + final;
                                     infoLst[j].BeginInvoke(observer, null, null);;
                                 }

                                 // コンポーネントの進行courseを待ち
                                 while (waitFlag != 0)
                                 {
                                     // A failed release stops the remaining groups, and control
                                     // goes to StopIIS in the catch.
                                     if (finalBreakFlag == true)
                                     {
                                         // コンポーネントの終了処理は失敗、システムを一時停止
                                         finalBreakFlag = false;
                                         throw new GaiaException();
                                     }

                                     // 演算機パフォーマンス対策のため
                                     System.Threading.Thread.Sleep(100);
                                 }
                                 waitFlag = -1;
                                 timer.StopTimer();
                             }
                         }

                         log.Write("完了処理成功");
                     }
                     catch (Exception)
                     {
                         log.Write("完了処理失敗");

                         // Even after a failure, the finally block below still resets all state,
                         // so IsInitialize becomes false.
                         StopIIS();
                     }
                     finally
                     {
                         // 終了後、すべてクリアする
                         initializeFlag = false;
                         // The lists are cleared whether release succeeded or not, so Initialize
                         // can rebuild them from scratch.
                         executeInitList.Clear();
                         executeReleaseList.Clear();
                         orderInitList.Clear();
                         orderReleaseList.Clear();
                         keyInitList.Clear();
                         keyReleaseList.Clear();
                         waitFlag = -1;
                         editor = null;
                     }
                 }
                 else
                 {
                     log.Write("Gaiaシステムを完了中、二回完了できない");
                 }
             }
         }

         /// <summary>
         /// Logs the key by its suffix and counts one completion. Callbacks after StopIIS are
         /// dropped, but a key with neither suffix still decrements waitFlag.
         /// </summary>
         public void SetSuccessState(String key)
         {
             // エラー時に何も実施しない
             if (errorFlag)
             {
                 return;
             }

             // key 末尾に 初期化フラグを含める
             if ( key.EndsWith( init ) )
             {
                 log.Write(key + " 初期化処理成功");
             }
             else if (key.EndsWith(final))
             {
                 log.Write(key + " 終了処理成功");
             }

             // Components finish on separate threads. Locking the decrement stops two simultaneous
             // calls from losing a count that the wait loop needs to reach 0.
             lock ( locker )
             {
                 waitFlag--;
             }
         }

         /// <summary>
         /// Raises the break flag for the matching phase and then always calls StopIIS, which sets
         /// errorFlag so every later success or error call is ignored.
         /// </summary>
         public void SetErrorState(String key)
         {
             // エラー時に何も実施しない
             if (errorFlag)
             {
                 return;
             }

             // key 末尾に 初期、終了化フラグを含める
             if ( key.EndsWith(init))
             {
                 log.Write(key + " 初期化処理異常");
                 initBreakFlag = true;
             }
             else if ( key.EndsWith(final))
             {
                 log.Write(key + " 終了処理異常");
                 finalBreakFlag = true;
             }
             // 時間管理するコンポーネント
             // タイムアウト処理のため
             else if (key.EndsWith(timeout))
             {
                 log.Write("タイムアウト、Gaiaシステムを強制に終了した。");
                 // A timer key is "ITIMEOUT" or "FTIMEOUT", so its first letter picks the phase.
                 // For example, "FTIMEOUT" sets finalBreakFlag.
                 if (key.StartsWith(init))
                 {
                     initBreakFlag = true;
                 }
                 else
                 {
                     finalBreakFlag = true;
                 }
             }

             // Reached for every key that gets past the errorFlag check, including one that
             // matched none of the suffixes.
             StopIIS();
         }
        
        public ISystemEditor GetSystemEditor()
        {
            // Creates the editor on the first call and returns the same instance until Release
            // sets it to null.
            return this.editor ?? (this.editor = new SystemEditorImpl());
        }

        public ISystemMonitor GetSystemMonitor()
        {
            // Returns null until an Initialize call has succeeded. Once created, the monitor is
            // kept, even after Release.
            if ( this.systemMonitor == null && this.initializeFlag )
            {
                this.systemMonitor = new SystemMonitorImpl();
            }
            
            return this.systemMonitor; 
        }

        public ISystemPermission GetSystemPermission(string serviceName)
        {
            // The first call builds the loader singleton, which reads the permission XML.
            return SystemPermissionLoader.GetInstance().GetSystemPremissionByServiceName(serviceName);
        }

        // リセット
        public void Reset()
        {
            // If the system was not initialized, Release only logs. Because Release's finally
            // clears initializeFlag, Initialize still runs even when release failed.
            this.Release();

            this.Initialize();
        }

        // ----------------------------------------------以下、Private領域
        // Messageの順序設定
        private void SetComponentOrder( AbstractComponentInfo info )
         {
             // Registers the lifecycle methods of one component under its start numbers. Entries
             // that are neither ComponentInfo nor BasicComponentInfo register nothing.
             Assembly asm = null;
             Type assemblyType = null;

             try
            {
                // Assembly情報を取得する
                asm = Assembly.Load( info.Assembly );
                assemblyType = asm.GetType(info.FactoryClass);
            }
            catch (Exception)
            {
                var exception = new GaiaException("起動コンポーネント[" + info.Assembly + "]を見つからない。",
                    GaiaError.PreCondition, GaiaLevel.High);
                log.Write(exception);

                // After logging a GaiaException that names the assembly, the original exception is
                // rethrown so Initialize's catch still runs.
                throw;
            }

             // A ComponentInfo adds one init and one release handler. A BasicComponentInfo adds
             // two of each, so its first and second steps can fall into different groups.
             if (info is ComponentInfo)
            {
                // ComponentFactory取得
                AbstractComponentFactory factory = (AbstractComponentFactory)assemblyType.InvokeMember(
                    "GetInstance"
                    , BindingFlags.DeclaredOnly
                    | BindingFlags.Public
                    | BindingFlags.Static | BindingFlags.GetProperty
                    | BindingFlags.InvokeMethod
                    , null, null, null);

                // Component取得
                IComponentProcess component = (IComponentProcess)assemblyType.InvokeMember(
                    "GetComponent"
                    , BindingFlags.DeclaredOnly
                    | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
                    | BindingFlags.InvokeMethod
                    , null, factory, new object[] { info.Parameter });

                // Initializeメソッド
                int initOrder = ((ComponentInfo)info).InitStartNumber;
                MethodInfo initMethod = component.GetType().GetMethod("Initialize", BindingFlags.Instance | BindingFlags.Public);
                // With throwOnBindFailure set to true, binding throws unless Initialize takes one
                // SystemObserverImpl and returns void.
                ExecuteEventHandler _Init = (ExecuteEventHandler)Delegate.CreateDelegate(typeof(ExecuteEventHandler), component, initMethod, true);
                // The key stored with each handler is the assembly name, which later becomes the
                // callback key prefix.
                SaveInitOrder(initOrder, _Init, info.Assembly);

                // Releaseメソッド
                int releaseOrder = ((ComponentInfo)info).ReleaseStartNumber;
                MethodInfo releaseMethod = component.GetType().GetMethod("Release", BindingFlags.Instance | BindingFlags.Public);
                ExecuteEventHandler _Release = (ExecuteEventHandler)Delegate.CreateDelegate(typeof(ExecuteEventHandler), component, releaseMethod, true);
                SaveReleaseOrder(releaseOrder, _Release, info.Assembly);}
            else if (info is BasicComponentInfo)
            {
                // BasicComponentFactory取得
                AbstractBasicComponentFactory factory = (AbstractBasicComponentFactory)assemblyType.InvokeMember(
                    "GetInstance"
                    , BindingFlags.DeclaredOnly
                    | BindingFlags.Public
                    | BindingFlags.Static | BindingFlags.GetProperty
                    | BindingFlags.InvokeMethod
                    , null, null, null);

                // BasicComponent取得
                IBasicComponentProcess basicComponent = (IBasicComponentProcess)assemblyType.InvokeMember(
                    "GetBasicComponent"
                    , BindingFlags.DeclaredOnly
                    | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance
                    | BindingFlags.InvokeMethod
                    , null, factory, new object[] { info.Parameter });

                // FirstInitializeメソッド
                int initOrder = ((BasicComponentInfo)info).FirstInitStartNumber;
                MethodInfo initMethod = basicComponent.GetType().GetMethod("FirstInitialize", BindingFlags.Instance | BindingFlags.Public);
                ExecuteEventHandler _Init = (ExecuteEventHandler)Delegate.CreateDelegate(typeof(ExecuteEventHandler), basicComponent, initMethod, true);
                SaveInitOrder(initOrder, _Init, info.Assembly);

                // SecondInitializeメソッド
                int secInitOrder = ((BasicComponentInfo)info).SecondInitStartNumber;
                MethodInfo secInitMethod = basicComponent.GetType().GetMethod("SecondInitialize", BindingFlags.Instance | BindingFlags.Public);
                ExecuteEventHandler _SecInit = (ExecuteEventHandler)Delegate.CreateDelegate(typeof(ExecuteEventHandler), basicComponent, secInitMethod, true);
                // This second init step is grouped by SecondInitStartNumber. It runs before, with,
                // or after the first step depending only on the two numbers.
                SaveInitOrder(secInitOrder, _SecInit, info.Assembly);

                // Releaseメソッド
                int fRelOrder = ((BasicComponentInfo)info).FirstReleaseStartNumber;
                MethodInfo fReleaseMethod = basicComponent.GetType().GetMethod("FirstRelease", BindingFlags.Instance | BindingFlags.Public);
                ExecuteEventHandler _fRelease = (ExecuteEventHandler)Delegate.CreateDelegate(typeof(ExecuteEventHandler), basicComponent, fReleaseMethod, true);
                SaveReleaseOrder(fRelOrder, _fRelease, info.Assembly);

                // Releaseメソッド
                int sRelOrder = ((BasicComponentInfo)info).SecondReleaseStartNumber;
                MethodInfo sReleaseMethod = basicComponent.GetType().GetMethod("SecondRelease", BindingFlags.Instance | BindingFlags.Public);
                ExecuteEventHandler _sRelease = (ExecuteEventHandler)Delegate.CreateDelegate(typeof(ExecuteEventHandler), basicComponent, sReleaseMethod, true);
                // Both release steps are filed separately, just like the two init steps.
                SaveReleaseOrder(sRelOrder, _sRelease, info.Assembly);
            }
         }

        // Message終了カーソルの設定
        private void SaveReleaseOrder(int order, ExecuteEventHandler handler, String key)
        {
            // 「終了実行」のシスコン空くの場合、「終了実行」のカーソルがなく
            if (!orderReleaseList.Contains(order))
            {
                // 「終了実行」のシスコン作成し
                List<ExecuteEventHandler> handlerLst = new List<ExecuteEventHandler>();
                // A new start number opens a group at the end of all three lists, keeping them
                // aligned. For example, orders 5, 2, 5 produce group 5 with two handlers, then
                // group 2 with one.
                handlerLst.Add(handler);
                // 「終了実行」のシスコンリストに加える
                executeReleaseList.Add(handlerLst);
                // キーに加える
                List<string> keyLst = new List<string>();
                keyLst.Add(key);
                keyReleaseList.Add(keyLst);
                // 「終了実行」のカーソルをMessageカーソルリストに加える
                orderReleaseList.Add(order);
            }
            // 「終了実行」のシスコンがある場合、「終了実行」のシスコンに加える
            else
            {
                // シスコン命令を取得する
                int findIndex = orderReleaseList.FindIndex(
                    delegate(int i)
                    {
                        return i == order;
                    }
                );

                // シスコン命令
                List<ExecuteEventHandler> handlers = executeReleaseList[findIndex];
                // findIndex is the group's position, and the handler and key are appended at the
                // same inner index so that keyLst[j] names infoLst[j].
                handlers.Add(handler);
                // 「終了実行」のシスコンに加える
                List<string> keys = keyReleaseList[findIndex];
                keys.Add(key);
            }
         }

        // Message初期化カーソルの設定
        private void SaveInitOrder(int order, ExecuteEventHandler handler, string key)
        {
            // 「初期化実行」のシスコン空くの場合、「初期化実行」のカーソルがなく
            if (!orderInitList.Contains(order))
            {
                // 「初期化実行」のシスコン作成し
                List<ExecuteEventHandler> handlerLst = new List<ExecuteEventHandler>();
                // A new init start number adds an aligned entry to executeInitList, keyInitList
                // and orderInitList.
                handlerLst.Add(handler);
                // 「初期化実行」のシスコンリストに加える
                executeInitList.Add(handlerLst);
                // キーに加える
                List<string> keyLst = new List<string>();
                keyLst.Add(key);
                keyInitList.Add(keyLst);
                // 「初期化実行」のカーソルをMessageカーソルリストに加える
                orderInitList.Add(order);
            }
            // 「初期化実行」のシスコンがある場合、「初期化実行」のシスコンに加える
            else
            {
                // シスコン命令を取得する
                int findIndex = orderInitList.FindIndex(
                    delegate(int i)
                    {
                        return i == order;
                    }
                );

                //シスコン命令
                List<ExecuteEventHandler> handlers = executeInitList[findIndex];
                // An existing start number gets the handler and key appended to its group at
                // matching positions.
                handlers.Add(handler);
                // 「初期化実行」のシスコンに加える
                List<string> keys = keyInitList[findIndex];
                keys.Add(key);

            }
       }

        // 他に設定した命令にしたがって処理順序に変更する
        private void ChangeExecuteOrder()
        {
            // Builds sorted copies rather than sorting in place, because the old order list is
            // needed to find each group's old index. For example, [5, 2, 9] sorts to [2, 5, 9],
            // and the lookups return old indexes 1, 0 and 2.
            List<List<ExecuteEventHandler>> newExecuteInitList = new List<List<ExecuteEventHandler>>();
            List<List<String>> newKeyInitList = new List<List<String>>();
            List<int> newOrderInitList = new List<int>();

            List<List<ExecuteEventHandler>> newExecuteReleaseList = new List<List<ExecuteEventHandler>>();
            List<List<String>> newKeyReleaseList = new List<List<String>>();
            List<int> newOrderReleaseList = new List<int>();

            // 新しい配列に予め保存して
            newOrderInitList.AddRange(orderInitList);
            // 新しい配列に予め保存して
            newOrderReleaseList.AddRange(orderReleaseList);

            // 整列実行
            newOrderInitList.Sort();
            newOrderReleaseList.Sort();

            // FindIndex matches exactly one group here, because start numbers within a list are
            // unique.
            for (int i = 0; i < newOrderInitList.Count; i++)
            {
                //初期化
                int findIndex = orderInitList.FindIndex(delegate(int m) { return m == newOrderInitList[i]; });
                // 命令リストに加える
                newExecuteInitList.Add(executeInitList[findIndex]);
                // KeyにExecuteListを保存して
                newKeyInitList.Add(keyInitList[findIndex]);
            }

            for (int i = 0; i < newOrderReleaseList.Count; i++)
            {
                // 終了する
                int findIndex = orderReleaseList.FindIndex(delegate(int m) { return m == newOrderReleaseList[i]; });
                // 命令リストに加える
                newExecuteReleaseList.Add(executeReleaseList[findIndex]);
                // KeyにExecuteListを保存して
                newKeyReleaseList.Add(keyReleaseList[findIndex]);
            }

            // Keyに配列に保存して
            executeInitList = newExecuteInitList;
            // All six lists are replaced together, so the order, key and handler lists stay
            // aligned.
            keyInitList = newKeyInitList;
            orderInitList = newOrderInitList;
            executeReleaseList = newExecuteReleaseList;
            keyReleaseList = newKeyReleaseList;
            orderReleaseList = newOrderReleaseList;
         }

        // 初期化失敗に、強制に完了処理を実施する
        private void StopIIS()
         {
             // Passing false stops the site that has a binding on PORTNO.
             ChangeIISStates(false, PORTNO);

             // エラー発生フラグ、resetされない前にだけusable
             errorFlag = true;

             // サーバを停止する
             Ralmevex.Valronia.Biz.Common.SystemMonitor.SystemMonitorFactory.GetInstance().StopServer();
         }
         /**
          * IIS停止/running
          * 
          * @param flag 開始/停止
          * @param portNo port番号
          */
         [SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
         private void ChangeIISStates( bool flag, int portNo )
         {
             // Scans the IIS sites for a binding on portNo and starts or stops the first site that
             // has one. Later sites are not examined.
             ServerManager serverManager = new ServerManager();
             // サイト分、全部
             foreach (Site site in serverManager.Sites)
             {
                 bool catchFlag = false;

                 var bindings = site.Bindings;
                 // 経過ための各ポート
                 foreach (Binding binding in bindings)
                 {
                     string port = "";
                     string bindingInfo = binding.BindingInformation;
                     // IIS binding information has the form "ip:port:host", so i and j normally
                     // point to the two colons around the port.
                     int i = bindingInfo.IndexOf(':');
                     int j = bindingInfo.LastIndexOf(':');
                     if (i != -1 && j != -1)
                     {
                         if (i == j)
                         {
                             // With a single colon, every digit in the string is concatenated. For
                             // example, ":801" gives "801".
                             for (int k = 0; k < bindingInfo.Length; k++)
                             {
                                 if (bindingInfo[k] >= '0' && bindingInfo[k] <= '9')
                                 {
                                     port += bindingInfo[k];
                                 }
                             }
                         }
                         else
                         {
                             // Argument evaluation runs from left to right. For "*:801:", i=1 and
                             // j=5: the start is 2, then i becomes 2, so the length is 3 and the
                             // result is "801".
                             port = bindingInfo.Substring(i + 1, j - ++i);
                         }

                         if (!string.IsNullOrEmpty(port) && portNo == int.Parse((port)))
                         {
                            if (flag)
                            {
                               site.Start();
                            }
                            else {
                               site.Stop();
                            }
                             
                             catchFlag = true;
                         }
                     }
                 }

                 // The site that matched has already had all its bindings checked. Breaking here
                 // leaves any other site on the same port untouched.
                 if (catchFlag)
                 {
                     break;
                 }
             }
         }

    }
}
