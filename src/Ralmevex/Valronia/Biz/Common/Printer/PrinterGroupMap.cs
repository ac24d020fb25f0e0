/*
 * Holds a device map: a background image named by Name and the printers placed on it at pixel
 * points, serializable as a data contract. AddPriner checks the point against the image size,
 * drops the printer when the point falls outside, otherwise replaces its point and refreshes its
 * "Status" through reflection. Save hands the whole map to PrinterGroupMapUtil.
 */
namespace Ralmevex.Valronia.Biz.Common.Printer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using Ralmevex.Valronia.Biz.Common.Setting;
    using Ralmevex.Valronia.Biz.Printer;

    /// <summary>
    /// It is a gridpoint for device map
    /// </summary>
    [DataContract]
    [KnownType(typeof(Ralmevex.Valronia.Biz.Printer.Printer))]
    [KnownType(typeof(Ralmevex.Valronia.Biz.Printer.PrinterProperty))]
    public class PrinterGroupMap
    {
        /// <summary>
        /// Initializes a new instance of the PrinterGroupMap class.
        /// </summary>
        /// <param name="mapId">map id</param>
        public PrinterGroupMap(int mapId)
        {
            this.MapId = mapId;
            // Keys are printer objects, while DeletePrinter matches by ID, so it also removes
            // separate instances that share an ID.
            this.PrinterPoints = new Dictionary<IPrinter, PrinterPoint>();
        }

        /// <summary>
        /// Gets MapId for device map
        /// </summary>
        [DataMember]
        public int MapId { get; private set; }

        /// <summary>
        /// Gets or sets Name for device map
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets  display printer points.
        /// </summary>
        [DataMember]
        public Dictionary<IPrinter, PrinterPoint> PrinterPoints { get; private set; }

        /// <summary>
        /// Add a printer to device map
        /// </summary>
        /// <param name="printer">printer</param>
        /// <param name="x">x axis</param>
        /// <param name="y">y axis</param>
        public void AddPriner(IPrinter printer, int x, int y)
        {
            // A null printer is ignored and the map is left unchanged.
            if (printer == null)
            {
                return;
            }

            // Name must already hold the image file name inside the GroupMaps folder, because the
            // image is loaded on every call to read its size.
            var mapFilePathFolder = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "GroupMaps");
            var imageFilePath = Path.Combine(mapFilePathFolder, this.Name);
            int imageWidth;
            int imageHeight;
            using (var image = System.Drawing.Image.FromFile(imageFilePath))
            {
                imageWidth = image.Width;
                imageHeight = image.Height;
            }

            // Bounds are inclusive: on an 800×600 image, (800, 600) is kept, while (801, 0) or
            // (-1, 5) removes the printer from the map.
            if ((x < 0) || (y < 0) || (x > imageWidth) || (y > imageHeight))
            {
                if (this.PrinterPoints.Keys.Contains(printer))
                {
                    this.DeletePrinter(printer.GetPrinterID());
                }

                return;
            }

            // Dictionary.Add throws on an existing key, so any earlier point for this printer is
            // dropped first and the call acts as a move.
            if (this.PrinterPoints.Keys.Contains(printer))
            {
                this.PrinterPoints.Remove(printer);
            }

            var status = printer.GetProperty("Status");

            // Types are resolved by name at runtime: the setting status for this printer ID comes
            // from Algorithm, then ColumnView.ChangeCodeToValue turns that code into its
            // "PrinterStatus" display value.
            var aggregateAssembly = Assembly.Load("Ralmevex.Valronia.Biz");
            var algorithmType = aggregateAssembly.GetType("Ralmevex.Valronia.Biz.Aggregate.Algorithm");
            var miMap = algorithmType.GetMethod("GetPrinterSettingStatus");
            var settingStatus = miMap.Invoke(algorithmType, new object[] { printer.GetPrinterID().ToString(), null });

            var columnView = aggregateAssembly.CreateInstance("Ralmevex.Valronia.Biz.Common.Aggregate.ColumnView");
            var statusValue = aggregateAssembly.GetType("Ralmevex.Valronia.Biz.Common.Aggregate.ColumnView").GetMethod("ChangeCodeToValue").Invoke(columnView, new object[] { "PrinterStatus", settingStatus.ToString() });

            printer.SetBasicProperty("Status", statusValue.ToString());

            this.PrinterPoints.Add(printer, new PrinterPoint(x, y));
        }

        /// <summary>
        /// Save device map
        /// </summary>
        public void Save()
        {
            PrinterGroupMapUtil.GetInstance().SaveMap(this);
        }

        /// <summary>
        /// Delete printer from device map
        /// </summary>
        /// <param name="printerId">printer id</param>
        public void DeletePrinter(int printerId)
        {
            // Keys are copied to a list first because removing from a dictionary while enumerating
            // it throws; an unknown ID removes nothing.
            var targets = this.PrinterPoints.Where(printerPoint => printerPoint.Key.GetPrinterID() == printerId).Select(printerPoint => printerPoint.Key).ToList();

            foreach (var target in targets)
            {
                this.PrinterPoints.Remove(target);
            }
        }
    }
}
