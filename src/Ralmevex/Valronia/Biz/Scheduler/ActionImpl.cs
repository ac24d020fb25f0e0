/*
 * Runs a named IExecute task on a timer built from a date-time config, with a small state machine
 * and a list of observers that are told the result of each run. Begin initializes the task, starts
 * the timer and moves the action from Initial to Run. Suspend and Resume pause and restart the
 * timer while moving between Run and Stop. End pauses and drops the timer, releases the task,
 * disposes the observer queue and sets Disable, and no method leaves Disable. Execute runs the
 * task, records its data and, when a schedule exists, writes the run times to an XML store before
 * queueing the result for observers; state and observer changes go through actionLock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.Scheduler;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Common = Ralmevex.Valronia.Biz.Common;
namespace Ralmevex.Valronia.Biz.Scheduler {
    public class ActionImpl : IAction {
        readonly private string actionName;
        readonly private bool deletable;
        readonly private IExecute execute;
        /// <summary>
        /// Passed to the timer as its event sender, so Execute can tell a timer-fired run from a
        /// caller-supplied event by reference.
        /// </summary>
        readonly private TimerEventImpl sender;
        /// <summary>
        /// Null means no timer; it is replaced only under actionLock.
        /// </summary>
        volatile private ITimer schedule;
        volatile private ActionState state;
        /// <summary>
        /// Exists only between Begin and End, so Execute queues observer notifications only in that
        /// window.
        /// </summary>
        volatile private ActionObserverQueue observerQueue;
        private  object data;
        /// <summary>
        /// Begin starts the timer only when this is true; it is read and written without the lock.
        /// </summary>
        private bool  isAlive;
 
        volatile private object actionLock = new object();
        volatile private List<IActionObserver> observers = new List<IActionObserver>();
 
        /// <summary>
        /// State keeps its default value and no timer exists until Schedule is set.
        /// </summary>
        public ActionImpl(String actionName, IExecute execute, bool deletable) {
            this.actionName = actionName;
            this.execute = execute;
            this.deletable = deletable;
            this.sender = new TimerEventImpl(this);
        }
 
        private ActionImpl() {
        }
 
        /// <summary>
        /// Disposes the observer queue if End never ran.
        /// </summary>
        ~ActionImpl() {
            if(this.observerQueue != null) {
                this.observerQueue.Dispose();
                this.observerQueue = null;
            }
        }
 
        public object  Data {
            get { return data; }
            set { data = value; }
        }

        public String ActionName {
            get { return actionName;}
        }
 
        public bool Deletable {
            get { return deletable; }
        }
        public bool IsAlive {
            get { return isAlive; }
            set { isAlive = value; }
        }
        public AbstractDateTimeConfig Schedule {
            get {
                // Reads the field once into a local, so a concurrent setter cannot null it between
                // the check and the CopyInterval call.
                ITimer schedule = this.schedule;
                if(schedule == null) {
                    return null;
                }
                return schedule.CopyInterval();
            }
 
            set {
            	lock(actionLock) {
	                if(this.state == ActionState.Disable) {
	                    throw new GaiaException("invalid state="+this.state, GaiaError.InvalidState, GaiaLevel.Critical);
	                }
	                // A failure to pause the old timer is only logged, so the replacement still
	                // proceeds.
	                if(this.schedule != null) {
	                    try {
	                        this.schedule.Pause();
	                    } catch(GaiaException e) {
	                        SchedulerLog.Logging(e);
	                    }
	                    this.schedule = null;
	                }
	                // Assigning null just removes the timer; if creating the new timer fails, the
	                // action is left with none because the old one was already cleared.
	                if(value != null) {
	                    try {
	                        this.schedule = TimerManager.CreateTimer(this.sender, value);
	                        // In Initial or Stop the new timer stays idle until Begin or Resume
	                        // starts it.
	                        if(this.state == ActionState.Run) {
	                            this.schedule.Start();
	                        }
	                    } catch(GaiaException e) {
	                        throw new GaiaException("schedule change failed", e, GaiaError.ConfigFailed, GaiaLevel.Critical);
	                    }
	                }
            	}
            }
 
        }
 
        public void AttachObserver(IActionObserver observer) {
            if(observer == null) {
                throw new GaiaException("observer", GaiaError.UninitializedParameter, GaiaLevel.Critical);
            }
 
            lock(actionLock) {
                if(this.state == ActionState.Disable) {
                    throw new GaiaException("invalid state="+this.state, GaiaError.InvalidState, GaiaLevel.Critical);
                }
 
                // Duplicates are found by list equality and rejected rather than added twice.
                int index = this.observers.IndexOf(observer);
                if(index != -1) {
                    throw new GaiaException("observer is already exist", GaiaError.InvalidState, GaiaLevel.Critical);
                }
                this.observers.Add(observer);
            }
        }
 
        public void DetachObserver(IActionObserver observer) {
            if(observer == null) {
                throw new GaiaException("observer", GaiaError.UninitializedParameter, GaiaLevel.Critical);
            }
 
            lock(actionLock) {
                if(this.state == ActionState.Disable) {
                    throw new GaiaException("invalid state="+this.state, GaiaError.InvalidState, GaiaLevel.Critical);
                }
 
                int index = this.observers.IndexOf(observer);
                if(index == -1) {
                    throw new GaiaException("observer is not found", GaiaError.InvalidState, GaiaLevel.Critical);
                }
                this.observers.Remove(observer);
            }
        }
 
        /// <summary>
        /// Allowed only from Initial.
        /// </summary>
        public void Begin() {
        	lock(actionLock) {
	            if(this.state != ActionState.Initial) {
	                throw new GaiaException("invalid state="+this.state, GaiaError.InvalidState, GaiaLevel.Critical);
	            }
	
	            // With no task the method returns without changing state, so the action stays
	            // Initial and Execute will refuse to run.
	            if(this.execute == null) return;
	            this.execute.Initialize();
	            if(this.schedule != null) {
	                try {
	                	// When isAlive is false the action still reaches Run, but its timer is not
	                	// started here.
	                	if(this.isAlive)
	                   	 	this.schedule.Start();
	                } catch(GaiaException e) {
	                    // On a start failure the task is released and the state stays Initial, so
	                    // Begin may be called again.
	                    if(this.execute != null) {
	                        this.execute.Release();
	                    }
	                    throw new GaiaException("action start failed", e, GaiaError.ConfigFailed, GaiaLevel.Critical);
	                }
	            }
	
	            if(this.observerQueue == null) {
	                this.observerQueue = new ActionObserverQueue();
	            }
	            this.state = ActionState.Run;
        	}
        }
 
        public void End() {
        	lock(actionLock) {
	            // Calling End on a disabled action does nothing.
	            if(this.state == ActionState.Disable) return;
	            if(this.schedule != null) {
	                try {
	                    this.schedule.Pause();
	                } catch(GaiaException e) {
	                    SchedulerLog.Logging(e);
	                }
	                this.schedule = null;
	            }
	            // Teardown order is timer, then task, then queue and observers, so the timer is
	            // stopped before the task it triggers is released.
	            if(this.execute != null) {
	                this.execute.Release();
	            }
	            if(this.observerQueue != null) {
	                this.observerQueue.Dispose();
	                this.observerQueue = null;
	            }
	            this.observers.Clear();
	            state = ActionState.Disable;
        	}
        }
 
        /// <summary>
        /// Valid only in Run; an InvalidState error from the timer is ignored, and any other error
        /// is wrapped.
        /// </summary>
        public void Restart() {
	        lock(actionLock) {
	            if(this.state != ActionState.Run) {
	                throw new GaiaException("invalid state="+this.state, GaiaError.InvalidState, GaiaLevel.Critical);
	            }
	            if(this.schedule != null) {
	                try {
	                    this.schedule.Restart();
	                } catch(GaiaException e) {
	                    if(e.GetError() != GaiaError.InvalidState) {
	                        throw new GaiaException("suspend failed", e, GaiaError.ConfigFailed, GaiaLevel.Critical);
	                    }
	                }
	            }
	        }
        }
        
        public void Suspend() {
            lock(actionLock) {
                if(this.state != ActionState.Run) {
                    throw new GaiaException("invalid state="+this.state, GaiaError.InvalidState, GaiaLevel.Critical);
                }
                if(this.schedule != null) {
                    try {
                        this.schedule.Pause();
                    } catch(GaiaException e) {
                        if(e.GetError() != GaiaError.InvalidState) {
                            throw new GaiaException("suspend failed", e, GaiaError.ConfigFailed, GaiaLevel.Critical);
                        }
                    }
                }
                // Stop is set even when there is no timer or the timer reported InvalidState.
                this.state = ActionState.Stop;
            }
        }
 
        public void Resume() {
            lock(actionLock) {
                if(this.state != ActionState.Stop) {
                    throw new GaiaException("invalid state="+this.state, GaiaError.InvalidState, GaiaLevel.Critical);
                }
                if(this.schedule != null) {
                    try {
                        this.schedule.Start();
                    } catch(GaiaException e) {
                        throw new GaiaException("action start failed", e, GaiaError.ConfigFailed, GaiaLevel.Critical);
                    }
                }
 
                this.state = ActionState.Run;
            }
        }
 
        /// <summary>
        /// Throws only for a null event or a state other than Run. Task failures are returned
        /// instead: a GaiaException is passed back as is, and any other exception is wrapped. A
        /// successful run returns an Info-level ActionExecuted result.
        /// </summary>
        public GaiaException Execute(AbstractActionEvent actionEvent) {
            GaiaException ret;
            DateTime startTime = DateTime.Now;
            if(actionEvent == null) {
                throw new GaiaException("actionEvent is null", GaiaError.UninitializedParameter, GaiaLevel.Critical);
            }
 
            // The state check is locked but the task itself runs outside the lock, so a Suspend
            // or End can complete while a run is still in progress.
            lock(actionLock) {
                if(this.state != ActionState.Run) {
                    throw new GaiaException("invalid state="+this.state, GaiaError.InvalidState, GaiaLevel.Critical);
                }
            }
 
            try {
                // Runs fired by this action's own timer pass null to the task instead of the
                // sender object.
                if((Object)actionEvent == this.sender) {
                    execute.Execute(null, startTime);
                } else {
                    execute.Execute(actionEvent, startTime);
                }
                Data = execute.GetData();
                ret = new GaiaException("No Error", GaiaError.ActionExecuted, GaiaLevel.Info);
                // The run times are stored only when a timer exists. If storing them throws, that
                // error replaces the success result.
                if(Schedule != null)
                {                	
                	UpdateStates();                	               		
                }
            } catch(GaiaException e) {
                ret = e;
            } catch(Exception e) {
                ret = new GaiaException("Unknow Error", e, GaiaError.ConfigFailed, GaiaLevel.Error);
            }
 
            // Observers receive the result whether the run succeeded or failed. A failure to queue
            // for one observer is logged and the rest are still queued.
            lock(actionLock) {
            if(this.observerQueue != null) {
                foreach(IActionObserver observer in this.observers) {
                    try {
                        this.observerQueue.Add(observer, this, ret, startTime);
                    } catch(GaiaException e) {
                        SchedulerLog.Logging(e);
                    }
                }
            }
            }
            return ret;
        }
        
        /// <summary>
        /// Updates this action's row in the ActionInfo table of an XML file, with the file path
        /// built from the Gaia.AbsPath system setting.
        /// </summary>
        private void UpdateStates()
        {        	
			SchedulerAccessorEntity sae = new SchedulerAccessorEntity();
        	String xmlDirPath = System.IO.Path.Combine(Common.Setting.SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\Scheduler\\ActionInfo");
         	String xmlFilePath = System.IO.Path.Combine(xmlDirPath, "ActionInfo.xml");
        	// Single quotes in the name are doubled, so a'b gives the criteria ActionName='a''b'.
        	String criteria = String.Format("{0}='{1}'", "ActionName", actionName == null ? null : actionName.Replace("'", "''"));	
        	
			Dictionary<string, Object> valueList = new Dictionary<string, Object>();
			// Both times use the round-trip "o" format; the last execution time is taken in UTC.
			valueList["LastExecuteTime"] = DateTime.UtcNow.ToString("o");
			valueList["NextExecuteTime"] = Schedule.NextExecuteTime.ToString("o");
			// A non-repeating schedule has no further runs, so its stored IsAlive is cleared.
			if( !Schedule.Repeatable )
				valueList["IsAlive"] = false;
			
			sae.Update("ActionInfo", valueList, criteria, xmlFilePath, Ralmevex.Valronia.Biz.Common.DatabaseAccess.DatabaseAccessFactory.Instance.DatabaseAccess);   
			
		}
        }
}
