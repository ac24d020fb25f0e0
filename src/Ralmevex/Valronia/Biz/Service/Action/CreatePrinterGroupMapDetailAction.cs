/*
 * Places printers on a stored printer group map. Each outer key is a printer id, and the first
 * pair of its inner dictionary gives the group id and position passed to map.AddPriner. The map is
 * then saved once and returned as the result.
 */
using System.Collections.Generic;
using System.Linq;

using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class CreatePrinterGroupMapDetailAction : Action
    {
        private readonly int mapId;
        private readonly Dictionary<int, Dictionary<int, int>> dicPrinterData;

        /// <summary>
        /// CreatePrinterGroupMapDetailAction
        /// </summary>
        /// <param name="mapId">mapId</param>
        /// <param name="dicPrinterData">dicPrinterData</param>
        public CreatePrinterGroupMapDetailAction(int mapId, Dictionary<int, Dictionary<int, int>> dicPrinterData)
        {
            this.mapId = mapId;
            this.dicPrinterData = dicPrinterData;
        }

        /// <summary>
        /// DoExecute.
        /// </summary>
        /// <param name="act">act</param>
        public override void DoExecute(Action act)
        {
            IPrinterComponent com = PrinterFactory.GetInstance().GetComponent();
            PrinterGroupMapUtil mapUtil = PrinterGroupMapUtil.GetInstance();
            PrinterGroupMap map = mapUtil.GetMap(this.mapId);
            foreach (var le in this.dicPrinterData)
            {
                IPrinter printer = com.GetPrinter(le.Key);
                // A null or empty inner dictionary yields group 0 and position 0, and only its
                // first pair in enumeration order counts, so {5: {2: 7}} puts printer 5 in group 2
                // at position 7.
                int groupId = le.Value == null ? 0 : le.Value.FirstOrDefault().Key;
                int position = le.Value == null ? 0 : le.Value.FirstOrDefault().Value;
                PrinterPoint pPoint = new PrinterPoint(groupId, position);
                map.AddPriner(printer, groupId, position);
            }

            map.Save();
            act.SetResult(map);
        }
    }
}
