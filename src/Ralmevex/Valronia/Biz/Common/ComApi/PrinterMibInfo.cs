/*
 * Turns a list of MibInfo requests into the unmanaged SnmpInfo layout for an SNMP exchange and
 * merges the reply back into that list. The expected order is to set Address, Community, SType and
 * MibList, call GetSnmpInfo, let the caller run the request, pass the filled SnmpInfo to
 * SaveSnmpInfo, and then call Release. The snmpInfo field is shared by GetSnmpInfo and Release, so
 * Release frees the block from the latest GetSnmpInfo call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.ComApi;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    public class PrinterMibInfo
    {
        /// <summary>
        /// Only when SType equals CTX_TYPE_SET_REQUEST does GetSnmpInfo marshal values; any other
        /// context sends each OID as DATA_TYPE_NULL with no value.
        /// </summary>
        private const int CTX_TYPE_SET_REQUEST = 163;
        private const int DATA_TYPE_OCTET_STR = 4;
        private const int DATA_TYPE_NULL = 5;

        private string community;
        private int errorStatus;
        private string address;
        private List<MibInfo> mibList;

        private int contextType;

        private SnmpInfo snmpInfo = new SnmpInfo();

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

        /// <summary>
        /// Set only by SaveSnmpInfo, from the reply's error status.
        /// </summary>
        public int ErrorStatus => errorStatus;

        public string Address
        {
            set
            {
                address = value;
            }
            get
            {
                return address;
            }
        }

        public List<MibInfo> MibList
        {
            set
            {
                mibList = value;
            }
            get
            {
                return mibList;
            }
        }

        public int SType
        {
            set
            {
                contextType = value;
            }
            get
            {
                return contextType;
            }
        }

        public SnmpInfo GetSnmpInfo()
        {
            snmpInfo.Address = address;
            snmpInfo.Community = community;
            snmpInfo.ContextType = contextType;
            snmpInfo.RequestID = 0;
            snmpInfo.MibCount = mibList.Count;

            // One contiguous block holds MibCount structs back to back, with entry i at offset i
            // times the struct size; with a 24-byte struct, entry 2 would sit at 48. An empty list
            // allocates a zero-size block and writes nothing, and a null MibList throws before the
            // try block.
            snmpInfo.PointerMib = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SnmpMibInfo)) * snmpInfo.MibCount);

            try
            {
                for (var i = 0; i < mibList.Count; i++)
                {

                    var snmpMibInfo = new SnmpMibInfo();
                    var mibInfo = mibList[i];
                    snmpMibInfo.Oid = mibInfo.Mib;
                    if (contextType == CTX_TYPE_SET_REQUEST)
                        {
                            snmpMibInfo.ValueType = mibInfo.Type;

                            // String values are copied into CoTaskMem as zero-terminated ANSI, so
                            // "abc" gives a size of 3, because the terminator is not counted.
                            if (snmpMibInfo.ValueType == DATA_TYPE_OCTET_STR )
                    {
                        // The size is the byte count of the ANSI buffer.
                        snmpMibInfo.Value = Marshal.StringToCoTaskMemAnsi((string) mibInfo.Value);
                        snmpMibInfo.ValueSize = AnsiByteCount(snmpMibInfo.Value);
                    }
                    else
                    {
                        // Any other value must be something Marshal.SizeOf accepts, such as a
                        // boxed int, which gives 4 bytes; it is copied into a fresh HGlobal block.
                        snmpMibInfo.ValueSize = Marshal.SizeOf(mibInfo.Value);
                        snmpMibInfo.Value = Marshal.AllocHGlobal(snmpMibInfo.ValueSize);
                        Marshal.StructureToPtr(mibInfo.Value, snmpMibInfo.Value,false);
                    }
                }
                else
                {
                    snmpMibInfo.ValueType = DATA_TYPE_NULL;
                    snmpMibInfo.ValueSize = 0;
                        snmpMibInfo.Value = IntPtr.Zero;
                }

                    // fDeleteOld is false because the slot is freshly allocated and holds no
                    // earlier structure to destroy.
                    Marshal.StructureToPtr(snmpMibInfo,
                    (snmpInfo.PointerMib + Marshal.SizeOf(typeof(SnmpMibInfo)) * i),false);
                }
            }
                catch
            {
                // Any failure while filling entries is rethrown as a GaiaException with a
                // communication error at warning level, without the original exception attached.
                // The allocated block stays in snmpInfo.PointerMib, so Release can still free it.
                throw new GaiaException("GetSnmpInfo failed", GaiaError.Error_Communication, GaiaLevel.Level_Warning);
            }

            return snmpInfo;
        }


        /// <summary>
        /// Reads from the SnmpInfo passed in, not from the snmpInfo field: it copies ErrorStatus
        /// and merges each of the MibCount entries into MibList.
        /// </summary>
        public void SaveSnmpInfo(SnmpInfo snmpInfo)
        {
            errorStatus = snmpInfo.ErrorStatus;
            var ptrMibList = snmpInfo.PointerMib;
            var mibListNum = snmpInfo.MibCount;
            for (var i = 0; i < mibListNum; i++)
            {
                var snmpMibInfo =
                    (SnmpMibInfo) Marshal.PtrToStructure(ptrMibList + Marshal.SizeOf(typeof(SnmpMibInfo)) * i,
                        typeof(SnmpMibInfo));
                UpdateMibList(snmpMibInfo);
            }
        }

         /// <summary>
         /// Runs DestroyStructure on each entry so the marshaler frees what it allocated for the
         /// struct's marshaled fields, then frees the block itself. Every exception is swallowed,
         /// so cleanup continues past a bad entry.
         /// </summary>
         public void Release()
         {
             var pointer = snmpInfo.PointerMib;
             var snmpCount = snmpInfo.MibCount;

             for (var i = 0; i < snmpCount; i++)
             {
                 try
                 {
                     Marshal.DestroyStructure((snmpInfo.PointerMib + Marshal.SizeOf(typeof(SnmpMibInfo)) * i),
                         typeof(SnmpMibInfo));
                 }
                 catch
                 {
                     // ignored
                 }
             }

             try
             {
                 Marshal.FreeHGlobal(snmpInfo.PointerMib);
             }
             catch
             {
                 // ignored
             }
         }
       

        /// <summary>
        /// Matches the OID by exact string equality and updates only the first match, writing into
        /// Type and Value rather than the Return fields. A reply OID that is not in the list is
        /// added as a new MibInfo.
        /// </summary>
        private void UpdateMibList(SnmpMibInfo snmpMibInfo)
        {
            foreach (var infos in mibList)
            {
                if (infos.Mib.Equals(snmpMibInfo.Oid))
                {
                    infos.Type = snmpMibInfo.ValueType;
                    infos.Value = MibParseManager.GetValue(snmpMibInfo, RetunStringType.Ansi);
                    return;
                }
            }

            var mibInfo = new MibInfo(snmpMibInfo);
            mibList.Add(mibInfo);
        }

        /// <summary>
        /// Counts the bytes before the first zero byte, so the pointer must refer to a
        /// zero-terminated buffer.
        /// </summary>
        private static int AnsiByteCount(IntPtr ptr)
        {
            var count = 0;
            while (Marshal.ReadByte(ptr, count) != 0)
            {
                count++;
            }
            return count;
        }
        
    }
}
