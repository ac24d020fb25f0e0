/*
 * Exposes access-restriction operations as a component, handing each call to a new
 * AccessRestrictionUnit and passing the printer-setting XML in as Spec where one is given.
 * Initialize and Release each start a thread that, under a static lock, reports an info event to
 * the observer and sets or clears the initialized flag. Release also clears the
 * AccessControlFactory instance. SetRestriction chains a password check, a synchronization check
 * and the restriction itself, and stops at the first result XML that reports failure. Error
 * handlers are stored per action name, and several unit calls receive this component as an
 * argument.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;
using System.Threading;

using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common;

namespace Ralmevex.Valronia.Biz.AccessControl
{
    public class AccessControlComponent : IAccessControlComponent, IComponentProcess
    {
        /// <summary>
        /// Set to true by Initializer and to false by Finalizer, both times inside
        /// accessControlLock on a background thread.
        /// </summary>
        private bool initialized;

        #region IComponentProcess メンバ

        /// <summary>
        /// Returns before any work is done, because initialization runs on its own thread. The
        /// caller learns it has finished only through the event the observer receives. A null
        /// observer does nothing.
        /// </summary>
        public void Initialize(ISystemObserver observer)
        {
            AsyncInitialize(observer, Initializer);
        }

        /// <summary>
        /// Runs Finalizer on its own thread, just as Initialize runs Initializer, so the return of
        /// this call does not mean the release has happened.
        /// </summary>
        public void Release(ISystemObserver observer)
        {
            AsyncInitialize(observer, Finalizer);
        }

        /// <summary>
        /// The parameter is typed object to fit ParameterizedThreadStart. The cast holds because
        /// AsyncInitialize starts the thread only with a non-null ISystemObserver.
        /// </summary>
        private void Initializer(object observer)
        {
            lock (accessControlLock)
            {
                ISystemObserver systemObserver = (ISystemObserver)observer;
                GaiaException exception = new GaiaException("Initialize Successful", 0x000, GaiaLevel.Level_Info);
                systemObserver.SetEvent(exception);
                initialized = true;
            }
        }

        /// <summary>
        /// Clears the factory instance before raising the event, so an observer that sees "Finalize
        /// Successful" can rely on the cached instance being gone.
        /// </summary>
        private void Finalizer(object observer)
        {
            lock (accessControlLock)
            {
                ISystemObserver systemObserver = (ISystemObserver)observer;
                GaiaException exception = new GaiaException("Finalize Successful", 0x000, GaiaLevel.Level_Info);
                AccessControlFactory accessControlFactory = AccessControlFactory.GetInstance();
                accessControlFactory.ClearInstance();
                systemObserver.SetEvent(exception);
                initialized = false;
            }
        }

        /// <summary>
        /// Null arguments make this a silent no-op. An exception thrown while the thread is created
        /// or started is swallowed, and it is traced only if it carries an inner exception.
        /// </summary>
        private static void AsyncInitialize(ISystemObserver observer, ParameterizedThreadStart initializer)
        {
            if (observer == null || initializer == null) return;

            try
            {
                Thread initializeThread = new Thread(initializer);
                initializeThread.Start(observer);
            }
            catch (ArgumentNullException ex)
            {
                if (ex != null && ex.InnerException != null) Trace.WriteLine(ex.InnerException.Message);
            }
            catch (ThreadStateException ex)
            {
                if (ex != null && ex.InnerException != null) Trace.WriteLine(ex.InnerException.Message);
            }
            catch (OutOfMemoryException ex)
            {
                if (ex != null && ex.InnerException != null) Trace.WriteLine(ex.InnerException.Message);
            }
            catch (InvalidOperationException ex)
            {
                if (ex != null && ex.InnerException != null) Trace.WriteLine(ex.InnerException.Message);
            }

        }

        #endregion
        /// <summary>
        /// Static, so it serializes Initializer and Finalizer across every instance. It only
        /// prevents overlap: if Initialize and Release are called back to back, either thread may
        /// take the lock first.
        /// </summary>
        private static readonly Object accessControlLock = new Object();

        #region IAccessControlComponent メンバ

        /// <summary>
        /// Keyed by action name and filled only through RegistErrorEventHandler.
        /// </summary>
        private Dictionary<string, IAccessControlErrorEventHandler> errorEventHandlers = new Dictionary<string, IAccessControlErrorEventHandler>();
        public AccessControlComponent()
        {
        }

        ~AccessControlComponent()
        {
        }
        /// <summary>
        /// Returns the live dictionary and not a copy, so callers can add or remove handlers
        /// directly, bypassing the null checks in RegistErrorEventHandler.
        /// </summary>
        public Dictionary<string, IAccessControlErrorEventHandler> ErrorEventHandlers
        {
            get { return errorEventHandlers; }
        }


        public XmlElement SetRestriction(XmlElement printersetting)
        {
            // First gate. A null result counts as passing, and a new unit is built for each step
            // from the same printersetting.
            XmlElement xmlRet = new AccessRestrictionUnit { Spec = printersetting }.DevicePasswordCheck(false);
            if (xmlRet != null)
            {
                // Any single result element whose text equals the failed string ends the chain.
                // For example, with three results where the second reads failed, the whole xmlRet
                // is returned and nothing later runs.
                XmlNodeList results = xmlRet.GetElementsByTagName(Properties.Resources.STR_XML_RESULT);
                foreach (XmlElement xe in results)
                {
                    if (xe.InnerText == Properties.Resources.STR_XML_FAILED)
                    {
                        return xmlRet;
                    }
                }
            }
            // Second gate, the synchronization check with false. It stops the chain in the same
            // way as the password check.
            xmlRet = new AccessRestrictionUnit { Spec = printersetting }.SyncronizeCheck(false);
            if (xmlRet != null)
            {
                XmlNodeList results = xmlRet.GetElementsByTagName(Properties.Resources.STR_XML_RESULT);
                foreach (XmlElement xe in results)
                {
                    if (xe.InnerText == Properties.Resources.STR_XML_FAILED)
                    {
                        return xmlRet;
                    }
                }
            }
            // Unlike the two gates, a null result here is returned at once, which skips the final
            // synchronization.
            xmlRet = new AccessRestrictionUnit { Spec = printersetting }.SetRestriction(this);
            if (xmlRet != null)
            {
                XmlNodeList results = xmlRet.GetElementsByTagName(Properties.Resources.STR_XML_RESULT);
                foreach (XmlElement xe in results)
                {
                    if (xe.InnerText == Properties.Resources.STR_XML_FAILED)
                    {
                        return xmlRet;
                    }
                }
            }
            else return xmlRet;
            // Runs only after SetRestriction has returned non-null XML without a failed result.
            // Its own return value is discarded, and the caller receives SetRestriction's XML.
            new AccessRestrictionUnit { Spec = printersetting }.SyncronizeCheck(true);
            return xmlRet;
        }

        /// <summary>
        /// The unit is built with no Spec, so the reset is driven only by the printer id.
        /// </summary>
        public XmlElement ResetRestriction(int pid)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.ResetRestriction(pid);
        }

        public Boolean CompareRestriction(XmlElement printersetting)
        {
            return new AccessRestrictionUnit { Spec = printersetting }.CompareRestriction();
        }

        public XmlElement GetRestriction(XmlElement printersetting)
        {
            return new AccessRestrictionUnit { Spec = printersetting }.GetRestriction();
        }

        public List<Dictionary<string, Object>> AccessControl(Dictionary<string, string> target)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.AccessControl(target);
        }

        /// <summary>
        /// When bCheckLockCounter is true, the password check must pass first. A failed result
        /// returns silently with no report to the caller. When it is false, synchronization runs
        /// unchecked.
        /// </summary>
        public void Syncronize(XmlElement printersetting, Boolean bCheckLockCounter)
        {
            if (bCheckLockCounter == true)
            {
                XmlElement xmlRet = new AccessRestrictionUnit { Spec = printersetting }.DevicePasswordCheck(true);
                if (xmlRet != null)
                {
                    XmlNodeList results = xmlRet.GetElementsByTagName(Properties.Resources.STR_XML_RESULT);
                    foreach (XmlElement xe in results)
                    {
                        if (xe.InnerText == Properties.Resources.STR_XML_FAILED)
                        {
                            return;
                        }
                    }
                }
            }
            // Forwards the same flag, so the unit's synchronization also depends on whether the
            // lock counter was checked.
            new AccessRestrictionUnit { Spec = printersetting }.Syncronize(bCheckLockCounter);
        }

        public XmlElement SyncronizeUser()
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.SyncronizeUser(this);
        }

        public List<Int32> GetUserGroupLimitPriority()
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.GetUserGroupLimitPriority();
        }

        public void SetUserGroupLimitPriority(List<Int32> priority)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            obj.SetUserGroupLimitPriority(priority);
            return;
        }

        public Dictionary<string, string> GetUserProperty(int uid)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.GetUserProperty(uid);
        }

        /// <summary>
        /// The properties of every user that is not reserved, in the order of the user list.
        /// </summary>
        public Dictionary<string, string>[] GetAllUserPropertys()
        {
            // One unit serves every lookup, keyed by each user's GetUserID. An empty user list
            // yields an empty array, not null.
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
            foreach (Ralmevex.Valronia.Biz.Common.User.IUser user in Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance().GetComponent().GetUserNoReserved())
            {
                list.Add(obj.GetUserProperty(user.GetUserID()));
            }
            return list.ToArray();
        }

        public void SetUserProperty(int uid, Dictionary<string, string> property)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            obj.SetUserProperty(uid, property);
            return;
        }

        public Dictionary<string, string> GetUserGroupProperty(int ugid)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.GetUserGroupProperty(ugid);
        }

        public void SetUserGroupProperty(int ugid, Dictionary<string, string> property)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            obj.SetUserGroupProperty(ugid, property);
            return;
        }

        /// <summary>
        /// Like the other pass-through members, this creates a throwaway unit with no Spec, so no
        /// state is kept between calls.
        /// </summary>
        public void CreateCardTable(string attributeid)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            obj.CreateCardTable(attributeid);
            return;
        }

        public XmlElement CheckUserAttribute()
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.CheckUserAttribute(this);
        }

        /// <summary>
        /// Passes this component to the unit along with the printer ids. The result maps an int key
        /// to a string, as the unit produces it.
        /// </summary>
        public Dictionary<int, string> TransmitCardTable(List<int> pidList)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.TransmitCardTable(pidList, this);
        }

        public Dictionary<string, int> GetLogReasonableInterval(int pid)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            return obj.GetLogReasonableInterval(pid);
        }

        public void SetJobAccountOffByForce(int pid)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            obj.SetJobAccountOffByForce(pid);
            return;
        }

        public void CreateUserExportFileForClient(string path)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            obj.CreateUserExportFileForClient(path);
            return;
        }

        /// <summary>
        /// Forwards the target printer id and the id list unchanged.
        /// </summary>
        public void MergePrinterRestrictionDatabase(int printerId, List<int> printerIdList)
        {
            AccessRestrictionUnit obj = new AccessRestrictionUnit();
            obj.MergePrinterRestrictionDatabase(printerId, printerIdList);
            return;
        }

        /// <summary>
        /// A null action name or handler is ignored without any signal. Unlike initialization,
        /// access to the dictionary is not guarded by accessControlLock.
        /// </summary>
        public void RegistErrorEventHandler(string actionname, IAccessControlErrorEventHandler handler)
        {
            //エラーハンドラが登録するアクション名が存在しないあるいはすでに登録されていたら上書き
            if (actionname == null || handler == null || errorEventHandlers == null) return;
            // Checking the key first keeps Dictionary.Add from throwing on a duplicate, so a later
            // registration replaces the earlier handler.
            if (errorEventHandlers.ContainsKey(actionname)) errorEventHandlers[actionname] = handler;
            else errorEventHandlers.Add(actionname, handler);
        }
        #endregion
    }
}
