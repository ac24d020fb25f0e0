// Stand-in for the printer vendor's native CommonAPI DLL (USB and IPv6 print ports, local printer
// discovery), which ComPjlEntityMulti and ComDiscoveryLocal called through P/Invoke. This machine has
// no USB printer port: PortInit reports that the port does not exist, and DiscoveryExec ends at once
// having found nothing. Return codes: 0 = success, anything else = failure.
using System;
using System.Runtime.InteropServices;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class CommonAPI
    {
        public const int RESULT_OK = 0;
        public const int RESULT_NOPORT = 1;

        private static readonly object instanceLock = new object();
        private static CommonAPI instance;

        public static CommonAPI GetInstance()
        {
            lock (instanceLock)
            {
                return instance ?? (instance = new CommonAPI());
            }
        }

        public void Init()
        {
        }

        public static void Release()
        {
            lock (instanceLock)
            {
                instance = null;
            }
        }

        /// <summary>
        /// No USB or IPv6 print port exists here, so no handle is written.
        /// </summary>
        public static int PortInit(uint portType, string portName, IntPtr portMode, IntPtr pointerPortData)
        {
            return RESULT_NOPORT;
        }

        public static int PortOpen(IntPtr portData)
        {
            return RESULT_NOPORT;
        }

        public static int PortClose(IntPtr pointerPortData)
        {
            return RESULT_NOPORT;
        }

        public static int PortWrite(IntPtr portData, string command, IntPtr inoutLength, IntPtr cancel)
        {
            return RESULT_NOPORT;
        }

        public static int PortRead(IntPtr portData, IntPtr buffer, IntPtr inoutLength, uint timeout, IntPtr cancel)
        {
            return RESULT_NOPORT;
        }

        /// <summary>
        /// Searches the local ports: there are none, so the end mark (a null info) is delivered
        /// straight away.
        /// </summary>
        public static int DiscoveryExec(uint flags, string target, DiscoveryProcXDelegate callback, IntPtr param, uint timeout, ref uint handle)
        {
            handle = 1;
            callback(IntPtr.Zero, param);
            return RESULT_OK;
        }

        public static int DiscoveryEnd(ref uint handle)
        {
            handle = 0;
            return RESULT_OK;
        }
    }

    public enum PortType : uint
    {
        USB = 1,
        IPv6 = 2
    }

    public delegate void DiscoveryProcXDelegate(IntPtr dscInfo, IntPtr param);

    [StructLayout(LayoutKind.Sequential)]
    public struct USBPORTMODE_x86
    {
        public uint WriteTotalTimeout;
        public uint ReadTotalTimeout;
        public uint ReadDeviceId;
        public uint StatusCheck;
        public uint ReadDescriptor;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct USBPORTMODE_x64
    {
        public ulong WriteTotalTimeout;
        public ulong ReadTotalTimeout;
        public ulong ReadDeviceId;
        public ulong StatusCheck;
        public ulong ReadDescriptor;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct NETPORTMODE_x86
    {
        public ushort PortNumber;
        public ushort Reserved;
        public ushort Timeout;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PDISCOVERY_INFOX_32
    {
        public string Port;
        public string ModelName;
        public string MacAddress;
        public string NicName;
        public string ManuName;
        public uint Type;
        public string SysContact;
        public string SysName;
        public string SysLocation;
        public string ShortPrinterName;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct PDISCOVERY_INFOX_64
    {
        public string Port;
        public string ModelName;
        public string MacAddress;
        public string NicName;
        public string ManuName;
        public ulong Type;
        public string SysContact;
        public string SysName;
        public string SysLocation;
        public string ShortPrinterName;
    }
}
