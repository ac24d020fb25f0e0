/*
 * Renders a list of printers as two HTML tables, placing each printer according to whether its id
 * is in a supplied check list. CheckBoxDataTable creates one column object per requested name.
 * ToString asks each column for a printer's value: CheckBoxDataColumn reads a printer property,
 * and CheckBoxColumn returns "Checked" or null from the check list. Checked printers go to
 * GroupSubprinterTable and the rest to PrinterGroupTable; the caller chooses which markup to get
 * back. GetTh and GetTd build per-column header and cell markup but are not called by ToString.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Gui.Services.Printer
{
	public class CheckBoxDataTable
	{
		private readonly List<IPrinter> printers;
		private readonly List<CheckBoxDataColumn> columns;
		/// <summary>
		/// Passes an empty check list, so even a "CheckBox" column never yields Checked and every
		/// row lands in PrinterGroupTable.
		/// </summary>
		public CheckBoxDataTable(List<IPrinter> printers, IEnumerable<string> columns)
            : this(printers, columns, new List<string>())
		{
		}
        /// <summary>
        /// Starts with no printers, so ToString returns two tables with no rows.
        /// </summary>
        public CheckBoxDataTable()
            : this(new List<IPrinter>(), new string[]{"PrinterId","IP", "Mac", "ModelClass", "Discovery.Name","OpenAPIMode"})
        {
        }
        /// <summary>
        /// Uses the default column set, which has no "CheckBox" entry; PrinterId is created hidden
        /// and Mac gets a width of 150.
        /// </summary>
        public CheckBoxDataTable(List<IPrinter> getPrinters)
            : this(getPrinters, new string[] { "PrinterId","IP", "Mac", "ModelClass", "Discovery.Name","OpenAPIMode" })
        {
        }
        public CheckBoxDataTable(List<IPrinter> printers, IEnumerable<string> columns,
            IEnumerable<string> checkList)
		{
			// Only columns is checked here; a null printers list is accepted but makes ToString
			// throw a NullReferenceException when it iterates.
			if (columns == null)
			{
				throw new ArgumentNullException("columns");
			}

			this.printers = printers;
			this.columns = new List<CheckBoxDataColumn>();
			foreach (string column in columns)
			{
			    // Names are matched exactly and case-sensitively; a name listed twice creates two
			    // column objects.
			    if (column == "CheckBox")
			    {
			        this.columns.Add(new CheckBoxColumn(checkList){Width = 20});
			    }
			    else
			    {
			        if (column == "PrinterId")
			        {
			            this.columns.Add(new CheckBoxDataColumn(column) {Hide = true, Width = 100});
			        }
			        else if (column == "Mac")
			        {
			            this.columns.Add(new CheckBoxDataColumn(column) { Width = 150 });
			        }
			        else
			        {
			            this.columns.Add(new CheckBoxDataColumn(column) { Width = 100 });
			        }
			    }
			}
		}

        public string ToString(string type)
        {
            var sbPrinter = new System.Text.StringBuilder();
            var sbSubprinter = new System.Text.StringBuilder();

            sbPrinter.Append("<table id=\"PrinterGroupTable\" class=\"DataTable\" style=\"width:200px;text-align:left\">");
            sbSubprinter.Append("<table id=\"GroupSubprinterTable\" class=\"DataTable\"  style=\"width:200px;text-align:left\">");
            
            // Reset for each printer so nothing carries over between rows; a column absent from
            // the set leaves its value null, which concatenates as an empty string.
            string check ,ip, modelclass,printerId,openapimode;
            foreach (IPrinter printer in printers)
            {
                check = null;
                ip = null;
                modelclass = null;
                printerId = null;
                openapimode = null;
                foreach (CheckBoxDataColumn column in columns)
                {
                    // Only CheckBox, IP, ModelClass, PrinterId and OpenAPIMode reach the output;
                    // other columns such as Mac and Discovery.Name are skipped.
                    if(!string.IsNullOrEmpty(column.Getcolumn()))
                    {
                        if (column.Getcolumn().Equals("CheckBox"))
                        {
                            check = column.GetValue(printer);
                        }
                        if (column.Getcolumn().Equals("IP"))
                        {
                            ip = column.GetValue(printer);
                        }
                        if (column.Getcolumn().Equals("ModelClass"))
                        {
                            modelclass = column.GetValue(printer);
                        }
                        if (column.Getcolumn().Equals("PrinterId"))
                        {
                            printerId = column.GetValue(printer);
                        }
                        if (column.Getcolumn().Equals("OpenAPIMode"))
                        {
                            openapimode = column.GetValue(printer);
                        }
                    }
                }
                if (check == "Checked")
                {
                    sbSubprinter.Append("<tr>");
                    sbSubprinter.Append("<td>");
                    // Joins model class and IP in one cell, for example ModelClass "M1" and IP "H"
                    // give "M1(H)".
                    sbSubprinter.Append(modelclass+"(" + ip + ")");
                    sbSubprinter.Append("</td>");
                    sbSubprinter.Append("<td>" + printerId + "</td>");
                    sbSubprinter.Append("<td>" + openapimode + "</td>");
                    sbSubprinter.Append("</tr>");
                }
                else
                {
                    sbPrinter.Append("<tr>");
                    sbPrinter.Append("<td>");
                    sbPrinter.Append(modelclass + "(" + ip + ")");
                    sbPrinter.Append("</td>");
                    sbPrinter.Append("<td >" + printerId + "</td>");
                    sbPrinter.Append("<td >" + openapimode + "</td>");
                    sbPrinter.Append("</tr>");
                }
            }
            sbPrinter.Append("</table>");
            sbSubprinter.Append("</table>");
            // Any type other than "SubPrinter", including null, returns the PrinterGroupTable
            // markup; both tables are built on every call.
            return type == "SubPrinter" ? sbSubprinter.ToString() : sbPrinter.ToString();
        }
        
	}

	public class CheckBoxDataColumn
	{
        private readonly string column;
	    public int Width { get; set; }
        public bool Hide { get; set; }
        public CheckBoxDataColumn(string column)
		{
			this.column = column;
            Hide = false;
		}

		protected CheckBoxDataColumn() {}

		internal virtual string GetTh()
		{
			// Counts dot-separated parts: "Discovery.Name" has two and shows "Name" with no width
			// or hiding. A plain name has one part. Three or more parts return null.
			int n = column.Split('.').Length;
			switch (n)
			{
				case 2 :
					return "<th>" + column.Split('.')[1] + "</th>";
				case 1 :
				    if (Hide)
				    {
				        return "<th style=\"display:none\" >" + column + "</th>";
				    }
				    return "<th style=\"width:" + Width + "px\">" + column + "</th>";
                default:
					return null;
			}
		}
        public virtual string GetTd(IPrinter printer)
        {
            string datavalue = String.Empty;
            try
            {
                // Any exception from the lookup or from ToString, such as one from a null property
                // value, produces an empty cell.
                datavalue = printer.GetProperty(column).ToString();
            }
            catch
            {
                datavalue = String.Empty;
            }
            if (Hide)
            {
                return "<td style=\"display:none\">" + datavalue + "</td>";
            }
            
            return "<td style=\"width:" + Width + "px\">" + datavalue + "</td>";
        }

        public virtual string GetValue(IPrinter printer)
        {
            string datavalue = String.Empty;
            try
            {
                // OpenAPIMode is read through its own printer method rather than GetProperty.
                if (column == "OpenAPIMode")
                {
                    datavalue = printer.GetOpenAPIMode();
                }
                else
                {
                    datavalue = printer.GetProperty(column).ToString();
                }
            }
            catch
            {
                datavalue = String.Empty;
            }
            return datavalue;
        }

        public virtual string Getcolumn()
        {
            return column;
        }
	}

    public class CheckBoxColumn : CheckBoxDataColumn
    {
        private readonly IEnumerable<string> checkList;
        public string check;
        /// <summary>
        /// The constructor uses the protected base constructor, which leaves the base column field
        /// null. This field and the Getcolumn override supply "CheckBox" instead, and GetTh is
        /// overridden because the base version would call Split on null.
        /// </summary>
        private string column = "CheckBox";
        public CheckBoxColumn(IEnumerable<string> checkList)
        {
            this.checkList = checkList;
        }
        internal override string GetTh()
        {
            return "<th/>";
        }
        
        public override string GetValue(IPrinter printer)
        {
            // Ids are compared as invariant-culture strings; a null checkList throws here. The
            // result is also kept in the public check field, so that field reflects the last
            // printer asked.
            if (checkList.Where(chkid => chkid == printer.GetPrinterID().ToString(CultureInfo.InvariantCulture)).FirstOrDefault() != null)
            {
                check = "Checked";
            }
            else
            {
                check = null;
            }
            return check;
        }

        public override string Getcolumn()
        {
            return column;
        }
    }
}
