/*
 * Encodes and decodes SNMP v1/v2c messages in BER and moves values between the managed SnmpVarBind
 * form and the unmanaged SnmpMibInfo form. Encode nests a PDU as SEQUENCE{version, community,
 * PDU{request id, error status, error index, SEQUENCE of varbinds}}, and Decode reverses this with
 * the private Read helpers, which check lengths and tags. Request sends one PDU and waits for the
 * matching reply, and NewRequestIds hands out IDs from one shared counter. Value and FromNative
 * build varbinds for sending, while ToNative allocates unmanaged memory that the caller releases
 * with FreeNative.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// One variable binding: OID, BER tag of the value and the value's content octets.
    /// </summary>
    public class SnmpVarBind
    {
        public string Oid;
        public int Tag;
        /// <summary>
        /// Holds only the content octets; Encode adds the tag and the length.
        /// </summary>
        public byte[] Data;
    }

    /// <summary>
    /// One SNMP v1/v2c message (Version 0 = v1, 1 = v2c).
    /// </summary>
    public class SnmpPdu
    {
        public int Version;
        public string Community;
        public int PduType;
        public int RequestId;
        public int ErrorStatus;
        public int ErrorIndex;
        public List<SnmpVarBind> VarBinds = new List<SnmpVarBind>();
    }

    /// <summary>
    /// BER codec for SNMP v1/v2c messages, and the conversion of values to and from the unmanaged
    /// SnmpMibInfo form that MibParseManager reads.
    /// </summary>
    public static class SnmpBer
    {
        /// <summary>
        /// Seeded from the low 24 bits of the tick count so that IDs differ from run to run, and
        /// shared by every caller in the process.
        /// </summary>
        private static int requestId = Environment.TickCount & 0xFFFFFF;

        /// <summary>
        /// Reserves count consecutive request IDs and returns the first.
        /// </summary>
        public static int NewRequestIds(int count)
        {
            // Interlocked.Add returns the counter after the addition, so subtracting count gives
            // the first reserved ID; with the counter at 100 and count 5, this returns 100 and
            // leaves 105. The mask keeps IDs between 0 and 2^30-1.
            return (Interlocked.Add(ref requestId, count) - count) & 0x3FFFFFFF;
        }

        /// <summary>
        /// ComApiSnmpVersion setting to the wire version: 2 (or more) is v2c, anything else v1.
        /// </summary>
        public static int WireVersion(int setting)
        {
            return setting >= 2 ? 1 : 0;
        }

        public static byte[] Encode(SnmpPdu pdu)
        {
            var list = new List<byte>();
            foreach (SnmpVarBind vb in pdu.VarBinds)
            {
                // Each varbind becomes SEQUENCE{OID, value}, and a null Data is sent as empty
                // content.
                list.AddRange(Tlv(0x30, Tlv(ValueType.TYPE_OBJECT_IDENTIFIER, EncodeOid(vb.Oid)).Concat(Tlv(vb.Tag, vb.Data ?? new byte[0])).ToArray()));
            }
            byte[] body = Tlv(ValueType.TYPE_INTEGER, EncodeInt(pdu.RequestId)).Concat(Tlv(ValueType.TYPE_INTEGER, EncodeInt(pdu.ErrorStatus)))
                .Concat(Tlv(ValueType.TYPE_INTEGER, EncodeInt(pdu.ErrorIndex))).Concat(Tlv(0x30, list.ToArray())).ToArray();
            // The community is sent as ASCII, and a null community is sent as empty.
            return Tlv(0x30, Tlv(ValueType.TYPE_INTEGER, EncodeInt(pdu.Version)).Concat(Tlv(ValueType.TYPE_OCTET_PRIM_STRING, Encoding.ASCII.GetBytes(pdu.Community ?? string.Empty)))
                .Concat(Tlv(pdu.PduType, body)).ToArray());
        }

        /// <summary>
        /// Throws FormatException or IndexOutOfRangeException on a malformed message.
        /// </summary>
        public static SnmpPdu Decode(byte[] data)
        {
            // Each nesting level has its own cursor: pos into the datagram, p into the message, b
            // into the PDU body and l into the varbind list. Bytes after the outer sequence are
            // not read.
            int pos = 0, p = 0, b = 0, l = 0, tag;
            byte[] msg = Read(data, ref pos, 0x30);
            var pdu = new SnmpPdu();
            pdu.Version = (int)DecodeInt(Read(msg, ref p, ValueType.TYPE_INTEGER));
            pdu.Community = Encoding.ASCII.GetString(Read(msg, ref p, ValueType.TYPE_OCTET_PRIM_STRING));
            // Any PDU tag is accepted and stored as PduType; replies are matched by request ID
            // instead.
            byte[] body = Read(msg, ref p, out tag);
            pdu.PduType = tag;
            pdu.RequestId = (int)DecodeInt(Read(body, ref b, ValueType.TYPE_INTEGER));
            pdu.ErrorStatus = (int)DecodeInt(Read(body, ref b, ValueType.TYPE_INTEGER));
            pdu.ErrorIndex = (int)DecodeInt(Read(body, ref b, ValueType.TYPE_INTEGER));
            byte[] list = Read(body, ref b, 0x30);
            while (l < list.Length)
            {
                byte[] vb = Read(list, ref l, 0x30);
                int v = 0;
                var item = new SnmpVarBind { Oid = DecodeOid(Read(vb, ref v, ValueType.TYPE_OBJECT_IDENTIFIER)) };
                item.Data = Read(vb, ref v, out tag);
                item.Tag = tag;
                pdu.VarBinds.Add(item);
            }
            return pdu;
        }

        /// <summary>
        /// Reads one TLV at pos and moves pos past it. A short length is one byte; when its high
        /// bit is set, the low 7 bits give how many length bytes follow, so 0x82 0x01 0x00 means
        /// 256. A negative length or content running past the array throws FormatException.
        /// </summary>
        private static byte[] Read(byte[] data, ref int pos, out int tag)
        {
            tag = data[pos++];
            int length = data[pos++];
            if ((length & 0x80) != 0)
            {
                int count = length & 0x7F;
                length = 0;
                for (int i = 0; i < count; i++)
                {
                    length = (length << 8) | data[pos++];
                }
            }
            if (length < 0 || pos + length > data.Length)
            {
                throw new FormatException("BER length out of range");
            }
            byte[] content = new byte[length];
            Array.Copy(data, pos, content, 0, length);
            pos += length;
            return content;
        }

        /// <summary>
        /// Like the other Read, but throws FormatException when the tag differs, so Decode stops at
        /// the first unexpected structure.
        /// </summary>
        private static byte[] Read(byte[] data, ref int pos, int expectedTag)
        {
            int tag;
            byte[] content = Read(data, ref pos, out tag);
            if (tag != expectedTag)
            {
                throw new FormatException("BER tag " + tag + ", expected " + expectedTag);
            }
            return content;
        }

        /// <summary>
        /// Sends the request and waits up to timeoutMs for the response with the same request ID
        /// from the same address. Returns null on timeout.
        /// </summary>
        public static SnmpPdu Request(UdpClient client, IPEndPoint endPoint, SnmpPdu request, int timeoutMs)
        {
            // Each call takes a new ID and overwrites any RequestId the caller set, so a retry
            // never accepts a late answer to an earlier attempt.
            request.RequestId = NewRequestIds(1);
            byte[] data = Encode(request);
            client.Send(data, data.Length, endPoint);
            DateTime deadline = DateTime.Now.AddMilliseconds(timeoutMs);
            while (true)
            {
                // The time left is recomputed on every pass, so unrelated or malformed datagrams
                // do not extend the overall wait.
                int left = (int)(deadline - DateTime.Now).TotalMilliseconds;
                if (left <= 0)
                {
                    return null;
                }
                client.Client.ReceiveTimeout = left;
                IPEndPoint from = null;
                try
                {
                    byte[] reply = client.Receive(ref from);
                    SnmpPdu response = Decode(reply);
                    // Replies with another ID or from another address are dropped, and the loop
                    // keeps waiting.
                    if (response.RequestId == request.RequestId && from.Address.Equals(endPoint.Address))
                    {
                        return response;
                    }
                }
                catch (SocketException e)
                {
                    // ConnectionReset is skipped and the wait goes on; any other socket error, the
                    // receive timeout included, returns null just like a timeout.
                    if (e.SocketErrorCode != SocketError.ConnectionReset)
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    // a malformed datagram is skipped
                }
            }
        }

        /// <summary>
        /// Uses the short form for lengths under 128; otherwise writes 0x80 plus the count of
        /// big-endian length bytes, so 300 content bytes give 0x82 0x01 0x2C. Only the low byte of
        /// tag is written.
        /// </summary>
        public static byte[] Tlv(int tag, byte[] content)
        {
            var result = new List<byte> { (byte)tag };
            int length = content.Length;
            if (length < 0x80)
            {
                result.Add((byte)length);
            }
            else
            {
                var lengthBytes = new List<byte>();
                for (; length > 0; length >>= 8)
                {
                    lengthBytes.Insert(0, (byte)length);
                }
                result.Add((byte)(0x80 | lengthBytes.Count));
                result.AddRange(lengthBytes);
            }
            result.AddRange(content);
            return result.ToArray();
        }

        /// <summary>
        /// Minimal two's-complement encoding: bytes are taken from the low end until what remains
        /// is pure sign extension and the top byte's high bit matches the sign. For example, 127
        /// gives 7F, 128 gives 00 80, -1 gives FF and -129 gives FF 7F.
        /// </summary>
        public static byte[] EncodeInt(long value)
        {
            var result = new List<byte>();
            do
            {
                result.Insert(0, (byte)value);
                value >>= 8;
            } while (!((value == 0 && (result[0] & 0x80) == 0) || (value == -1 && (result[0] & 0x80) != 0)));
            return result.ToArray();
        }

        /// <summary>
        /// Writes big-endian bytes and adds a leading zero when the top bit is set, so the value is
        /// not read back as negative; 255 gives 00 FF, and zero gives a single 00.
        /// </summary>
        public static byte[] EncodeUInt(ulong value)
        {
            var result = new List<byte>();
            do
            {
                result.Insert(0, (byte)value);
                value >>= 8;
            } while (value != 0);
            if ((result[0] & 0x80) != 0)
            {
                result.Insert(0, 0);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Starts from -1 when the first byte's high bit is set, so the shifts sign-extend; FF 7F
        /// gives -129, and empty content gives 0.
        /// </summary>
        public static long DecodeInt(byte[] content)
        {
            long value = (content.Length > 0 && (content[0] & 0x80) != 0) ? -1 : 0;
            foreach (byte b in content)
            {
                value = (value << 8) | b;
            }
            return value;
        }

        public static ulong DecodeUInt(byte[] content)
        {
            ulong value = 0;
            foreach (byte b in content)
            {
                value = (value << 8) | b;
            }
            return value;
        }

        public static byte[] EncodeOid(string oid)
        {
            // A leading dot and surrounding spaces are allowed, and each arc must parse as a uint
            // or uint.Parse throws.
            uint[] arcs = oid.Trim().TrimStart('.').Split('.').Select(uint.Parse).ToArray();
            // The first two arcs share one byte as first*40+second, so 1.3 gives 43.
            var result = new List<byte> { (byte)(arcs[0] * 40 + (arcs.Length > 1 ? arcs[1] : 0)) };
            for (int i = 2; i < arcs.Length; i++)
            {
                uint arc = arcs[i];
                // Later arcs are written in base 128 with the high bit set on every byte but the
                // last, so 300 gives 82 2C.
                var bytes = new List<byte> { (byte)(arc & 0x7F) };
                for (arc >>= 7; arc > 0; arc >>= 7)
                {
                    bytes.Insert(0, (byte)(0x80 | (arc & 0x7F)));
                }
                result.AddRange(bytes);
            }
            return result.ToArray();
        }

        public static string DecodeOid(byte[] content)
        {
            if (content.Length == 0)
            {
                return string.Empty;
            }
            var text = new StringBuilder();
            // The first byte splits back into two arcs by /40 and %40, so 43 gives 1.3.
            text.Append(content[0] / 40).Append('.').Append(content[0] % 40);
            ulong arc = 0;
            for (int i = 1; i < content.Length; i++)
            {
                arc = (arc << 7) | (uint)(content[i] & 0x7F);
                if ((content[i] & 0x80) == 0)
                {
                    text.Append('.').Append(arc);
                    arc = 0;
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Builds a varbind from a managed value; the BER tag is the low byte of the ValueType code.
        /// Strings are sent in Encoding.Default, integers from any convertible value ("12" too).
        /// </summary>
        public static SnmpVarBind Value(string oid, int valueType, object value)
        {
            int tag = valueType & 0xFF;
            byte[] data;
            switch (tag)
            {
                case ValueType.TYPE_INTEGER:
                    data = EncodeInt(Convert.ToInt64(value));
                    break;
                case ValueType.TYPE_COUNTER32:
                case ValueType.TYPE_GAUGE32:
                case ValueType.TYPE_TIMETICKS:
                case ValueType.TYPE_COUNTER64:
                    data = EncodeUInt(Convert.ToUInt64(value));
                    break;
                case ValueType.TYPE_OCTET_PRIM_STRING:
                case ValueType.TYPE_OPAQUE:
                    // A byte array is sent unchanged, and any other value goes through
                    // Convert.ToString first.
                    data = value as byte[] ?? Encoding.Default.GetBytes(Convert.ToString(value));
                    break;
                case ValueType.TYPE_IPADDRESS:
                    data = IPAddress.Parse(Convert.ToString(value)).GetAddressBytes();
                    break;
                case ValueType.TYPE_OBJECT_IDENTIFIER:
                    data = EncodeOid(Convert.ToString(value));
                    break;
                default:
                    // Any type not listed, NULL included, becomes a NULL value with empty content.
                    tag = ValueType.TYPE_NULL;
                    data = new byte[0];
                    break;
            }
            return new SnmpVarBind { Oid = oid, Tag = tag, Data = data };
        }

        /// <summary>
        /// Reads a value in the unmanaged form (little-endian integers, ValueSize bytes) into a varbind.
        /// </summary>
        public static SnmpVarBind FromNative(SnmpMibInfo mib)
        {
            int tag = mib.ValueType & 0xFF;
            byte[] raw = new byte[mib.Value == IntPtr.Zero ? 0 : mib.ValueSize];
            if (raw.Length > 0)
            {
                Marshal.Copy(mib.Value, raw, 0, raw.Length);
            }
            object value = raw;
            if (tag == ValueType.TYPE_INTEGER || tag == ValueType.TYPE_COUNTER32 || tag == ValueType.TYPE_GAUGE32
                || tag == ValueType.TYPE_TIMETICKS || tag == ValueType.TYPE_COUNTER64)
            {
                // Native integers are little-endian, so bytes are read from last to first,
                // sign-extended from the last byte's high bit for INTEGER only; raw 2C 01 gives
                // 300.
                long number = (tag == ValueType.TYPE_INTEGER && raw.Length > 0 && (raw[raw.Length - 1] & 0x80) != 0) ? -1 : 0;
                for (int i = raw.Length - 1; i >= 0; i--)
                {
                    number = (number << 8) | raw[i];
                }
                value = tag == ValueType.TYPE_INTEGER ? (object)number : (ulong)number;
            }
            else if (tag == ValueType.TYPE_IPADDRESS)
            {
                value = new IPAddress(raw).ToString();
            }
            else if (tag == ValueType.TYPE_OBJECT_IDENTIFIER)
            {
                value = Encoding.ASCII.GetString(raw).TrimEnd('\0');
            }
            return Value(mib.Oid, mib.ValueType, value);
        }

        /// <summary>
        /// Copies a received value into HGlobal memory: integers as native little-endian 4 bytes
        /// (8 for Counter64 and large INTEGERs), strings with a trailing NUL that ValueSize does not
        /// count, OIDs as dotted text. NULL and the v2c exceptions give Value zero. Free with FreeNative.
        /// </summary>
        public static SnmpMibInfo ToNative(SnmpVarBind vb)
        {
            var info = new SnmpMibInfo { Oid = vb.Oid, ValueType = vb.Tag };
            byte[] raw;
            switch (vb.Tag)
            {
                case ValueType.TYPE_INTEGER:
                    long number = DecodeInt(vb.Data);
                    // An INTEGER that fits in 32 bits is stored in 4 bytes and a larger one in 8,
                    // so ValueSize tells readers which width to use.
                    raw = (number >= int.MinValue && number <= int.MaxValue) ? BitConverter.GetBytes((int)number) : BitConverter.GetBytes(number);
                    break;
                case ValueType.TYPE_COUNTER32:
                case ValueType.TYPE_GAUGE32:
                case ValueType.TYPE_TIMETICKS:
                    // Only the low 32 bits of the decoded value are kept.
                    raw = BitConverter.GetBytes((uint)DecodeUInt(vb.Data));
                    break;
                case ValueType.TYPE_COUNTER64:
                    raw = BitConverter.GetBytes(DecodeUInt(vb.Data));
                    break;
                case ValueType.TYPE_OBJECT_IDENTIFIER:
                    raw = Encoding.ASCII.GetBytes(DecodeOid(vb.Data));
                    break;
                case ValueType.TYPE_OCTET_PRIM_STRING:
                case ValueType.TYPE_IPADDRESS:
                case ValueType.TYPE_OPAQUE:
                    raw = vb.Data;
                    break;
                default:
                    // Nothing is allocated on this path, so FreeNative on the result has nothing
                    // to free.
                    return info;
            }
            info.ValueSize = raw.Length;
            // A 5-byte string allocates 6 bytes with the last one set to 0, and numbers get the
            // same extra byte.
            info.Value = Marshal.AllocHGlobal(raw.Length + 1);
            Marshal.Copy(raw, 0, info.Value, raw.Length);
            Marshal.WriteByte(info.Value, raw.Length, 0);
            return info;
        }

        public static void FreeNative(SnmpMibInfo info)
        {
            // Value is left as it was, so each ToNative result is to be freed once only.
            if (info.Value != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(info.Value);
            }
        }
    }
}
