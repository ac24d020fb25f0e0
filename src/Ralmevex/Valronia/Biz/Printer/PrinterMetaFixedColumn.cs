/*
 * Fixed column names numbered implicitly from zero, with PrinterId as zero; adding members
 * anywhere but the end changes the integer of every member after the insertion point.
 */
using System;

namespace Ralmevex.Valronia.Biz.Printer
{
    public enum PrinterMetaFixedColumn
    {
        PrinterId,
        UpdateTime,
        ModelClass,
        Mac,
        IP,
        GroupId,
        GroupName,
        SubGroupId,
        GroupMapId,
        MapName,
        SerialNumber,
        X,
        Y,
        SnmpVersion,
        Map,
        ActionName,
        EventHandler,
        Status,
        Supply,
        ReadSNMPCommunity,
        OpenApiMode,
        AgentFlag
    }
}
