/*
 * Starts ServiceController.exe as a hidden process, with a command word as its only argument.
 * DoExecute runs this through an asynchronously invoked delegate and returns at once, without
 * waiting for the process or setting a result.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class ServiceReStarttAction :Action
    {
        private string _type;
        /// <summary>
        /// Accepted command words, compared in lower case. Anything else falls back to restart.
        /// </summary>
        private readonly List<string> _aList = new List<string>()
                                         {
                                             "ressetgaia",
                                             "restart",
                                             "install",
                                             "change",
                                             "uninstall",
                                             "stop",
                                             "updateconfig"
                                         };
        public ServiceReStarttAction(string type)
        {
            _type = type;
        }

        public ServiceReStarttAction()
        {
            _type = "restart";
        }

        public override void DoExecute(Action act)
        {
            ServiceStartThreadHandler taskDelegate = RestarGaiaService;
            taskDelegate.BeginInvoke(null, null);
        }

        private void RestarGaiaService()
        {
            // The check ignores case, but _type keeps its original casing. So STOP passes and is
            // handed to the process as STOP.
            if (!_aList.Contains(_type.ToLowerInvariant()))
            {
                _type = "restart";
            }
            var p = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = "ServiceController.exe",
                    Arguments = _type,
                    RedirectStandardOutput = true
                }
            };
            p.Start();
        }
    }
}
