/*
 * Exposes job-accounting, usage, formula and job-log operations. Most operations create a new
 * JobAccountUnit for each call, give it a time range or printer/user XML where needed, and return
 * its XML, bool or list result. Initialize and Release each hand the observer to AsyncInitialize,
 * which starts Initializer or Finalizer on a new thread. Each of those takes the shared static
 * lock, reports an informational GaiaException through the observer's SetEvent, and sets or clears
 * the initialized flag. Finalizer also clears the JobAccountFactory instance. Both calls return
 * before the observer is notified, and because both bodies hold one lock they never overlap,
 * though thread scheduling decides which runs first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Xml;

using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.JobAccount;

/*
 * JobAccount component module
 * 
 * Main Interface for JobAccount component module.
 * This interface implemented all functionality in order to provide Valronia services.
 */
namespace Ralmevex.Valronia.Biz.JobAccount
{
	public class JobAccountComponent : IJobAccountComponent, IComponentProcess
	{

		/// <summary>
		/// Returns at once. Success reaches the observer later from Initializer on its own thread,
		/// and nothing starts if observer is null.
		/// </summary>
		public void Initialize (ISystemObserver observer)
		{
			AsyncInitialize (observer, Initializer);
		}

		public void Release (ISystemObserver observer)
		{
			AsyncInitialize (observer, Finalizer);
		}



		/// <summary>
		/// The parameter is typed object because ParameterizedThreadStart requires it. The cast
		/// relies on AsyncInitialize having passed the ISystemObserver given to Initialize.
		/// </summary>
		private void Initializer (object observer)
		{
			lock (jobAccountLock) {
				ISystemObserver ob = (ISystemObserver)observer;
				GaiaException ge = new GaiaException ("Initialize Successful", GaiaError.GaiaInform, GaiaLevel.Info);
				ob.SetEvent (ge);
				this.initialized = true;
			}

		}

		private void Finalizer (object observer)
		{
			lock (jobAccountLock) {
				ISystemObserver ob = (ISystemObserver)observer;
				GaiaException ge = new GaiaException ("Finalize Successful", GaiaError.GaiaInform, GaiaLevel.Info);
				// ClearInstance runs before SetEvent, so the observer hears of finalization only
				// after the factory call has returned.
				Common.JobAccount.JobAccountFactory jobAccountFactory = (JobAccountFactory)JobAccountFactory.GetInstance ();
				jobAccountFactory.ClearInstance ();
				ob.SetEvent (ge);
				this.initialized = false;
			}
		}


		bool initialized = false;
		/// <summary>
		/// The lock is static, so every component instance shares it. Initializer and Finalizer
		/// bodies across all instances run one at a time.
		/// </summary>
		static object jobAccountLock = new object ();


		/// <summary>
		/// A null observer or delegate returns silently, and no event is raised. If starting the
		/// thread throws one of the caught types, only its inner exception's message, when present,
		/// goes to Trace. The caller gets no error back and the observer gets no event.
		/// </summary>
		private static void AsyncInitialize (ISystemObserver observer, ParameterizedThreadStart initializer)
		{
			if (observer == null || initializer == null) {
				return;
			}

			try {
				Thread t = new Thread (initializer);
				t.Start (observer);
			} catch (ArgumentNullException ane) {
				if (ane != null && ane.InnerException != null) {
					Trace.WriteLine (ane.InnerException.Message);
				}
			} catch (ThreadStateException tse) {
				if (tse != null && tse.InnerException != null) {
					Trace.WriteLine (tse.InnerException.Message);
				}
			} catch (OutOfMemoryException oome) {
				if (oome != null && oome.InnerException != null) {
					Trace.WriteLine (oome.InnerException.Message);
				}
			} catch (InvalidOperationException ioe) {
				if (ioe != null && ioe.InnerException != null) {
					Trace.WriteLine (ioe.InnerException.Message);
				}
			}
		}



		#region implement job account methods (for test)

		public XmlElement GetJobAccountResult (XmlElement userPrinters, DateTime? startTime, DateTime? endTime)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			// A missing end time becomes the current local time, while a null start time is passed
			// on unchanged. For example, GetJobAccountResult(x, null, null) calls SetTime(null,
			// DateTime.Now).
			unit.SetTime (startTime, endTime ?? DateTime.Now);

