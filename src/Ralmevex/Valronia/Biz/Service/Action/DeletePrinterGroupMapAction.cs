/*
 * Deletes one printer group map, by its id, through PrinterGroupMapUtil; the action sets no
 * result.
 */
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Action for delete printer group map.
    /// </summary>
    public class DeletePrinterGroupMapAction : Action
    {
        private readonly int mapId;

        public DeletePrinterGroupMapAction(int mapId)
        {
            this.mapId = mapId;
        }

        public override void DoExecute(Action act)
        {
            PrinterGroupMapUtil.GetInstance().DeleteMap(mapId);
        }
    }
}
