/*
 * Option action kinds; only the two export variants are defined.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public enum OptionActionType
    {
        ExportAction,
        ExportActionS
    }
}
