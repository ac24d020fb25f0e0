/*
 * Exports aggregation and report transformation through MEF as IExecuteAggregate and forwards each
 * call to a remote AggregateServiceActionClient. The client is created lazily through HostPre and
 * is replaced on the next access once it is missing or faulted. Dictionaries of string lists are
 * turned into dictionaries of string arrays before sending, and each call appends the session ID
 * of the current HTTP request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ComponentModel.Composition;
using System.Xml.Xsl;
using System.Data;
using Ralmevex.Valronia.Pre.Common.Service;
using Ralmevex.Valronia.Gui.Services.Interface;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Pre.Service
{
    [Export(typeof(IExecuteAggregate))]
    public class AggregateService : PreService, IExecuteAggregate, IDisposable
    {
        /// <summary>
        /// Backing field for HostPre; it stays null until the first access.
        /// </summary>
        private AggregateServiceActionClient hostPre = null;
        private AggregateServiceActionClient HostPre
        {
            get
            {
                // Only a missing or faulted client is replaced. A client in any other state,
                // closed included, is returned as it is.
                if (hostPre == null || hostPre.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    Init();
                }
                return hostPre;
            }
            set
            {
                hostPre = value;
            }
        }

        /// <summary>
        /// initialize
        /// </summary>
        protected override void Init()
        {
            // Assigns through the setter, so it does not re-enter the getter's check. The getter
            // on the next line already finds the new client.
            HostPre = new AggregateServiceActionClient(GetBinding(), GetEndpointAddress());
            Ralmevex.Valronia.Biz.Common.Service.KnownTypesOperationBehavior.Apply(this.HostPre.Endpoint, 65536000);
        }

        public override void Dispose()
        {
            // Goes through the getter, so if no client exists yet or it has faulted, a fresh one
            // is created and then closed.
            HostPre.Close();
        }

        #region IExecuteAggregate メンバー

        public string ExecuteAggregate(string reportID, Dictionary<string, string> condition, string formatClass)
        {
            // Needs HttpContext.Current with session state; outside such a request this throws
            // NullReferenceException before any remote call.
            return HostPre.ExecuteAggregate(reportID, condition, formatClass, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string ExecuteAggregate(string reportID, Dictionary<string, List<string>> condition, string formatClass)
        {
            if (condition != null)
            {
                // Each list becomes an array: {"printer": ["1","2"]} is sent to ExecuteAggregate2
                // as a string[] of "1" and "2". A null list value throws NullReferenceException.
                return HostPre.ExecuteAggregate2(reportID, condition.ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair => keyValuePair.Value.ToArray()), formatClass, HttpContext.Current.ApplicationInstance.Session.SessionID);
            }
            else
            {
                // A null condition is sent as an empty dictionary through the string overload
                // instead of failing in ToDictionary.
                return ExecuteAggregate(reportID, new Dictionary<string, string>(), formatClass);
            }
        }

        public string ExecuteDBAggregate(string reportID, DataTable table, string formatClass)
        {
            return HostPre.ExecuteDBAggregate(reportID, table, formatClass, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string Transform(string reportId, Dictionary<string, List<string>> condition)
        {
            // Unlike ExecuteAggregate, nothing handles a null condition here, so ToDictionary
            // throws ArgumentNullException before the remote call.
            return HostPre.Transform(reportId, condition.ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair => keyValuePair.Value.ToArray()), HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string Transform(string reportId, Dictionary<string, List<string>> condition, string viewFormat)
        {
            return HostPre.Transform3(reportId, condition.ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair => keyValuePair.Value.ToArray()), viewFormat, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string Transform(string reportId, Dictionary<string, string> conditon)
        {
            // Sent as is to Transform2. A null conditon is passed on unchanged rather than
            // converted.
            return HostPre.Transform2(reportId, conditon, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }

        public string Transform(string reportId, Dictionary<string, string> conditon, string viewFormat)
        {
            // Each value is sent as a one-element array so that viewFormat can be passed on.
            return HostPre.Transform3(reportId, conditon == null ? null : conditon.ToDictionary(keyValuePair => keyValuePair.Key, keyValuePair => new[] { keyValuePair.Value }), viewFormat, HttpContext.Current.ApplicationInstance.Session.SessionID);
        }
        #endregion

    }
}
