using System.Collections.Generic;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// クラスのスケジューラモデルのジョブログの初期化。
    /// </summary>
    public class JobLogSchedulerModel
    {
        /// <summary>
        /// プロパティスケジューラーのリスト。
        /// </summary>
        /// <value>スケジューラのリスト</value>
        public Dictionary<string, string> SchedulerList { get; set; }

        /// <summary>
        /// 時間差のプロパティリスト。
        /// </summary>
        /// <value>の異なる時間のリスト</value>
        public List<string> TimeList { get; set; }

        /// <summary>
        /// プロパティの時間のリストを更新します。
        /// </summary>
        /// <value>特定の時点のリストを更新</value>
        public List<string> UpdataTimeList { get; set; }

        /// <summary>
        /// プロパティの時間のリストを削除。
        /// </summary>
        /// <value>特定の時点でのリストの削除</value>
        public List<string> DeletetimeList { get; set; }

        /// <summary>
        /// プロパティ期間を更新します。
        /// </summary>
        public string UpdataTimeRequest { get; set; }

        /// <summary>
        /// プロパティの時間を削除する。
        /// </summary>
        public string DeleteTimeRequest { get; set; }

        /// <summary>
        /// プロパティのプリンタID：を一意に識別する印刷
        /// </summary>
        public string PrinterID { get; set; }

        /// <summary>
        /// ジョブログは、印刷にスケジュールされた属性値、時間リストを得ることができます。
        /// </summary>
        public string TimeListRequest { get; set; }
    }
}
