using System;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Service.ServiceLog;
using Ralmevex.Valronia.Biz.Common.Scheduler;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Discovers printers by broadcast or by an IP address range.
    /// </summary>  
    public class PrinterDiscoveryAction : Action
    {
        /// <summary>
        /// Each constructor fills only its own mode, so either the broadcast field or the two range
        /// fields stay null.
        /// </summary>
        private readonly string broadCastIP;
        private readonly string fromIP;
        private readonly string toIP;
        private readonly string sessionID;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterDiscoveryAction"/> class.
        /// </summary>
        /// <param name="broadCastIP">in subnet discovery printer</param>
        public PrinterDiscoveryAction(string broadCastIP)
        {
            this.broadCastIP = broadCastIP;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PrinterDiscoveryAction"/> class.
        /// </summary>
        /// <param name="fromIP">the from to the IP adress discovery printer</param>
        /// <param name="toIP">the To to the IP adress discovery printer</param>
        public PrinterDiscoveryAction(string fromIP, string toIP)
        {
            this.fromIP = fromIP;
            this.toIP = toIP;
        }

        /// <summary>
        /// the Do Execute of in subnet discovery printer
        /// </summary>
        /// <param name="act">The ACT.</param>
        public override void DoExecute(Action act)
        {
            // Broadcast is checked first; a null broadcast address falls through to the range
            // check.
            if (this.broadCastIP != null)
            {
                this.DoBroadCastDiscovery(act);
                return;
            }

            // Both range ends must be non-null; a range with only one end falls through to the
            // exception.
            if ((this.fromIP != null) && (this.toIP != null))
            {
                this.DoFromToDiscovery(act);
                return;
            }

            // Reached when the constructors were given null addresses, so neither discovery mode
            // applies.
            throw new GaiaException("this operation are not exists", GaiaError.Error, GaiaLevel.REMARKABLE);
        }

        /// <summary>
        /// Does the broad cast discovery. in subnet discovery printer
        /// </summary>
        /// <param name="act">The ACT.</param>
        private void DoBroadCastDiscovery(Action act)
        {
            act.SetResult(PrinterFactory.GetInstance().GetComponent().Discovery(broadCastIP));
        }

        /// <summary>
        /// Does the from to discovery. 
        /// </summary>
        /// <param name="act">The ACT.</param>
        private void DoFromToDiscovery(Action act)
        {
            act.SetResult(PrinterFactory.GetInstance().GetComponent().Discovery(fromIP, toIP));
        }
    }
}
