namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// ComThreadで実行するメソッド
    /// </summary>
    public delegate void ThreadRunDelegate(object param);
}
