using System;
using System.Net;
using System.Net.Sockets;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// Managed SNMP sender: one GET, GETNEXT or SET per call over UDP, synchronously. Method is
    /// taken from MibInfo.Method as in ComSnmpLegacyEntity ("set" first, then "next", else GET).
    /// </summary>
    public class ComSnmpEntity : IComSnmpSender, IDisposable
    {
        private const string SNMPTIMEOUT = "ComApiSnmpTimeOut";
        private const string SNMPRETRYNUM = "ComApiSnmpRetry";
        private const string SNMPPORT = "ComApiSnmpPort";
        private const string SNMPVERSION = "ComApiSnmpVersion";

        private readonly string address;
        private readonly int snmpTimeOut;
        private readonly int snmpPort;
        private readonly int snmpVersion;
        private readonly int retryNum;
        private UdpClient client;
        private IPEndPoint endPoint;

        public ComSnmpEntity(string ip)
        {
            address = ip;
            snmpTimeOut = int.Parse(GetSystemInfo(SNMPTIMEOUT));
            snmpPort = int.Parse(GetSystemInfo(SNMPPORT));
            snmpVersion = int.Parse(GetSystemInfo(SNMPVERSION));
            retryNum = int.Parse(GetSystemInfo(SNMPRETRYNUM));
        }

        /// <summary>
        /// False when the address is not an IP address. Calling it again while open is a no-op.
        /// </summary>
        public bool Open()
        {
            if (client != null)
            {
                return true;
            }
            IPAddress ip;
            if (!IPAddress.TryParse(address, out ip))
            {
                return false;
            }
            endPoint = new IPEndPoint(ip, snmpPort);
            client = new UdpClient(ip.AddressFamily);
            return true;
        }

        public void Close()
        {
            Dispose();
        }

        public bool SnmpPostMessage(MibInfo mibInfo)
        {
            return Post(mibInfo, RetunStringType.Ansi);
        }

        public bool SnmpPostMessageGet(MibInfo mibInfo)
        {
            return Post(mibInfo, RetunStringType.Ansi);
        }

        /// <summary>
        /// Strings are decoded as UTF-8.
        /// </summary>
        public bool SnmpPostMessageGetUni(MibInfo mibInfo)
        {
            return Post(mibInfo, RetunStringType.Unicode);
        }

        /// <summary>
        /// True when a response came. An SNMP error status is left in ReturnStatus and leaves the
        /// Return* values untouched; otherwise ReturnMib, ReturnType and ReturnValue (the text made
        /// by the MibParseManager parsers) are set.
        /// </summary>
        private bool Post(MibInfo mibInfo, RetunStringType stringType)
        {
            if (!Open())
            {
                return false;
            }
            string method = mibInfo.Method.ToLowerInvariant();
            var request = new SnmpPdu { Version = SnmpBer.WireVersion(snmpVersion), Community = mibInfo.Community, PduType = SnmpType.GETREQ };
            if (method.Contains("set"))
            {
                request.PduType = SnmpType.SETREQ;
                request.VarBinds.Add(SnmpBer.Value(mibInfo.Mib, mibInfo.Type, mibInfo.Value));
            }
            else
            {
                if (method.Contains("next"))
                {
                    request.PduType = SnmpType.GETNEXT;
                }
                request.VarBinds.Add(new SnmpVarBind { Oid = mibInfo.Mib, Tag = ValueType.ASN_NULL, Data = new byte[0] });
            }

            SnmpPdu response = null;
            for (int i = 0; i <= retryNum && response == null; i++)
            {
                response = SnmpBer.Request(client, endPoint, request, snmpTimeOut * 1000);
            }
            if (response == null)
            {
                return false;
            }
            mibInfo.ReturnStatus = response.ErrorStatus;
            if (response.ErrorStatus != (int)SNMP_ERROR_STATUS.SNMP_ERRORSTATUS_NOERROR || response.VarBinds.Count == 0)
            {
                return true;
            }
            SnmpMibInfo value = SnmpBer.ToNative(response.VarBinds[0]);
            try
            {
                mibInfo.ReturnMib = value.Oid;
                mibInfo.ReturnType = value.ValueType;
                mibInfo.ReturnValue = MibParseManager.GetValue(value, stringType);
            }
            finally
            {
                SnmpBer.FreeNative(value);
            }
            return true;
        }

        private string GetSystemInfo(string infoName)
        {
            return SettingFactory.GetInstance().GetComponent().GetSystemSetting(infoName);
        }

        public void Dispose()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }
    }
}
