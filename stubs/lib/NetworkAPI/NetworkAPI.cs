// Stand-in for the printer vendor's native NetworkAPI DLL (raw TCP port, SNMP port, SMTP mail), which
// ComPjlEntity, ComSnmpLegacyEntity and ComMail called through P/Invoke. Same static API, managed:
// raw connections over TcpClient, SNMP over UDP with the SnmpBer codec, mail through System.Net.Mail.
// Return codes: 0 = success, anything else = failure.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public partial class NetworkAPI
    {
        public const int RESULT_OK = 0;
        public const int RESULT_ERROR = 1;
        public const int RESULT_TIMEOUT = 2;
        public const int RESULT_CANCEL = 3;

        private static readonly object instanceLock = new object();
        private static NetworkAPI instance;

        public static NetworkAPI GetInstance()
        {
            lock (instanceLock)
            {
                return instance ?? (instance = new NetworkAPI());
            }
        }

        /// <summary>
        /// Nothing to set up: sockets need no library start-up here.
        /// </summary>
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

        #region Raw (TCP)

        private class RawConnection
        {
            public string Address;
            public ushort Port;
            public TcpClient Client;
        }

        private static RawConnection GetConnection(IntPtr rawData)
        {
            return (RawConnection)GCHandle.FromIntPtr(rawData).Target;
        }

        private static bool Cancelled(IntPtr cancel)
        {
            return cancel != IntPtr.Zero && Marshal.ReadInt32(cancel) != 0;
        }

        /// <summary>
        /// Writes a new connection handle into the pointer-sized cell outHandle.
        /// </summary>
        public static int RawInit(string address, ushort port, IntPtr outHandle)
        {
            IPAddress ip;
            if (outHandle == IntPtr.Zero || !IPAddress.TryParse(address, out ip))
            {
                return RESULT_ERROR;
            }
            GCHandle handle = GCHandle.Alloc(new RawConnection { Address = address, Port = port });
            Marshal.WriteIntPtr(outHandle, GCHandle.ToIntPtr(handle));
            return RESULT_OK;
        }

        public static int RawOpen(IntPtr rawData)
        {
            RawConnection connection = GetConnection(rawData);
            try
            {
                IPAddress ip = IPAddress.Parse(connection.Address);
                connection.Client = new TcpClient(ip.AddressFamily);
                connection.Client.Connect(ip, connection.Port);
                return RESULT_OK;
            }
            catch (SocketException)
            {
                connection.Client = null;
                return RESULT_ERROR;
            }
        }

        /// <summary>
        /// inoutLength holds the byte count to send and receives the count sent.
        /// </summary>
        public static int RawWrite(IntPtr rawData, byte[] data, IntPtr inoutLength, IntPtr cancel)
        {
            RawConnection connection = GetConnection(rawData);
            if (connection.Client == null)
            {
                return RESULT_ERROR;
            }
            if (Cancelled(cancel))
            {
                return RESULT_CANCEL;
            }
            int length = Math.Min(Marshal.ReadInt32(inoutLength), data.Length);
            try
            {
                connection.Client.GetStream().Write(data, 0, length);
            }
            catch (IOException)
            {
                return RESULT_ERROR;
            }
            Marshal.WriteInt32(inoutLength, length);
            return RESULT_OK;
        }

        /// <summary>
        /// inoutLength holds the buffer size and receives the count read. Waits up to timeout ms for
        /// data; a closed connection is an error.
        /// </summary>
        public static int RawRead(IntPtr rawData, IntPtr buffer, IntPtr inoutLength, uint timeout, IntPtr cancel)
        {
            RawConnection connection = GetConnection(rawData);
            if (connection.Client == null)
            {
                return RESULT_ERROR;
            }
            if (Cancelled(cancel))
            {
                return RESULT_CANCEL;
            }
            byte[] bytes = new byte[Marshal.ReadInt32(inoutLength)];
            int read;
            try
            {
                connection.Client.ReceiveTimeout = (int)Math.Max(1, timeout);
                read = connection.Client.GetStream().Read(bytes, 0, bytes.Length);
            }
            catch (IOException)
            {
                return RESULT_TIMEOUT;
            }
            if (read <= 0)
            {
                return RESULT_ERROR;
            }
            Marshal.Copy(bytes, 0, buffer, read);
            Marshal.WriteInt32(inoutLength, read);
            return RESULT_OK;
        }

        /// <summary>
        /// Takes the cell RawInit wrote into, closes the connection and frees the handle.
        /// </summary>
        public static int RawClose(IntPtr pointerRawData)
        {
            IntPtr rawData = pointerRawData == IntPtr.Zero ? IntPtr.Zero : Marshal.ReadIntPtr(pointerRawData);
            if (rawData == IntPtr.Zero)
            {
                return RESULT_ERROR;
            }
            GCHandle handle = GCHandle.FromIntPtr(rawData);
            RawConnection connection = (RawConnection)handle.Target;
            if (connection.Client != null)
            {
                connection.Client.Close();
            }
            handle.Free();
            Marshal.WriteIntPtr(pointerRawData, IntPtr.Zero);
            return RESULT_OK;
        }

        #endregion

        #region SNMP

        /// <summary>
        /// Opens a UDP port; IntPtr.Zero on failure.
        /// </summary>
        public static IntPtr SnmpOpenPortEx()
        {
            try
            {
                return GCHandle.ToIntPtr(GCHandle.Alloc(new UdpClient(AddressFamily.InterNetwork)));
            }
            catch (SocketException)
            {
                return IntPtr.Zero;
            }
        }

        public static int SnmpClosePortEx(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return RESULT_ERROR;
            }
            GCHandle gcHandle = GCHandle.FromIntPtr(handle);
            ((UdpClient)gcHandle.Target).Close();
            gcHandle.Free();
            return RESULT_OK;
        }

        /// <summary>
        /// Sends the request in info (ContextType, Version, Community, the MibCount SnmpMibInfo
        /// entries at PointerMib, set values in their unmanaged form) to Address:DstPort and returns.
        /// The answer is delivered on another thread: SnmpResult(Param, reply SnmpInfo) when one came
        /// within SnmpTimer[0] ms, then SnmpResult(Param, IntPtr.Zero) as the end mark.
        /// </summary>
        public static int SnmpPostMessageEx(IntPtr handle, ref SnmpInfo info)
        {
            if (handle == IntPtr.Zero)
            {
                return RESULT_ERROR;
            }
            var client = (UdpClient)GCHandle.FromIntPtr(handle).Target;
            SnmpInfo request = info;
            var pdu = new SnmpPdu { Version = SnmpBer.WireVersion(request.Version), Community = request.Community, PduType = request.ContextType };
            IPEndPoint endPoint;
            try
            {
                endPoint = new IPEndPoint(IPAddress.Parse(request.Address), request.DstPort);
                for (int i = 0; i < request.MibCount; i++)
                {
                    var mib = (SnmpMibInfo)Marshal.PtrToStructure(request.PointerMib + Marshal.SizeOf(typeof(SnmpMibInfo)) * i, typeof(SnmpMibInfo));
                    pdu.VarBinds.Add(request.ContextType == SnmpType.SETREQ
                        ? SnmpBer.FromNative(mib)
                        : new SnmpVarBind { Oid = mib.Oid, Tag = ValueType.ASN_NULL, Data = new byte[0] });
                }
            }
            catch (Exception)
            {
                return RESULT_ERROR;
            }
            int timeout = request.SnmpTimer != null && request.SnmpTimer.Length > 0 ? (int)request.SnmpTimer[0] : 1000;
            var thread = new Thread(() => SnmpReceive(client, endPoint, pdu, timeout, request));
            thread.IsBackground = true;
            thread.Start();
            return RESULT_OK;
        }

        private static void SnmpReceive(UdpClient client, IPEndPoint endPoint, SnmpPdu pdu, int timeout, SnmpInfo request)
        {
            SnmpPdu response = null;
            try
            {
                response = SnmpBer.Request(client, endPoint, pdu, timeout);
            }
            catch (Exception)
            {
                // port closed or send failed: only the end mark is delivered
            }
            if (response != null && request.SnmpResult != null)
            {
                var mibs = new List<SnmpMibInfo>();
                int size = Marshal.SizeOf(typeof(SnmpMibInfo));
                IntPtr array = Marshal.AllocHGlobal(size * Math.Max(1, response.VarBinds.Count));
                IntPtr message = IntPtr.Zero;
                try
                {
                    foreach (SnmpVarBind vb in response.VarBinds)
                    {
                        SnmpMibInfo mib = SnmpBer.ToNative(vb);
                        Marshal.StructureToPtr(mib, array + size * mibs.Count, false);
                        mibs.Add(mib);
                    }
                    SnmpInfo reply = request;
                    reply.ContextType = response.PduType;
                    reply.RequestID = response.RequestId;
                    reply.ErrorStatus = response.ErrorStatus;
                    reply.MibCount = mibs.Count;
                    reply.PointerMib = array;
                    reply.SnmpResult = null;
                    message = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SnmpInfo)));
                    Marshal.StructureToPtr(reply, message, false);
                    request.SnmpResult(request.Param, message);
                }
                finally
                {
                    if (message != IntPtr.Zero)
                    {
                        Marshal.DestroyStructure(message, typeof(SnmpInfo));
                        Marshal.FreeHGlobal(message);
                    }
                    for (int i = 0; i < mibs.Count; i++)
                    {
                        Marshal.DestroyStructure(array + size * i, typeof(SnmpMibInfo));
                        SnmpBer.FreeNative(mibs[i]);
                    }
                    Marshal.FreeHGlobal(array);
                }
            }
            if (request.SnmpResult != null)
            {
                request.SnmpResult(request.Param, IntPtr.Zero);
            }
        }

        #endregion
    }
}
