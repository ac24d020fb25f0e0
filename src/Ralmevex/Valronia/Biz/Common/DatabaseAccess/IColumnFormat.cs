/*
 * Declares one column's format: a fixed ColumnID plus settable properties for nullability,
 * uniqueness, auto-increment seed and step, length, type, read-only state, expression, default,
 * real name and selection.
 */
using System;

namespace Ralmevex.Valronia.Biz.Common.DatabaseAccess
{
    /// <summary>
    /// カラムフォーマット情報
    /// </summary>
    public interface IColumnFormat
    {
        string ColumnID { get; }

        bool AllowDBNull { get; set; }

        bool AutoIncrement { get; set; }

        bool Unique { get; set; }

        int MaxLength { get; set; }

        Type DataType { get; set; }

        long AutoIncrementSeed { get; set; }

        long AutoIncrementStep { get; set; }

        bool ReadOnly { get; set; }

        string Expression { get; set; }

        object DefaultValue { get; set; }

        string RealName { get; set; }

        bool IsSelectColumn { get; set; }
    }
}
