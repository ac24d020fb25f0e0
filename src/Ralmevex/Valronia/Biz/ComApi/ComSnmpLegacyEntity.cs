/*
 * Sends SNMP requests through the native NetworkAPI port functions and waits for replies that
 * arrive through callbacks. In the list path, SnmpPostMessage(PrinterMibInfo) runs SnmpProcess on
 * a ComThreadManager thread. That thread opens its own port and sends each MIB of the list as a
 * separate request, and DealSnmpResult stores the replies. Meanwhile the caller polls overFlg and
 * ret every 100 ms and restarts the thread when a round runs out. The single-request path needs
 * Open first. It then sends one request built by getSnmpInfo on the shared port key through
 * SnmpPostMessage(MibInfo) or SnmpPostMessageGetUni, waits for DealSingleResult, and ends with
 * Close. Callbacks set overFlg and delOverFlg and the send loops poll them, so two requests
 * running at once on one instance would share these flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Threading;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class ComSnmpLegacyEntity : IComSnmpSender, IDisposable
    {
        private static volatile object fileLock = new object();
        private const string POLLINGTIMEOUT = "ComApiPollingTimeOut";

        private const string SNMPTIMEOUT = "ComApiSnmpTimeOut";
        private const string SNMPRETRYNUM = "ComApiSnmpRetry";
        private const string SNMPPORT = "ComApiSnmpPort";
        private const string SNMPVERSION = "ComApiSnmpVersion";

        /// <summary>
        /// Outcome shared by both paths. DealSnmpResult sets it to 0 when a reply arrives, and the
        /// single-request path stores the native send result here.
        /// </summary>
        private volatile int ret = -1;

        private PrinterMibInfo printerMibInfo;
        /// <summary>
        /// End signal. In the list path it is set when SnmpProcess finishes or cannot open a port,
        /// or by a null callback. In the single-request path any reply in DealSingleResult sets it.
        /// </summary>
        private bool overFlg;
        /// <summary>
        /// Ends the wait for one request. It is cleared before each send and set by the callbacks.
        /// </summary>
        private bool delOverFlg;

        private int timeOut;
        private int snmpTimeOut;
        private int snmpPort;
        private int snmpVersion;
        private string address;
        private int retryNum;

        /// <summary>
        /// Creation time of the instance, appended to each trace line so output from different
        /// instances can be told apart.
        /// </summary>
        private readonly System.DateTime privatetime = System.DateTime.Now;
        /// <summary>
        /// Held in a field, so the delegate handed to native code stays reachable for the whole
        /// send loop.
        /// </summary>
        private SnmpProc snmpProc;
        /// <summary>
        /// sentMibCount, failedSendCount and resultCallCount are never reset and only reach the
        /// trace output at the end of SnmpPostMessage(PrinterMibInfo).
        /// </summary>
        private int sentMibCount;
        private DateTime staTime;

        private const int OPENED = 1;
        private const int CLOSED = 0;
        /// <summary>
        /// Port handle for the single-request path, valid while states is OPENED.
        /// </summary>
        private IntPtr key;
        private int states = CLOSED;
        private int failedSendCount;
        private int goodNum = 0;
        private int resultCallCount;
        private MibInfo mibInfo;

        private SnmpInfo snmpInfo;

        /// <summary>
        /// Both constructors read the SNMP timeout in seconds, the port, the version and the retry
        /// count from the system settings, and int.Parse throws if a value is not a number. Only
        /// the ip overload sets address, which getSnmpInfo uses as the target.
        /// </summary>
        public ComSnmpLegacyEntity() 
        {
            snmpTimeOut = int.Parse(GetSystemInfo(SNMPTIMEOUT));
            snmpPort = int.Parse(GetSystemInfo(SNMPPORT));
            snmpVersion = int.Parse(GetSystemInfo(SNMPVERSION));
            retryNum = int.Parse(GetSystemInfo(SNMPRETRYNUM));
        }

        public ComSnmpLegacyEntity(string ip)
        {
            snmpTimeOut = int.Parse(GetSystemInfo(SNMPTIMEOUT));
            snmpPort = int.Parse(GetSystemInfo(SNMPPORT));
            snmpVersion = int.Parse(GetSystemInfo(SNMPVERSION));
            retryNum = int.Parse(GetSystemInfo(SNMPRETRYNUM));
            address = ip;
        }

        /// <summary>
        /// Returns 0 once any reply has been stored. Otherwise ret is returned unchanged, which is
        /// -1 on a new instance.
        /// </summary>
        public int SnmpPostMessage(PrinterMibInfo printerMibInfo)
        {
            var postStart = DateTime.Now.ToUniversalTime();
            this.printerMibInfo = printerMibInfo;
            timeOut = int.Parse(GetSystemInfo(POLLINGTIMEOUT));
            snmpTimeOut = int.Parse(GetSystemInfo(SNMPTIMEOUT));
            snmpPort = int.Parse(GetSystemInfo(SNMPPORT));
            snmpVersion = int.Parse(GetSystemInfo(SNMPVERSION));
            // The retry count is read fresh here, so this path does not use retryNum from the
            // constructor.
            var retriesLeft = int.Parse(GetSystemInfo(SNMPRETRYNUM));
            var threadRun = new ThreadRunDelegate(SnmpProcess);
            var inst = ComThreadManager.GetInstance();

            // Example: a 3 s timeout and 4 MIBs give 120 polls of 100 ms. The loop allows 10 more,
            // 130 in all.
            var sleepNum = snmpTimeOut * printerMibInfo.MibList.Count * 1000 / 100;
            overFlg = false;
            try 
            {
                inst.ComThreadRun(threadRun);
            }
            catch 
            {
                throw new GaiaException("SNMP Thread Run failed",
                                        GaiaError.ERR_COMMON_SNMP, GaiaLevel.LEVEL_2);
            }
            // A round ends on overFlg or on ret 0. ret 0 stops the wait after the first reply,
            // even while SnmpProcess is still sending later MIBs. The thread is started again only
            // on the last poll, when i equals sleepNum + 9.
            for (var i = 0; i < sleepNum+10; i++)
            {
                Thread.Sleep(100);
                if (overFlg)
                {
                    break;
                }
                if (ret == 0)
                {
                    break;
                }
                if (i < sleepNum + 9)
                {
                    continue;
                }
                if (retriesLeft > 0)
                {
                    overFlg = false;
                    try
                    {
                        inst.ComThreadRun(threadRun);
                        // i is set to 0 and then incremented by the loop, so a retried round
                        // starts at 1 and has one poll fewer than the first.
                        i = 0;
                    }
                    catch
                    {
                        throw new GaiaException("SNMP Thread Run failed",
                                                GaiaError.ERR_COMMON_SNMP, GaiaLevel.LEVEL_2);
                    }

                    retriesLeft--;
                }
                else
                {
                    break;
                }
            }
            System.Diagnostics.Trace.WriteLine("goodnum:" + goodNum + "   allnum:" + resultCallCount + "   miball:" + sentMibCount + "   badnum:" + failedSendCount + "private " + privatetime);
            System.Diagnostics.Trace.Flush();
            var postEnd = DateTime.Now.ToUniversalTime();
            Trace.WriteLine(" snmp Execute :" + (postEnd - postStart) + "private " + privatetime);

            return ret;
        }

        /// <summary>
        /// Worker thread body for the list path. Every exception is caught and dropped, which
        /// leaves overFlg unset, so SnmpPostMessage then waits out its poll count.
        /// </summary>
        private void SnmpProcess(object param)
        {
            try
            {
                // Opens a port of its own rather than using key, so Open is not needed on this
                // path.
                var handle = NetworkAPI.SnmpOpenPortEx();
                if (handle == IntPtr.Zero)
                {
                    printerMibInfo.Release();
                    overFlg = true;
                    return;
                }
                var processStart = DateTime.Now.ToUniversalTime();
                snmpProc = DealSnmpResult;
                var mibIndex = 0;
                var mibCount = printerMibInfo.MibList.Count;
                for (mibIndex = 0; mibIndex < mibCount; mibIndex++)
                {
                    var mib = printerMibInfo.MibList[mibIndex];
                    // Each MIB goes out as its own one-MIB request that copies address, community
                    // and type from the list. Replies are stored through SaveSnmpInfo on the list
                    // object.
                    var process = new PrinterMibInfo
                    {
                        Address = printerMibInfo.Address,
                        Community = printerMibInfo.Community,
                        SType = printerMibInfo.SType,
                        MibList = new List<MibInfo> { mib }
                    };
                    var snmpinfo = process.GetSnmpInfo();
                    uint[] ov = { (uint)(snmpTimeOut * 1000), 0, 0, 0 };
                    snmpinfo.SnmpTimer = ov;
                    snmpinfo.SnmpResult = snmpProc;
                    snmpinfo.Version = snmpVersion;
                    snmpinfo.DstPort = (ushort)snmpPort;
                    snmpinfo.Param = IntPtr.Zero;
                    delOverFlg = false;
                    sentMibCount++;
                    var sendRet = NetworkAPI.SnmpPostMessageEx(handle, ref snmpinfo);
                    if (sendRet != 0)
                    {
                        failedSendCount++;
                    }
                    // The send result is only counted, so a 0 in ret can only come from
                    // DealSnmpResult.
                    // Example: a 3 s timeout gives 30 polls of 100 ms, after a first 40 ms pause.
                    var pollCount = snmpTimeOut * 1000 / 100;
                    Thread.Sleep(40);
                    for (var i = 0; i < pollCount; i++)
                    {
                        Trace.WriteLine("time out  delOverFlg " + delOverFlg + "i is " + i + "private :" + privatetime);
                        // DealSnmpResult sets delOverFlg on a reply, which ends this wait and
                        // moves on to the next MIB.
                        if (delOverFlg)
                        {
                            break;
                        }
                        Thread.Sleep(100);
                        if (i > 2)
                        {
                            System.Diagnostics.Trace.WriteLine("time out" + i);
                            System.Diagnostics.Trace.Flush();

                        }
                    }
                    // Released only after the wait for this MIB ends.
                    process.Release();
                }
                NetworkAPI.SnmpClosePortEx(handle);


                var processEnd = DateTime.Now.ToUniversalTime();
                Trace.WriteLine(" all Execute :" + (processEnd - processStart) +
                                                       "private time " + privatetime);
                System.Diagnostics.Trace.Flush();
                // Set only after every MIB has been sent and the port closed, and it ends the
                // caller's wait.
                overFlg = true;
            }
            catch (Exception e)
            {
                var errorMessage = e.Message;
            }
        }

        /// <summary>
        /// Reply callback for the list path. A null message is taken as the end signal. Any other
        /// message is unmarshalled into SnmpInfo and passed to SaveSnmpInfo, and it counts as
        /// success for the whole call.
        /// </summary>
        private void DealSnmpResult(IntPtr param, IntPtr snmpMsg)
        {
            resultCallCount++;
            if (snmpMsg == IntPtr.Zero)
            {
                overFlg = true;
            }
            else
            {
                var snmp = (SnmpInfo)Marshal.PtrToStructure(snmpMsg,
                                        typeof(SnmpInfo));
                 printerMibInfo.SaveSnmpInfo(snmp);
                 ret = 0;
                 delOverFlg = true;
            }
        }

        private string GetSystemInfo(string infoName)
        {
            return SettingFactory.GetInstance().GetComponent().GetSystemSetting(infoName);
        }

        #region NewMethod
        /// <summary>
        /// Returns true at once while the port is open. Otherwise it tries retryNum + 1 times with
        /// 100 ms between attempts. Example: retryNum 2 gives up to 3 attempts, and false if every
        /// one returns a zero handle.
        /// </summary>
        public bool Open()
        {
            if (states == OPENED)
            {
                return true;
            }
            for (var count = 0; count < retryNum + 1; count++)
            {
                key = NetworkAPI.SnmpOpenPortEx();
                if (key != IntPtr.Zero)
                {
                    states = OPENED;
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Dispose closes the native port only when states is OPENED and does not change states
        /// itself, so Close resets it to let a later Open get a new handle.
        /// </summary>
        public void Close()
        {
            Dispose();
            states = CLOSED;
        }

        /// <summary>
        /// Open must have succeeded, since the request goes out on key. Returns overFlg, which is
        /// true when DealSingleResult saw any reply, even one with an SNMP error status. The result
        /// values are left on the passed MibInfo.
        /// </summary>
        public bool SnmpPostMessage(MibInfo mibInfo)
        {
            this.mibInfo = mibInfo;

            getSnmpInfo();


            // Up to retryNum + 1 attempts. A failed send waits 100 ms and tries again, and a
            // successful one waits 40 ms and then polls delOverFlg.
            for (var count = 0; count < retryNum + 1; count++)
            {
                delOverFlg = false;
                overFlg = false;
                ret = NetworkAPI.SnmpPostMessageEx(key, ref snmpInfo);
                if (ret != 0)
                {

                    Thread.Sleep(100);
                    continue;
                }
                // Twice the SNMP timeout: a 3 s timeout gives 60 polls of 100 ms.
                var pollCount = 2 * snmpTimeOut * 1000 / 100;
                Thread.Sleep(40);
                for (var i = 0; i < pollCount; i++)
                {
                    if (delOverFlg)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
                // Without a reply, the next attempt sends the same snmpInfo again.
                if (overFlg)
                {
                    break;
                }
            }
            // Frees the unmanaged MIB record built by getSnmpInfo only after all attempts, so
            // every retry reuses it.
            try
            {
                Marshal.DestroyStructure(snmpInfo.PointerMib, typeof(SnmpMibInfo));
                Marshal.FreeHGlobal(snmpInfo.PointerMib);
            }
            catch
            {
            }
            return overFlg;
        }
        public bool SnmpPostMessageGet(MibInfo theMibInfo)
        {

            return true;
        }

        /// <summary>
        /// Same send-and-wait loop and return value as SnmpPostMessage(MibInfo).
        /// </summary>
        public bool SnmpPostMessageGetUni(MibInfo theMibInfo)
        {
            mibInfo = theMibInfo;
            getSnmpInfo();
            for (var count = 0; count < retryNum + 1; count++)
            {
                delOverFlg = false;
                overFlg = false;
                ret = NetworkAPI.SnmpPostMessageEx(key, ref snmpInfo);
                if (ret != 0)
                {

                    Thread.Sleep(100);
                    continue;
                }
                var pollCount = 2 * snmpTimeOut * 1000 / 100;
                Thread.Sleep(40);
                for (var i = 0; i < pollCount; i++)
                {
                    if (delOverFlg)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }
                if (overFlg)
                {
                    break;
                }
            }
            try
            {
                Marshal.DestroyStructure(snmpInfo.PointerMib, typeof(SnmpMibInfo));
                Marshal.FreeHGlobal(snmpInfo.PointerMib);
            }
            catch (Exception)
            {
            }
            return overFlg;
        }

        /// <summary>
        ///     【説明】SNMP送信プログレス
        /// </summary>
        /// <returns> void</returns>
        private void DealSingleResult(IntPtr param, IntPtr snmpMsg)
        {
            // A null message only ends the wait, so SnmpPostMessage tries again unless its
            // attempts have run out.
            if (snmpMsg == IntPtr.Zero)
            {
                delOverFlg = true;
            }
            else
            {
                var snmp = (SnmpInfo)Marshal.PtrToStructure(snmpMsg,
                                        typeof(SnmpInfo));
                // Any SNMP error status counts as a reply. Only noSuchName writes the
                // ERRSNMP_NOTSUPPORT marker, and other errors leave ReturnValue as it was.
                if (snmp.ErrorStatus != (int)SNMP_ERROR_STATUS.SNMP_ERRORSTATUS_NOERROR)
                {
                    if (snmp.ErrorStatus == (int)SNMP_ERROR_STATUS.SNMP_ERRORSTATUS_NOSUCHNAME)
                    {
                        mibInfo.ReturnValue = "ERRSNMP_NOTSUPPORT";
                    }
                    overFlg = true;
                }
                else
                {
                    // Reads the first variable binding at PointerMib. A reply sets overFlg but not
                    // delOverFlg, so the wait in SnmpPostMessage ends on a later null call or when
                    // its poll count runs out.
                    var mibPointer = snmp.PointerMib;
                    var mib = (SnmpMibInfo)Marshal.PtrToStructure(mibPointer,
                                                 typeof(SnmpMibInfo));

                    mibInfo.ReturnMib = mib.Oid;
                    mibInfo.ReturnType = mib.ValueType;
                    mibInfo.ReturnValue = MibParseManager.GetValue(mib, RetunStringType.Ansi);
                    overFlg = true;
                }
            }
        }

        /// <summary>
        /// Builds snmpInfo from mibInfo and address as a one-binding GET request, switched to SET
        /// or GETNEXT by the Method text.
        /// </summary>
        private void getSnmpInfo()
        {
            snmpInfo = new SnmpInfo();
            snmpInfo.Address = address;
            var method = mibInfo.Method;
            snmpInfo.RequestID = 0;
            snmpInfo.MibCount = 1;
            snmpInfo.ContextType = SnmpType.GETREQ;
            uint[] ov = { (uint)(snmpTimeOut * 1000), 0, 0, 0 };
            snmpInfo.SnmpTimer = ov;
            var snmpProc = (SnmpProc)DealSingleResult;
            snmpInfo.SnmpResult = snmpProc;
            snmpInfo.Version = snmpVersion;
            snmpInfo.DstPort = (ushort)snmpPort;
            snmpInfo.Param = IntPtr.Zero;
            snmpInfo.Community = mibInfo.Community;
            var snmpMib = new SnmpMibInfo();
            snmpMib.Oid = mibInfo.Mib;
            snmpMib.ValueType = (int)ValueType.ASN_NULL;
            snmpMib.ValueSize = 0;
            snmpMib.Value = IntPtr.Zero;
            try
            {
                // Method is matched case-insensitively by substring, and "set" is tested first, so
                // a method containing both "set" and "next" becomes a SET.
                if (method.ToLowerInvariant().Contains("set"))
                {
                    snmpInfo.ContextType = SnmpType.SETREQ;
                    snmpMib.ValueType = mibInfo.Type;

                    if (snmpMib.ValueType == (int)ValueType.ASN_OCTETSTRING)
                    {
                        // Octet strings are copied with StringToCoTaskMemAnsi, with the size
                        // counted through Encoding.Default.
                        snmpMib.ValueSize = System.Text.Encoding.Default.GetByteCount((string)mibInfo.Value);
                        snmpMib.Value = Marshal.StringToCoTaskMemAnsi((string)mibInfo.Value);
                    }
                    else
                    {

                        // Other value types are marshalled as a structure. Value must be a boxed
                        // struct that Marshal.SizeOf accepts, or the catch below turns the failure
                        // into a GaiaException.
                        snmpMib.ValueSize = Marshal.SizeOf(mibInfo.Value);
                        snmpMib.Value = Marshal.AllocHGlobal(snmpMib.ValueSize);
                        Marshal.StructureToPtr(mibInfo.Value, snmpMib.Value, false);
                    }
                }
                else if (method.ToLowerInvariant().Contains("next"))
                {
                    snmpInfo.ContextType = SnmpType.GETNEXT;
                }
                // The MIB record is copied into unmanaged memory held by snmpInfo.PointerMib until
                // the send method frees it.
                snmpInfo.PointerMib = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SnmpMibInfo)));
                Marshal.StructureToPtr(snmpMib, snmpInfo.PointerMib, false);
            }
            catch
            {
                throw new GaiaException("GetSnmpInfo failed",
                                       GaiaError.ERR_COMMON_SNMP, GaiaLevel.LEVEL_2);
            }
        }

        /// <summary>
        /// Does nothing unless Open has opened a port; the list path closes its own port in
        /// SnmpProcess.
        /// </summary>
        public void Dispose()
        {
            if (states == CLOSED)
            {
                return;
            }
            NetworkAPI.SnmpClosePortEx(key);
       }

        /// <summary>
        /// Returns true only for a Success reply; a null reply or any exception gives false. The
        /// status is stored through SetPingStatus under the address field, and the timeout is the
        /// SNMP timeout in milliseconds.
        /// </summary>
        private bool ping(string ip)
        {
            var pingSend = new Ping(); //引用System.Net.NetworkInformation 类Ping

            var ret = false;
            try
            {
                var reply = pingSend.Send(ip, snmpTimeOut * 1000); //Ping 不成功时的异常有try.. catch处理
                if (reply != null)
                {
                    SettingFactory.GetInstance().GetComponent().SetPingStatus(address, reply.Status == IPStatus.Success);
                    ret = (reply.Status == IPStatus.Success);
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            finally
            {
                pingSend.Dispose();

            }
            return ret;
        }
        #endregion
    }
}
