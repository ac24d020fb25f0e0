namespace Ralmevex.Valronia.Biz.Common.SystemMonitor
{
    /// <summary>
    /// システム監視コンポーネント内部のコンポーネントを管理するインターフェイス
    /// <para>作成時間：2014-11-05</para>
    /// </summary>
    public interface ISystemMonitor
    {
        /// <summary>
        /// システムをシャットダウン
        /// <para>作成時間：2014-11-05</para>
        /// </summary>
        void SystemShutdown();

        /// <summary>
        /// タイミングログを輸出（logフォルダ）
        /// <para>作成時間：2015/03/09</para>
        /// </summary>
        /// <param name="logFileName"></param>
        /// <param name="strFuncName"></param>
        /// <param name="message"></param>
        void WriteLog(string logFileName, string strFuncName, string message);

        /// <summary>
        /// タイミングログを輸出（yyyy_MM_dd）
        /// <para>作成時間：2015/03/01</para>
        /// </summary>
        /// <param name="logFileName"></param>
        /// <param name="strFuncName"></param>
        /// <param name="message"></param>
        void WriteLogByTime(string logFileName, string strFuncName, string message);

        /// <summary>
        /// アドレスごとにログを輸出
        /// <para>作成時間：2014/11/12</para>
        /// </summary>
        /// <param name="address"></param>
        /// <param name="logFileName"></param>
        /// <param name="strFuncName"></param>
        /// <param name="message"></param>
        void WriteLog(string address, string logFileName, string strFuncName, string message);

        /// <summary>
        /// 给报文写入日志
        /// <para>作成時間：2014/11/12</para>
        /// </summary>
        /// <param name="address"></param>
        /// <param name="logFileName"></param>
        /// <param name="strFuncName"></param>
        /// <param name="message"></param>
        void WriteLogByte(string address, string logFileName, string strFuncName, byte[] message);
    }
}
