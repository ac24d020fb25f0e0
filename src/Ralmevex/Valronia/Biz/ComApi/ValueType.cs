/*
 * Defines the integer codes stored in the int ValueType field of SnmpMibInfo, and an enum that
 * gives each code a name. Because every enum member takes its number from the matching constant, a
 * code can be cast straight between int and MibType, and a type name such as "GAUGE32" can be read
 * back to its code.
 */
namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// SnmpMibInfo.ValueTypeの値。下位バイトがBERタグ（INTEGER32、DISPLAY_STRING、UNSIGNED32は
    /// それぞれINTEGER、OCTET STRING、Gauge32と同じタグで送られる）。
    /// </summary>
    public static class ValueType
    {
        public const int TYPE_INTEGER = 0x02;
        public const int TYPE_OCTET_PRIM_STRING = 0x04;
        public const int TYPE_NULL = 0x05;
        public const int TYPE_OBJECT_IDENTIFIER = 0x06;
        public const int TYPE_IPADDRESS = 0x40;
        public const int TYPE_COUNTER32 = 0x41;
        public const int TYPE_GAUGE32 = 0x42;
        public const int TYPE_TIMETICKS = 0x43;
        public const int TYPE_OPAQUE = 0x44;
        public const int TYPE_COUNTER64 = 0x46;
        /// <summary>
        /// These three codes have the 0x100 bit set. Masking with 0xFF gives the tag on the wire:
        /// 0x142 &amp; 0xFF = 0x42, which equals TYPE_GAUGE32.
        /// </summary>
        public const int TYPE_INTEGER32 = 0x102;
        public const int TYPE_DISPLAY_STRING = 0x104;
        public const int TYPE_UNSIGNED32 = 0x142;

        /// <summary>
        /// These hold the same numbers as TYPE_OCTET_PRIM_STRING and TYPE_NULL under a second name.
        /// </summary>
        public const int ASN_OCTETSTRING = 0x04;
        public const int ASN_NULL = 0x05;
    }

    /// <summary>
    /// メタXMLのType属性に書くMIB型名（値はValueTypeと同じ）
    /// </summary>
    public enum MibType
    {
        INTEGER = ValueType.TYPE_INTEGER,
        OCTET_STRING = ValueType.TYPE_OCTET_PRIM_STRING,
        NULL = ValueType.TYPE_NULL,
        OBJECT_IDENTIFIER = ValueType.TYPE_OBJECT_IDENTIFIER,
        IPADDRESS = ValueType.TYPE_IPADDRESS,
        COUNTER32 = ValueType.TYPE_COUNTER32,
        GAUGE32 = ValueType.TYPE_GAUGE32,
        TIMETICKS = ValueType.TYPE_TIMETICKS,
        OPAQUE = ValueType.TYPE_OPAQUE,
        COUNTER64 = ValueType.TYPE_COUNTER64,
        INTEGER32 = ValueType.TYPE_INTEGER32,
        DISPLAY_STRING = ValueType.TYPE_DISPLAY_STRING,
        UNSIGNED32 = ValueType.TYPE_UNSIGNED32
    }
}
