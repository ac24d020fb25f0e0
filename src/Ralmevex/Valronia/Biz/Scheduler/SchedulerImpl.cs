/*
 * Keeps a name-keyed table of running actions and moves through a staged lifecycle in which most
 * public calls are allowed only at the SecondStart level. FirstInitialize, SecondInitialize,
 * FirstRelease and SecondRelease each run their step on a new thread and report the outcome by
 * handing a GaiaException to the observer; a KERNEL_SUCCESSFUL code marks success. Most changes to
 * the action table happen under schedulerLock, and registration, update and schedule changes write
 * to the accessor's stored definitions before changing the in-memory actions. GetAction is the
 * shared lookup that the suspend, resume, execute and delete calls build on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Scheduler {
	/// <summary>
	/// The public API and the four lifecycle steps share the actions table, the accessor and the
	/// level field, so each step checks the level before touching them.
	/// </summary>
	public class SchedulerImpl : IScheduler, IBasicComponentProcess {
		/// <summary>
		/// Key of the system log action, which the first finalizer keeps while it ends every other
		/// action.
		/// </summary>
		private const string SYSTEM_LOG_NAME = "systemlog";
		/// <summary>
		/// Initialized in the second initializer and released on a failed second initializer and in
		/// the second finalizer.
		/// </summary>
		private readonly TimerKernel kernel = TimerKernel.Instance;
		/// <summary>
		/// Serves as the IExecute behind the system log action and is released whenever that action
		/// is torn down.
		/// </summary>
		private readonly SchedulerLog systemLog = new SchedulerLog();
		private readonly object schedulerLock = new object();
		/// <summary>
		/// Changes to this table happen under schedulerLock; Restart iterates it without taking the
		/// lock.
		/// </summary>
		private volatile Dictionary<string, ActionImpl> actions = new Dictionary<string, ActionImpl>();
		/// <summary>
		/// Created in the second initializer and set back to null in the first finalizer, so it is
		/// only usable while the level is SecondStart.
		/// </summary>
		private volatile SchedulerAccessor accessor = null;
		/// <summary>
		/// The sequence followed is None or SecondEnd, then FirstStart, then SecondStart, then
		/// FirstEnd, then SecondEnd. Some methods read the level outside the lock.
		/// </summary>
		private volatile InitializeLevel level = InitializeLevel.None;

		/// <see cref="IScheduler.DefaultActionList"/>
		public System.Collections.ObjectModel.ReadOnlyCollection<ActionConfig> DefaultActionList {
			get {
				// Returns null instead of throwing, so callers outside SecondStart have to check
				// for null.
				if (level != InitializeLevel.SecondStart){
					return null;
				}
				return accessor.DefaultActionList;
			}
		}

		/// <see cref="IScheduler.CreateAction"/>
		public IAction CreateAction(IExecute execute) {
			// Builds an action but does not add it to the table; the caller passes the result to
			// AddAction, which begins it and stores it.
			ActionImpl impl;
			IAction act = null;
			var cryptoServiceProvider = new System.Security.Cryptography.RNGCryptoServiceProvider();

			try {
				// Sixteen random bytes become a name such as "_action#" followed by 16
				// hyphen-separated hex pairs, 47 characters after the prefix.
				var buffer = new byte[16];
				if (execute == null){
					throw new GaiaException("execute is null", GaiaError.KERNEL_ARGUMENT);					
				}

				// 登録
				string actionName;
				lock (schedulerLock) {
					if (level != InitializeLevel.SecondStart){
						throw new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
					}
					cryptoServiceProvider.GetBytes(buffer);
					actionName = BitConverter.ToString(buffer);
					actionName = "_action#" + actionName;

					// The duplicate check runs under the same lock as the level check; the name is
					// not reserved, so it only rules out a clash with actions already in the
					// table.
					if (actions.ContainsKey(actionName)){
						throw new GaiaException("duplicate name=" + actionName, GaiaError.KERNEL_ENVIRONMENT);
					}
				}
				// Actions made here are always marked deletable, so DeleteAction accepts them.
				impl = new ActionImpl(actionName, execute, true);
				act = impl;
			} catch (ArgumentNullException exception) {
				throw new GaiaException("program error", exception, GaiaError.KERNEL_ENVIRONMENT);
			} catch (System.Security.Cryptography.CryptographicException cryptException) {
				throw new GaiaException("don't genarated ramdom value", cryptException, GaiaError.KERNEL_ENVIRONMENT, GaiaLevel.LEVEL_WARN);
			} finally {
				cryptoServiceProvider.Dispose();
			}
			return act;
		}

		/// <see cref="IScheduler.CreateSchedule"/>
		public AbstractDateTimeConfig CreateSchedule() {
			if (level != InitializeLevel.SecondStart){
				throw new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
			}
			return new DateTimeConfig();
		}

		/// <summary>
		/// action再始動
		/// </summary>
		public void Restart() {
			// An exception from one action's restart is swallowed, so the other actions are still
			// restarted. Actions without a schedule are skipped.
			foreach (var act in actions.Values) {
				try {
				if (act.Schedule != null){
					act.Restart();
				}
				} catch{}
			}
		}

		/// <see cref="IScheduler.GetActionConfig"/>
		public IActionConfig GetActionConfig(string actionName) {
			try {
				if (string.IsNullOrEmpty(actionName)){
					throw new GaiaException("actionName is Invalid", GaiaError.KERNEL_ARGUMENT);
				}
				lock (schedulerLock) {
					if (level != InitializeLevel.SecondStart){
						throw new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
					}
					// Returns the first stored config whose name matches, or null after the loop
					// when none does.
					foreach (var config in DefaultActionList.Where(actionConfig => actionName.Equals(actionConfig.ActionName))){
						return config;
					}
				}
			} catch (ArgumentNullException exception) {
				throw new GaiaException("program error", exception, GaiaError.KERNEL_ENVIRONMENT);
			}			
			return null;
		}

		/// <see cref="IScheduler.GetActionConfigByType"/>
		public List<IActionConfig> GetActionConfigByType(string actionType) {
			var result = new List<IActionConfig>();
			try {
				if (string.IsNullOrEmpty(actionType)){
					throw new GaiaException("actionType is Invalid", GaiaError.KERNEL_ARGUMENT);
				}
				lock (schedulerLock) {
					if (level != InitializeLevel.SecondStart){
						throw new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
					}
					// Only configs with an ExecuteClass are compared, using a case-sensitive
					// Equals on ActionType; an empty list means no match.
					result.AddRange(DefaultActionList.Where(action => action.ExecuteClass != null).Where(actionConfig => actionType.Equals(actionConfig.ActionType)));
				}
			} catch (ArgumentNullException exception) {
				throw new GaiaException("program error", exception, GaiaError.KERNEL_ENVIRONMENT);
			}
			return result;
		}

		/// <see cref="IScheduler.GetAction"/>
		public IAction GetAction(string actionName) {
			try {
				if (string.IsNullOrEmpty(actionName)){
					throw new GaiaException("actionName is Invalid", GaiaError.KERNEL_ARGUMENT);
				}
				lock (schedulerLock) {
					if (level != InitializeLevel.SecondStart){
						throw new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
					}
					ActionImpl action;
					// A key present with a null value is reported the same way as a missing key.
					var exist = actions.TryGetValue(actionName, out action);
					if (!exist || action == null){
						throw new GaiaException("not found action name=" + actionName, GaiaError.KERNEL_ENVIRONMENT);
					}
					return action;
				}
			} catch (ArgumentNullException exception) {
				throw new GaiaException("program error", exception, GaiaError.KERNEL_ENVIRONMENT);
			}
		}

		/// <see cref="IScheduler.AddAction"/>
		public void AddAction(IAction action) {
			try {
				if (action == null) {
					throw new GaiaException("action is null", GaiaError.KERNEL_ARGUMENT);
				}

				// 登録
				lock (schedulerLock) {
					if (level != InitializeLevel.SecondStart){
						throw new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
					}
					// Inside this try any GaiaException, including the level and duplicate checks,
					// comes back wrapped as "begin action is failed".
					var exist = actions.ContainsKey(action.ActionName);
					if (exist){
						throw new GaiaException("already exist action name=" + action.ActionName, GaiaError.KERNEL_ILLEGALCALL);
					}

					// Only ActionImpl instances can be added; any other IAction implementation
					// leads to the cast error below.
					var impl = (ActionImpl) action;
					// The action begins before it is stored, so an action whose Begin throws is
					// never put in the table.
					impl.Begin();
					actions.Add(impl.ActionName, impl);
				}
			} catch (InvalidCastException exception) {
				throw new GaiaException("cast error(action)", exception, GaiaError.KERNEL_ILLEGALCALL); 
			} catch (ArgumentNullException exception) {
				throw new GaiaException("program error", exception, GaiaError.KERNEL_ENVIRONMENT);
			} catch (GaiaException exception) {
				throw new GaiaException("begin action is failed", exception, GaiaError.KERNEL_ENVIRONMENT);
			}
		}

		/// <see cref="IScheduler.DeleteAction"/>
		public void DeleteAction(string actionName) {
			IAction action;
			try {
				// GetAction also checks the name and the level, and its errors are wrapped here.
				action = GetAction(actionName);
			} catch (GaiaException exception) {
				throw new GaiaException("Unable to determine the action", exception, GaiaError.KERNEL_ILLEGALCALL);
			}

			var act = (ActionImpl) action;
			// Actions created with deletable false, such as the system log, make this throw before
			// anything is ended.
			if (!act.Deletable) {
				throw new GaiaException("default action is not deletable", GaiaError.KERNEL_ILLEGALCALL);
			}

			// IActionのdispose
			act.End();

			// 除外
			lock (schedulerLock) {
				try {
					// End runs outside the lock, before removal, so other callers can still find
					// the action while it is being stopped.
					actions.Remove(actionName);
				} catch (ArgumentNullException exception) {
					SchedulerLog.Logging(exception);
				}
			}
		}

		/// <see cref="IScheduler.SuspendAction"/>
		public void SuspendAction(string actionName) {
			IAction action;
			try {
				action = GetAction(actionName);
			} catch (GaiaException exception) {
				throw new GaiaException("Unable to determine the action", exception, GaiaError.KERNEL_ILLEGALCALL);
			}
			// Suspend and Resume change only the in-memory action; the stored definition is left
			// as it is.
			var act = (ActionImpl) action;
			act.Suspend();
		}

		/// <see cref="IScheduler.ResumeAction"/>
		public void ResumeAction(string actionName) {
			IAction action;
			try {
				action = GetAction(actionName);
			} catch (GaiaException exception) {
				throw new GaiaException("Unable to determine the action", exception, GaiaError.KERNEL_ILLEGALCALL);
			}

			var act = (ActionImpl) action;
			act.Resume();
		}

		/// <see cref="IScheduler.ExecuteAction"/>
		public GaiaException ExecuteAction(string actionName, AbstractActionEvent actionEvent) {
			IAction action;
			try {
				action = GetAction(actionName);
			} catch (GaiaException exception) {
				throw new GaiaException("Unable to determine the action", exception, GaiaError.KERNEL_ILLEGALCALL);
			}

			var act = (ActionImpl) action;
			// A failure inside the action is returned to the caller, not thrown.
			return act.Execute(actionEvent);
		}

		/// <see cref="IScheduler.Register"/>
		public void Register(string actionName, bool deletable, AbstractDateTimeConfig schedule) {
			// Registers with no execute class and isalive false.
			Register(actionName, null, deletable, schedule, false);
		}

		/// <see cref="IScheduler.Register"/>
		public void Register(IExecuteInfo executeClass, bool deletable, AbstractDateTimeConfig schedule, bool isalive) {
			// Each call generates a fresh name, so this overload cannot hit the duplicate check
			// except by a hash collision.
			var actionName = GetRandomName();
			Register(actionName, executeClass, deletable, schedule, isalive); 
		}

		public string GetRandomName() {
			// Current time plus a new Guid gives a distinct input for each call before hashing.
			string strDateTime = DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture);
			strDateTime += Guid.NewGuid();
			var md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
			byte[] targetBytes  = System.Text.Encoding.Default.GetBytes(strDateTime);
			byte[] hash = md5.ComputeHash(targetBytes);
			md5.Clear();
			string key = "";
			// MD5 yields 16 bytes, and the loop stops before the last one, so 15 bytes give 30
			// lowercase hex digits after "Action".
			for(int i = 0; i < hash.Length + -1; i++){
				key += hash[i].ToString("x").PadLeft(2,'0');
			}
			return "Action" + key;
		}

		/// <see cref="IScheduler.Register"/>
		public void Register(string actionName, IExecuteInfo executeClass, bool deletable, AbstractDateTimeConfig schedule, bool isalive) {
			if (string.IsNullOrEmpty(actionName)){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}

			lock (schedulerLock) {
				if (level != InitializeLevel.SecondStart){
					throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
				}
				// A name already in memory is rejected before anything is written to the accessor.
				if (actions.ContainsKey(actionName)){
					throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
				}

				ActionImpl impl = null;
				// 開始
				try {
					// The stored definition is written first; its returned config supplies the
					// name and deletable flag of the in-memory action.
					var config = accessor.AddDefaultAction(actionName, executeClass, deletable, isalive);

					impl = new ActionImpl(config.ActionName, (IExecute) executeClass, config.Deletable) {
						IsAlive = isalive
					};

					// The action has to be in the table before SetSchedule, because SetSchedule
					// finds it through GetAction. schedulerLock is re-entrant, so those nested
					// locks do not block.
					actions.Add(actionName, impl);
					SetSchedule(actionName, schedule);
					// Begin runs last so the action starts with its schedule already assigned.
					impl.Begin();

				} catch (Exception ex) {
					// A failed registration ends the partly started action, removes it from the
					// dictionary and removes its stored definition.
					if (impl != null) {
						impl.End();
						actions.Remove(actionName);
						try {
							accessor.Unregister(impl.ActionName);
						} catch (Exception unregisterException) {
							SchedulerLog.Logging(unregisterException);
						}
					}
					// GaiaExceptions pass through unchanged and any other exception is wrapped as
					// a warning.
					if (ex is GaiaException) {
						throw;
					}
					throw new GaiaException(String.Empty, ex, GaiaError.KERNEL_ENVIRONMENT, GaiaLevel.LEVEL_WARN);
				}
			}
		}
		
		/// <see cref="IScheduler.Unregister"/>
		public void Unregister(string actionName) {
			if (string.IsNullOrEmpty(actionName)) {
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}
			// This level check runs outside the lock; DeleteAction checks the level again under
			// the lock through GetAction.
			if (level != InitializeLevel.SecondStart){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
			}

			// The in-memory action is removed before the stored definition, and a non-deletable
			// action throws before the stored definition is touched.
			DeleteAction(actionName); // schedulerの内部からスレッド動作停止&削除
			accessor.Unregister(actionName);
		}

		// <see cref="IScheduler.SetSchedule"/>
		public void SetSchedule(string actionName, AbstractDateTimeConfig schedule) {
			if (level != InitializeLevel.SecondStart){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
			}
			if (string.IsNullOrEmpty(actionName)){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}
			if (schedule == null){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}

			// The schedule is stored before the in-memory action is looked up, so for a name that
			// is not in the table the stored change is made and GetAction then throws.
			accessor.SetSchedule(actionName, schedule);
			var action = (ActionImpl) GetAction(actionName);
			action.Schedule = schedule;
		}

		// <see cref="IScheduler.DropSchedule"/>
		public void DropSchedule(string actionName) {
			if (string.IsNullOrEmpty(actionName)){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}
			if (level != InitializeLevel.SecondStart){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
			}

			accessor.DropSchedule(actionName); // dbからschedule削除。conflictあるので、disableにする仕様
			// Suspending also checks through GetAction that the action exists in memory, after the
			// stored schedule has been dropped.
			SuspendAction(actionName); // schedulerの内部からスレッド動作停止
			var action = (ActionImpl)GetAction(actionName);
			// Clearing IsAlive and Schedule means Restart skips this action until a new schedule
			// is set.
			action.IsAlive = false;
			action.Schedule = null;
		}

		// <see cref="IScheduler.UpdateAction"/>
		public void UpdateAction(string actionName, IExecuteInfo executeClass, bool deletable, AbstractDateTimeConfig schedule, bool isAlive) {
			if (string.IsNullOrEmpty(actionName)){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}
			if (executeClass == null){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}

			lock (schedulerLock) {
				if (level != InitializeLevel.SecondStart){
					throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
				}
				if (!actions.ContainsKey(actionName)){
					throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
				}

				ActionImpl action = null;
				// 開始
				try {
					// The stored definition is updated first, and the replacement action is built
					// from the returned config's ExecuteClass, not from the argument.
					var config = accessor.UpdateAction(actionName, executeClass, deletable, isAlive);

					ActionImpl current;
					var act = actions.TryGetValue(actionName, out current);
					if (!act){
						throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
					}

					action = new ActionImpl(config.ActionName, (IExecute) config.ExecuteClass, config.Deletable);
					// The old action is ended before the new one is started, so the two never run
					// at the same time.
					current.End();

					// スケジュールはアップデートでは更新しないため、ここで現状のスケジュールを割り当て
					action.Schedule = current.Schedule;

					config.IsAlive = isAlive;
					action.IsAlive = isAlive;
					// An update with isAlive false leaves the new action stored but not begun.
					if (isAlive){
						action.Begin();
					}
					// The replacement is stored before SetSchedule, because SetSchedule finds the
					// action through GetAction. A null schedule makes SetSchedule throw at that
					// point, and the catch then ends the new action and rethrows.
					actions[actionName] = action;
					// スケジュール更新
					SetSchedule(actionName, schedule);
				} catch (Exception ex) {
					if (action != null) {
						action.End();
					}
					if (ex is GaiaException) {
						throw;
					}
					throw new GaiaException(String.Empty, GaiaError.KERNEL_ENVIRONMENT, GaiaLevel.LEVEL_WARN);
				}
			}
		}

		/// <see cref="IScheduler.UpdateLastTime"/>
		public void UpdateLastTime(string actionName) {
			if (string.IsNullOrEmpty(actionName)){
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}

			lock (schedulerLock) {
				if (level != InitializeLevel.SecondStart){
					throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
				}
				if (!actions.ContainsKey(actionName)){
					throw new GaiaException(String.Empty, GaiaError.KERNEL_ILLEGALCALL);
				}

				try {
					// Only the stored record is touched; the in-memory action is not changed.
					accessor.UpdateLastTime(actionName);
				} catch (Exception ex) {
					if (ex is GaiaException) {
						throw;
					}
					throw new GaiaException(String.Empty, GaiaError.KERNEL_ENVIRONMENT, GaiaLevel.LEVEL_WARN);
				}
			}
		}

		/// <see cref="IScheduler.UpdateAction"/>
		public void UpdateAction(string actionName, IExecuteInfo executeClass, bool deletable, AbstractDateTimeConfig schedule) {
			// Updates with isAlive true, so the new action is begun.
			UpdateAction(actionName, executeClass, deletable, schedule, true);
		}

		/// <see cref="IBasicComponentProcess.FirstInitialize"/>
		public void FirstInitialize(ISystemObserver observer) {
			// Control returns before the step finishes; the outcome reaches the observer through
			// SetEvent on the worker thread.
			AsyncInitialize(observer, FirstInitializer);
		}

		/// <see cref="IBasicComponentProcess.SecondInitialize"/>
		public void SecondInitialize(ISystemObserver observer) {
			AsyncInitialize(observer, SecondInitializer);
		}

		/// <see cref="IBasicComponentProcess.FirstRelease"/>
		public void FirstRelease(ISystemObserver observer) {
			AsyncInitialize(observer, FirstFinalizer);
		}

		/// <see cref="IBasicComponentProcess.SecondRelease"/>
		public void SecondRelease(ISystemObserver observer) {
			AsyncInitialize(observer, SecondFinalizer);
		}

		/// <summary>
		/// 同期メソッドの非同期化
		/// </summary>
		/// <param name="observer">オブザーバ</param>
		/// <param name="initializer">非同期先メソッドデリゲート</param>
		private void AsyncInitialize(ISystemObserver observer, ParameterizedThreadStart initializer) {
			// Argument errors are thrown on the caller's thread, before any thread is created.
			if (observer == null || initializer == null) {
				throw new GaiaException("observer is null", GaiaError.KERNEL_ARGUMENT);
			}

			try {
				var thread = new System.Threading.Thread(initializer);
				// If starting the thread fails, the error is only logged, and the observer never
				// receives an event.
				thread.Start(observer);
			} catch (ArgumentNullException exception) {
				SchedulerLog.Logging(exception);	
			} catch (System.Threading.ThreadStateException exception) {
				SchedulerLog.Logging(exception);
			} catch (OutOfMemoryException exception) {
				SchedulerLog.Logging(exception);
			} catch (InvalidOperationException exception) {
				SchedulerLog.Logging(exception);
			}
		}

		/// <summary>
		/// 第１回初期化処理
		/// </summary>
		/// <param name="observer">オブザーバ</param>
		private void FirstInitializer(object observer) {
			ActionImpl impl = null;
			var obs = (ISystemObserver) observer;
			var ev = new GaiaException("First Initialize Successful", GaiaError.KERNEL_SUCCESSFUL, GaiaLevel.LEVEL_DEBUG);

			lock (schedulerLock) {
				// Allowed from None or after a full shutdown (SecondEnd), so the component can be
				// started again after being released.
				if (level != InitializeLevel.None && level != InitializeLevel.SecondEnd) {
					ev = new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
				} else {
					try {
						// システムログスレッドの追加
						try {
							systemLog.Initialize();
							// The system log action is not deletable, so DeleteAction and
							// Unregister refuse it.
							impl = new ActionImpl(SYSTEM_LOG_NAME, systemLog, false);
							impl.Begin();
							actions.Add(SYSTEM_LOG_NAME, impl);
						} catch (ArgumentNullException exception) {
							throw new GaiaException("ArgumentNullException", exception, GaiaError.KERNEL_ILLEGALCALL);
						} catch (ArgumentException exception) {
							throw new GaiaException("ArgumentException", exception, GaiaError.KERNEL_ILLEGALCALL);
						}

						// The level only advances after the system log action is stored; on
						// failure it stays where it was.
						level = InitializeLevel.FirstStart;
					} catch (GaiaException exception) {
						// The rollback ends the log action and releases the system log, so a later
						// retry starts from the same state.
						if (impl != null) {
							impl.End();
						}
						systemLog.Release();
						ev = new GaiaException("First Initialize Exception", exception, GaiaError.KERNEL_ENVIRONMENT);
					}
				}
			}

			//---> ロック外 ------------------------------
			obs.SetEvent(ev);
			//<--- ロック外 ------------------------------
		}

		/// <summary>
		/// 第２回初期化処理
		/// </summary>
		/// <param name="observer">オブザーバ</param>
		private void SecondInitializer(object observer) {
			if (observer == null) {
				throw new GaiaException(String.Empty, GaiaError.KERNEL_ARGUMENT);
			}

			var obs = (ISystemObserver) observer;
			var ev = new GaiaException("Second Initialize Successful", GaiaError.KERNEL_SUCCESSFUL, GaiaLevel.LEVEL_DEBUG);
			var loaded = new List<ActionImpl>();

			lock (schedulerLock) {
				if (level != InitializeLevel.FirstStart) {
					ev = new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
				} else {
					try {
						// The kernel is initialized before any stored action is begun.
						kernel.Initialize();

						accessor = new SchedulerAccessor();
						// Each stored definition becomes an in-memory action. Only the ones marked
						// alive are begun, but all of them are stored.
						foreach (var actionConfig in accessor.DefaultActionList) {
							ActionImpl act = null;
							try {
								act = new ActionImpl(actionConfig.ActionName, (IExecute) actionConfig.ExecuteClass, actionConfig.Deletable) {
									IsAlive = actionConfig.IsAlive,
									Schedule = actionConfig.Schedule
								};

								// A stored action named like one already in the table, for example
								// the system log, aborts the whole step.
								var exist = actions.ContainsKey(act.ActionName);
								if (exist) {
									throw new GaiaException("conflict action name=" + act.ActionName, GaiaError.KERNEL_ILLEGALCALL);
								}

								if (actionConfig.IsAlive) {
									act.Begin();
								}
								actions.Add(act.ActionName, act);
								// loaded records only the actions added here, so a rollback leaves
								// the system log action in place.
								loaded.Add(act);
							} catch (GaiaException) {
								if (act != null) {
									act.End();
								}
								throw;
							}
						}
						var informComponent = Common.Inform.InformFactory.GetInstance().GetComponent();
						informComponent.RegistSystemErrorHandler();
						
						// The level advances only after every stored action loads and the system
						// error handler is registered.
						level = InitializeLevel.SecondStart;

					} catch (GaiaException exception) {
						// On failure the actions added earlier in the loop are ended and removed,
						// and the kernel and accessor are released while the level stays
						// FirstStart.
						foreach (var loadedAction in loaded) {
							// Ending and removing each action undoes the loop, leaving only the
							// actions added in the first step.
							loadedAction.End();
							actions.Remove(loadedAction.ActionName);
						}
						kernel.Release();
						if (accessor != null) {
							accessor.Dispose();
						}
						ev = new GaiaException("Second Initialize Exception", exception, GaiaError.KERNEL_ENVIRONMENT);
					}
				}
			}

			//---> ロック外 ------------------------------
			obs.SetEvent(ev);
			//<--- ロック外 ------------------------------
		}

		/// <summary>
		/// 第１回だし移し処理
		/// </summary>
		/// <param name="observer">オブザーバ</param>
		private void FirstFinalizer(object observer) {
			ActionImpl impl = null;
			var obs = (ISystemObserver) observer;
			var evt = new GaiaException("First Finalize Successful", GaiaError.KERNEL_SUCCESSFUL, GaiaLevel.LEVEL_DEBUG);

			lock (schedulerLock) {
				// Only a fully started scheduler can be finalized this way.
				if (level != InitializeLevel.SecondStart) {
					evt = new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
				} else {
					try {
						if (accessor != null) {
							accessor.Dispose();
							accessor = null;
						}

						// Every action except the system log is ended, so logging continues
						// between the two release steps.
						foreach (var act in actions.Values) {
							if (act.ActionName == SYSTEM_LOG_NAME) {
								impl = act;
							} else {
								act.End();
							}
						}
						// After clearing, the system log action, when present, is added back as
						// the only entry.
						actions.Clear();
						if (impl != null) {
							actions.Add(impl.ActionName, impl);
						}
						level = InitializeLevel.FirstEnd;
					} catch (GaiaException exception) {
						evt = new GaiaException("First Finalize Exception", exception, GaiaError.KERNEL_ENVIRONMENT,
							GaiaLevel.LEVEL_INFORMATION);
					}
				}
			}
			//---> ロック外 ------------------------------
			obs.SetEvent(evt);
			//<--- ロック外 ------------------------------
		}

		/// <summary>
		/// 第２回だし移し処理
		/// </summary>
		/// <param name="observer">オブザーバ</param>
		private void SecondFinalizer(object observer) {
			var obs = (ISystemObserver) observer;
			var evt = new GaiaException("Second Finalize Successful", GaiaError.KERNEL_SUCCESSFUL, GaiaLevel.LEVEL_DEBUG);

			lock (schedulerLock) {
				// FirstStart is also accepted, so a scheduler whose second step never ran or was
				// rolled back can still be shut down.
				if (level != InitializeLevel.FirstEnd && level != InitializeLevel.FirstStart) {
					evt = new GaiaException("InitializeLevel is mismatch, current=" + level, GaiaError.KERNEL_ILLEGALCALL);
				} else {
					try {
						// This ends every remaining action, the system log included, before the
						// kernel is released.
						foreach (var act in actions.Values) {
							act.End();
						}
						kernel.Release();
						actions.Clear();
						systemLog.Release();
						level = InitializeLevel.SecondEnd;
					} catch (GaiaException exception) {
						evt = new GaiaException("Second Finalize Exception", exception, GaiaError.KERNEL_ENVIRONMENT, GaiaLevel.LEVEL_INFORMATION);
					}
				}
			}
			// The factory instance is cleared outside the lock whether or not the step succeeded,
			// and before the observer is told.
			var factory = SchedulerFactory.GetInstance();
			factory.ClearInstance();
			//---> ロック外 ------------------------------
			obs.SetEvent(evt);
			//<--- ロック外 ------------------------------
		}

		/// <summary>
		/// スケジューラの生存状態を返す
		/// </summary>
		/// <returns>スケジューラの生存状態</returns>
		private bool CheckSchedulerIsAlive() {
            return true;
        }
    }
}
