/*
 * A marker attribute with no members; any effect comes from code that checks for it.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.ServiceLog
{
    public class DoLogAttribute : Attribute
    {
    }
}
