/*
 * Column visibility flag, where True is 1 and False is 0.
 */
namespace Ralmevex.Valronia.Biz.Aggregate
{
    /// <summary>
    /// 列的可见度在显示列的控制画面中获取
    /// </summary>
    public enum ColumnVisiable
    {
        True = 1,
        False = 0,
    }
}
