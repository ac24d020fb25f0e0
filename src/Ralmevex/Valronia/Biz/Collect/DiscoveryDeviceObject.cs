/*
 * Discovers printers for a collect request and wraps them in a single CollectDataImpl. For a range
 * request the first two entries of ipList are the start and end addresses of one Discovery call;
 * for an IP list request one task per address runs DiscoveryEntity, and each task appends its
 * printers to the shared discoveryResult under resultLock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Collect
{
    public class DiscoveryDeviceObject : DeviceObject
    {
        private CollectType deviceType;
        private List<string> ipList;
        //the printer list
        List<IPrinter> discoveryResult;
        private readonly object resultLock = new object();
        
     
        public DiscoveryDeviceObject(CollectType deviceType, List<string> ipList)
        {
            this.deviceType = deviceType;
            this.ipList = ipList;
        }

        public override List<ICollectData> GetData()
        {
            //Collect

            if (deviceType == CollectType.DiscoveryRange)
            {
                // A list with fewer than two entries throws here; further entries are ignored.
                string beginIP = ipList[0];
                string endIP = ipList[1];
                IPrinterComponent printerCollect = PrinterFactory.GetInstance().GetComponent();
                discoveryResult = printerCollect.Discovery(beginIP, endIP);
                
                CollectDataImpl ret = new CollectDataImpl();

                ret.SetPrinterCollectedData(discoveryResult);
                return new List<ICollectData>() { ret };
            }
            else if (deviceType == CollectType.DiscoveryIPList)
            {
                List<Task> taskList = new List<Task>();
                foreach (var item in ipList)
                {
                    Task discoveryTask = new Task(DiscoveryEntity, item);
                    taskList.Add(discoveryTask);
                    discoveryTask.Start();
                }
                // Waits for all addresses; an exception in any task comes out of WaitAll as an
                // AggregateException.
                Task.WaitAll(taskList.ToArray());
                CollectDataImpl ret = new CollectDataImpl();
                // discoveryResult is created only by the first task to finish its lookup, so it
                // stays null when ipList is empty, and on a reused object new printers are added
                // after the earlier ones.
                ret.SetPrinterCollectedData(discoveryResult);
                return new List<ICollectData>() { ret };
            }
            else
            {
                
                throw new GaiaException("DiscoveryType is error",
                    GaiaError.ERR_INCOMPLETEWORK,
                    GaiaLevel.LVL_CRITICAL);
            }

        }


        private void DiscoveryEntity(object ip)
        {

            IPrinterComponent printerCollect = PrinterFactory.GetInstance().GetComponent();
            List<IPrinter> printerList = printerCollect.Discovery(ip.ToString());
            // The lock keeps concurrent tasks from creating the list twice or adding to it at the
            // same time.
            lock (resultLock)
            {
                if (discoveryResult == null)
                {
                    discoveryResult = new List<IPrinter>();
                }
                discoveryResult.AddRange(printerList);
            }
        }
    }
}
