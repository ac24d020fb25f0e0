/*
 * Chooses whether a string MIB value is read as ANSI or Unicode text.
 */
namespace Ralmevex.Valronia.Biz.Common.ComApi
{
    /// <summary>
    /// 文字列MIB値の取得形式
    /// </summary>
    public enum RetunStringType
    {
        Ansi,
        Unicode
    }
}
