/*
 * Finds printers through the native CommonAPI discovery call and then asks each one for its serial
 * number over PJL. DiscoveryLocal registers GetDiscoveryInfo as the callback. The callback turns
 * each non-null discovery record into a PrinterInfo in printerList and sets overFlg when it is
 * handed a null record. DiscoveryLocal polls overFlg in 100 ms steps until it is set or the
 * configured timeout has passed, then ends the discovery. Only after that does it walk
 * printerList, so the serial step sees the printers the callback added during the wait.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class ComDiscoveryLocal
    {
        private readonly List<PrinterInfo> printerList = new List<PrinterInfo>();
        /// <summary>
        /// Set by GetDiscoveryInfo when discovery reports its end with a null record, which ends
        /// the wait loop in DiscoveryLocal early.
        /// </summary>
        private bool overFlg = false;
        private const string COMMONDISTIMEOUT = "ComApiDisTimeOut";
        /// <summary>
        /// PJL query sent to each printer that answers the echo; the text before the first CRLF of
        /// the reply is dropped and the rest is taken as the serial number.
        /// </summary>
        private const string Command = "@PJL DINQUIRE PRINTERSERIALNUMBER\r\n";
        private const string OSVERSION = "OSVersion";
        private const string X64 = "x64";
        /// <summary>
        /// Chooses which native record layout GetDiscoveryInfo reads. DiscoveryLocal sets it from
        /// the bitness of the operating system.
        /// </summary>
        private bool isX64 = false;

        public List<PrinterInfo> DiscoveryLocal()
        {
            var disInfo = new DiscoveryProcXDelegate(GetDiscoveryInfo);
            var callbackPama = new IntPtr();
            uint DscHandle = 0;
            if (Environment.Is64BitOperatingSystem)
            {
                isX64 = true;
            }
            // The timeout setting is in seconds, and int.Parse throws if it is not a number.
            var distimeout = int.Parse(SettingFactory.GetInstance().GetComponent().GetSystemSetting(COMMONDISTIMEOUT));
            var time = unchecked((uint)(distimeout * 1000));
            int ret = CommonAPI.DiscoveryExec(0x1, null, disInfo, callbackPama, time, ref DscHandle);
            if (ret == 0)
            {
                // Example: a 5 s timeout passes 5000 ms to DiscoveryExec and gives 50 polls of 100
                // ms here. When DiscoveryExec returns non-zero there is no wait, but DiscoveryEnd
                // still runs.
                var sleepNum = distimeout * 1000 / 100;
                for (var i = 0; i < sleepNum; i++)
                {
                    Thread.Sleep(100);
                    if (overFlg)
                    {
                        break;
                    }
                }
            }
            CommonAPI.DiscoveryEnd(ref DscHandle);
            foreach (var info in printerList) 
            {

                // A printer that fails the PJL echo gets an empty serial number and is not
                // queried.
                var pjlconn = new ComPjlEntityMulti(info.Port);
                pjlconn.Open();
                if (!pjlconn.Echo())
                {
                    pjlconn.Close();

                    info.SerialNumber = string.Empty;
                    continue;
                }
                var pjlReply = pjlconn.PjlPostMessage(Command, true);
                pjlconn.Close();
                // Everything before the first CRLF is dropped, then all remaining CRLFs are
                // removed. Example: "X\r\nAB12\r\n" becomes "\r\nAB12\r\n" and then "AB12".
                var indexNum = pjlReply.IndexOf("\r\n", StringComparison.Ordinal);
                pjlReply = pjlReply.Remove(0, indexNum);
                pjlReply = pjlReply.Replace("\r\n", "");
                info.SerialNumber = pjlReply;
            }
            return printerList;
        }

        /// <summary>
        /// Discovery callback. A null record marks the end of discovery. Any other record is read
        /// with the struct layout that matches isX64 and copied into a new PrinterInfo.
        /// </summary>
        private void GetDiscoveryInfo(IntPtr dscInfo,IntPtr callbackPama)
        {
            if (dscInfo == IntPtr.Zero)
            {
                overFlg = true;
                return;
            }
            var printerinfo = new PrinterInfo();
            if (isX64)
            {
                var pdiscovery64 = (PDISCOVERY_INFOX_64)System.Runtime.InteropServices.Marshal.PtrToStructure(dscInfo, typeof(PDISCOVERY_INFOX_64));
                printerinfo.Port = pdiscovery64.Port;
                printerinfo.ModelName = pdiscovery64.ModelName;
                printerinfo.MacAddress = pdiscovery64.MacAddress;
                printerinfo.NicName = pdiscovery64.NicName;
                printerinfo.ManuName = pdiscovery64.ManuName;
                // Cast to uint to fit PrinterInfo.Type.
                printerinfo.Type = (uint)pdiscovery64.Type;
                // SysContact and SysLocation are turned into their UTF-16 bytes and decoded again
                // as UTF-8, unlike the other strings, which are copied as they are.
                var contactVal = System.Text.Encoding.Unicode.GetBytes(pdiscovery64.SysContact);
                var contactValue = System.Text.Encoding.UTF8.GetString(contactVal);
                printerinfo.SysContact = contactValue;
                printerinfo.SysName = pdiscovery64.SysName;
                var locationVal = System.Text.Encoding.Unicode.GetBytes(pdiscovery64.SysLocation);
                var locationValue = System.Text.Encoding.UTF8.GetString(locationVal);
                printerinfo.SysLocation = locationValue;
                printerinfo.ShortPrinterName = pdiscovery64.ShortPrinterName;
            }
            else 
            {
                var pdiscovery = (PDISCOVERY_INFOX_32)System.Runtime.InteropServices.Marshal.PtrToStructure(dscInfo, typeof(PDISCOVERY_INFOX_32));
                printerinfo.Port = pdiscovery.Port;
                printerinfo.ModelName = pdiscovery.ModelName;
                printerinfo.MacAddress = pdiscovery.MacAddress;
                printerinfo.NicName = pdiscovery.NicName;
                printerinfo.ManuName = pdiscovery.ManuName;
                printerinfo.Type = pdiscovery.Type;
                var contactVal =System.Text.Encoding.Unicode.GetBytes(pdiscovery.SysContact);
                var contactValue = System.Text.Encoding.UTF8.GetString(contactVal);
                printerinfo.SysContact = contactValue;
                printerinfo.SysName = pdiscovery.SysName;
                var locationVal = System.Text.Encoding.Unicode.GetBytes(pdiscovery.SysLocation);
                var locationValue = System.Text.Encoding.UTF8.GetString(locationVal);
                printerinfo.SysLocation = locationValue;
                printerinfo.ShortPrinterName = pdiscovery.ShortPrinterName;
            }
            // DiscoveryLocal reads printerList only after its wait and DiscoveryEnd.
            printerList.Add(printerinfo);
        }
    }
}
