/*
 * Fetches printer group map data from the PrinterGroupMapUtil instance and stores it as the result
 * on the action passed to DoExecute. The chosen constructor sets the scope: an id selects a single
 * map, while the parameterless one leaves the id at -1 so that all maps are returned.
 */
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// プリンタグループマップデータを取得するアクション
    /// </summary>
    public class GetPrinterGroupMapAction : Action
    {
        /// <summary>
        /// マップID
        /// </summary>
        private readonly int mapId = -1;

        /// <summary>
        /// マップIDを指定してプリンタグループマップデータを取得する
        /// </summary>
        /// <param name="id">マップID</param>
        public GetPrinterGroupMapAction(int id)
        {
            mapId = id;
        }

        /// <summary>
        /// 全マップを取得する
        /// </summary>
        public GetPrinterGroupMapAction()
        {
        }

        /// <summary>
        /// 取得処理を行う
        /// </summary>
        /// <param name="act">アクション</param>
        public override void DoExecute(Action act)
        {
           

                // Any negative id counts as all maps, while an id of 0 still selects map 0.
                if (this.mapId >= 0)
                {
                    //単体指定
                    act.SetResult(PrinterGroupMapUtil.GetInstance().GetMap(this.mapId));
                }
                else
                {
                    //全対象
                    act.SetResult(PrinterGroupMapUtil.GetInstance().GetMap());
                }
            
        }
    }
}
