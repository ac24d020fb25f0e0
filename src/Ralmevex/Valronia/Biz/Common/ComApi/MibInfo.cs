/*
 * Holds one SNMP variable as both request and reply: the requested OID, type and value, and the
 * OID, type, value and status that came back. It also carries a community string and Method and
 * Action strings that read as "Get" and "list" when unset. It can be built from a native
 * SnmpMibInfo, whose value MibParseManager decodes with the ANSI string type, and Steadfast
 * compares the request and reply OIDs.
 */
using System;
using System.Text.RegularExpressions;
using Ralmevex.Valronia.Biz.ComApi;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    public class MibInfo : ICloneable
    {
        private string mib;
        private string returnMib;
        private string name;
        private int type;
        private int returnType;
        private string method;
        private string action;

        private object value;
        private object returnValue;


        private string community = "public";
        private int returnStatus;


        public MibInfo()
        {
            ReturnStatus = 0;
        }

        public MibInfo(SnmpMibInfo snmpMibInfo)
        {
            ReturnStatus = 0;
            mib = snmpMibInfo.Oid;
            type = snmpMibInfo.ValueType;
            value = MibParseManager.GetValue(snmpMibInfo, RetunStringType.Ansi);
        }

        public string Community
        {
            set
            {
                community = value;
            }
            get
            {
                return community;
            }
        }

        public string Mib
        {
            set
            {
                mib = value;
            }
            get
            {
                return mib;
            }
        }

        public string ReturnMib
        {
            set
            {
                returnMib = value;
            }
            get
            {
                return returnMib;
            }
        }

        public string Name
        {
            set
            {
                name = value;
            }
            get
            {
                return name;
            }
        }


        public int Type
        {
            set
            {
                type = value;
            }
            get
            {
                return type;
            }
        }

        public int ReturnType
        {
            set
            {
                returnType = value;
            }
            get
            {
                return returnType;
            }
        }


        public object Value
        {
            set
            {
                this.value = value;
            }
            get
            {
                return value;
            }
        }


        public object ReturnValue
        {
            set
            {
                returnValue = value;
            }
            get
            {
                return returnValue;
            }
        }

        public string Method
        {
            set
            {
                method = value;
            }
            get
            {
                // A null or empty method reads back as "Get", while the field keeps the raw value
                // that Clone copies.
                return string.IsNullOrEmpty(method) ? "Get" : method;
            }
        }

        public string Action
        {
            set
            {
                action = value;
            }
            get
            {
                return string.IsNullOrEmpty(action) ? "list" : action;
            }
        }

        public int ReturnStatus
        {
            get => returnStatus;
            set => returnStatus = value;
        }


        /// <summary>
        /// Copies only the request side. ReturnMib, ReturnType, ReturnValue and ReturnStatus start
        /// fresh and Community returns to "public", so a clone can be used for a new query.
        /// </summary>
        public object Clone()
        {
            return new MibInfo
            {
                Mib = mib,
                Name = name,
                Value = value,
                Type = type,
                Method = method,
                Action = action
            };
        }


        /// <summary>
        /// True when the reply OID minus its last numeric component equals the request OID, or when
        /// both OIDs minus their last component match. Example: request 1.3.6.1.2.1.1.1 with reply
        /// 1.3.6.1.2.1.1.1.0 passes the first test; 1.3.6.1.2.1.1.5 and 1.3.6.1.2.1.1.7 pass the
        /// second; reply 1.3.6.1.2.1.2.1 against request 1.3.6.1.2.1.1.1 fails both. Both OIDs must
        /// be non-null, because Regex.Replace throws on null input.
        /// </summary>
        public bool Steadfast()
        {

            var returnStr = Regex.Replace(returnMib, @"[.][0-9]+$", string.Empty);

            if (returnStr== mib)
            {
                return true;
            }

            var scanStr = Regex.Replace(mib, @"[.][0-9]+$", string.Empty);
            if (scanStr==returnStr)
            {
                return true;
            }

            return false;
        }


    }
}
