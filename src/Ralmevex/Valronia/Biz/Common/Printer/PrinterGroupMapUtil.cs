/*
 * Caches printer group maps loaded from two database tables: the maps themselves, and the relation
 * rows that place printers at X/Y points on a map. SaveMap, DeleteMap and CreateMap write to the
 * database and update the cache so the two stay in step. One instance is built by the first
 * GetInstance(printers) call; later calls ignore their argument, and the parameterless GetInstance
 * returns null until then. The instance registers as an observer on each printer it was given, so
 * that deleting a printer removes it from every map that holds it and saves those maps again.
 */
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.DatabaseAccess;
using Ralmevex.Valronia.Biz.Printer;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    public class PrinterGroupMapUtil : IObserver
    {
        public static volatile PrinterGroupMapUtil instance;

        private readonly List<PrinterGroupMap> maps;

        private PrinterGroupMapUtil(List<IPrinter> printers)
        {
            maps = new List<PrinterGroupMap>();
            // Maps are loaded before the observers are attached.
            InitMap(printers);
            // Each printer must derive from Observable, or this cast throws InvalidCastException.
            foreach (IPrinter printer in printers)
            {
                ((Observable)printer).AttachObserver(this);
            }
        }

        private void InitMap(List<IPrinter> printers)
        {
            IDataRecordList dataRecordList =
                    PrinterDataBaseAccesser.GetInstance().GetAllRecordList(PrinterMetaFixedTable.PrinterGroupMap.ToString());
            IDataRecordList relationDataRecordList =
                   PrinterDataBaseAccesser.GetInstance().GetAllRecordList(PrinterMetaFixedTable.PrinterGroupMapRelationInfo.ToString());
            foreach (IDataRec printerGroupDataRec in dataRecordList.GetDataRecordCollection())
            {
                // The id column is parsed from its string form, so a non-numeric value throws
                // FormatException.
                var printerGroupMap = new PrinterGroupMap(
                    int.Parse(printerGroupDataRec.GetDataObject(PrinterMetaFixedColumn.GroupMapId.ToString()).ToString()))
                {
                    Name =
                        printerGroupDataRec.GetDataObject(PrinterMetaFixedColumn.MapName.ToString()).
                            ToString()
                };

                // The relation rows are filtered with a text expression; map 3, for example, gives
                // "GroupMapId =3".
                List<IDataRec> relationDataRecList =
                    relationDataRecordList.GetDataRecordCollection(
                        "GroupMapId =" + printerGroupMap.MapId);
                foreach (IDataRec relationDataRec in relationDataRecList)
                {
                    // If none of the supplied printers has the row's PrinterId, Find returns null
                    // and that null is what gets passed on. The direct (int) casts require each
                    // column to hold a boxed int.
                    printerGroupMap.AddPriner(printers.Find(printer => printer.GetPrinterID() ==
                                                                       (int)relationDataRec.GetDataObject(
                                                                           PrinterMetaFixedColumn.PrinterId.ToString())),
                        (int)relationDataRec.GetDataObject(PrinterMetaFixedColumn.X.ToString()),
                    (int)relationDataRec.GetDataObject(PrinterMetaFixedColumn.Y.ToString()));
                }
                maps.Add(printerGroupMap);
            }
        }

        public static PrinterGroupMapUtil GetInstance(List<IPrinter> printers)
        {
            // This is double-checked locking on the volatile field, so only the first caller pays
            // for the lock and the database load.
            if (instance == null)
            {
                lock (typeof(PrinterGroupMapUtil))
                {
                    if (instance == null)
                    {   
                        instance = new PrinterGroupMapUtil(printers);
                    }
                }
            }
            return instance;
        }

        public PrinterGroupMap GetMap(int mapId)
        {
            return maps.FirstOrDefault(printerGroupMap => printerGroupMap.MapId == mapId);
        }

        public static PrinterGroupMapUtil GetInstance()
        {
            return instance;
        }

        public void SaveMap(PrinterGroupMap printerGroupMap)
        {
            // The database is written first, and the cache is updated only if that call returns.
            PrinterDataBaseAccesser.GetInstance().SavePrinterGroupMap(printerGroupMap);
            // The cached map with the same MapId is replaced. The return stops the loop right
            // after the list is changed, since continuing to enumerate a modified List would
            // throw. If no map matches, the map is appended as new.
            foreach (PrinterGroupMap groupMap in maps.Where(groupMap => groupMap.MapId == printerGroupMap.MapId))
            {
                maps.Remove(groupMap);
                maps.Add(printerGroupMap);
                return;
            }
            maps.Add(printerGroupMap);
        }

        public void DeleteMap(int mapId)
        {
            // The map's printer points go with it, as SaveMap rewrites them with the map.
            PrinterDataBaseAccesser.GetInstance().DeleteRecordList(PrinterMetaFixedTable.PrinterGroupMapRelationInfo.ToString(),
                string.Format("{0} = {1}", PrinterMetaFixedColumn.GroupMapId, mapId));
            PrinterDataBaseAccesser.GetInstance().DeleteRecordList(PrinterMetaFixedTable.PrinterGroupMap.ToString(),
                string.Format("{0} = {1}", PrinterMetaFixedColumn.GroupMapId, mapId));
            // RemoveAll clears every cached entry with this id, not only the first.
            maps.RemoveAll(printerGroupMap => printerGroupMap.MapId == mapId);
        }

        public PrinterGroupMap CreateMap(string mapName)
        {
            // The database assigns the new id. The cached map starts with no printers.
            var mapId = PrinterDataBaseAccesser.GetInstance().AddNewMap(mapName);

            var printerGroupMap = new PrinterGroupMap(mapId)
            {
                Name = mapName
            };

            maps.Add(printerGroupMap);
            return printerGroupMap;
        }

        public void Notified(object observable, ObservableAction action)
        {
            // Only printer deletion matters here; every other action is ignored.
            if (action != ObservableAction.Delete)
            {
                return;
            }
            var printer = observable as IPrinter;
            if (printer == null)
            {
                return;
            }
            // The matches are copied to a list so the loop does not enumerate maps while those
            // maps are changed and saved.
            var list = maps.Where(printerGroupMap => printerGroupMap.PrinterPoints.Keys.Contains(printer)).ToList();
            foreach (var map in list)
            {
                map.DeletePrinter(printer.GetPrinterID());
                map.Save();
            }
        }

        /// <summary>
        /// The returned list is the live cache, so changes made by callers affect this instance.
        /// </summary>
        public List<PrinterGroupMap> GetMap()
        {
            return maps;
        }
    }
}