			unit.SetUserPrinterInformation (userPrinters);

			// let's get a job account result
			return unit.StartJobAccount ();
		}


		public XmlElement GetUsage (XmlElement userPrinters, DateTime? startTime, DateTime? endTime)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			// Same time defaulting and setup order as GetJobAccountResult. Only the last call
			// differs: it computes usage instead of the job account result.
			unit.SetTime (startTime, endTime ?? DateTime.Now);

			unit.SetUserPrinterInformation (userPrinters);

			return unit.StartCalculateUsage ();
		}


		public XmlElement GetAllPrinterFormula ()
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetAllPrinterFormula ();
		}


		public XmlElement GetFormula (string costname)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetFormula (costname);
		}


		public XmlElement CreateFormula (string costname, int printerID, XmlElement spec)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.CreateFormula (costname, printerID, spec);
		}

		public void AddFormula (XmlElement formula)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			unit.AddFormula (formula);
		}

		public void UpdateFormula (XmlElement formula)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			unit.UpdateFormula (formula);
		}

		public void DeleteFormula (string costname)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			unit.DeleteFormula (costname);
		}

		public XmlElement GetPrinterFormula (int pid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetPrinterFormula (pid);
		}

		public void SetPrinterFormula (int pid, string costname)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			unit.SetPrinterFormula (pid, costname);
		}

		public float CalculateLogCost (object jobLog)
		{
			return 0;
		}

		public float CalculateTotalLogCost (object totalJobLog)
		{
			return 0;
		}

		public XmlElement CalculateSupplyLevel (object jobLog)
		{
			return null;
		}



		public XmlElement GetPrinterProperty (XmlElement spec)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			// The spec XML goes through SetUserPrinterInformation, the same entry point used for
			// user/printer lists, before the property is read.
			unit.SetUserPrinterInformation (spec);
			return unit.GetPrinterProperty ();
		}

		public XmlElement SetPrinterProperty (XmlElement spec)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			unit.SetUserPrinterInformation (spec);
			return unit.SetPrinterProperty ();
		}

		public XmlElement GetUserCurrentUsage (int uid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetUserCurrentUsage (uid);
		}

		public XmlElement GetUserGroupCurrentUsage (int ugid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetUserGroupCurrentUsage (ugid);
		}

		public XmlElement GetUserRestUsage (int uid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetUserRestUsage (uid);
		}

		public XmlElement GetUserGroupRestUsage (int ugid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetUserGroupRestUsage (ugid);
		}

		public bool ResetUserCurrentUsage (int uid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.ResetUserCurrentUsage (uid);
		}

		/// <summary>
		/// A group reset returns the unit's list of string dictionaries, unlike the single-user
		/// reset, which returns a bool.
		/// </summary>
		public List<Dictionary<string, string>> ResetUserGroupCurrentUsage (int ugid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.ResetUserGroupCurrentUsage (ugid);
		}

		public bool ResetUserCurrentUsageExpire (int uid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.ResetUserCurrentUsageExpire (uid);
		}

		public List<Dictionary<string, string>> ResetUserGroupCurrentUsageExpire (int ugid)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.ResetUserGroupCurrentUsageExpire (ugid);
		}

		public bool IsDefaultCostName (string costname)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.IsDefaultCostName (costname);
		}


		#endregion



		#region impletment job account methods (for test --- view job log)

		public XmlElement GetJobLog (int printerID, DateTime? fromDateTime, DateTime? toDateTime,
			string pin, string userId, string loginName, string userName)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetJobLog (printerID, fromDateTime, toDateTime,
				pin, userId, loginName, userName);
		}

		/// <summary>
		/// This overload adds paging, starting at startLogId and taking count entries. It returns a
		/// JobAccountLog object rather than XML.
		/// </summary>
		public JobAccountLog GetJobLog (int printerID, DateTime? fromDateTime, DateTime? toDateTime,
			string pin, string userId, string loginName, string userName,
			int startLogId, int count)
		{
			JobAccountUnit unit = new JobAccountUnit ();
			return unit.GetJobLog (printerID, fromDateTime, toDateTime,
				pin, userId, loginName, userName, startLogId, count);
		}

		#endregion


	}

}
