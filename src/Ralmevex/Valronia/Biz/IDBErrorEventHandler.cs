namespace Ralmevex.Valronia.Biz
{
    /// <summary>
    /// データベースエラーの通知先
    /// </summary>
    public interface IDBErrorEventHandler
    {
        /// <summary>
        /// エラーを通知する
        /// </summary>
        /// <param name="errorCodes">エラー内容</param>
        /// <param name="action">操作種別（read, write, connect, connection）</param>
        void Send(string errorCodes, string action);
    }
}
