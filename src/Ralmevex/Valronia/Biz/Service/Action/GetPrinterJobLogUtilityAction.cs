/*
 * Builds a DataTable of job log totals for a user or a user group over a time range. Both entry
 * points gather PrinterJobLog entries through the printer component and hand them to Aggregate.
 * Aggregate keeps only the logs of the given printers and groups them by month, printer and a key
 * chosen by AggregateType. Every numeric log value is summed into a double column, which is added
 * the first time that value name appears.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// Totals of the print job (kakin) log of one user or one user group per month and per
    /// aggregate key: Month (yyyyMM), the key columns of the AggregateType, then the sum of every
    /// numeric job log value.
    /// </summary>
    public static class GetPrinterJobLogUtilityAction
    {
        public static DataTable GetJobLogAggregateByUserId(List<IPrinter> printers, string user, ref DateTime from, ref DateTime to, AggregateType type)
        {
            List<PrinterJobLog> logs = PrinterFactory.GetInstance().GetComponent().GetJobLogByInfo(from, to, null, null, null, user);
            return Aggregate(printers, logs, type);
        }

        /// <summary>
        /// The logs of every user of the group (by group name).
        /// </summary>
        public static DataTable GetJobLogAggregateByUserGroupId(List<IPrinter> printers, string userGroup, ref DateTime from, ref DateTime to, AggregateType type)
        {
            IUserGroup group = UserFactory.GetInstance().GetComponent().GetGroup(userGroup);
            var logs = new List<PrinterJobLog>();
            // An unknown group name gives an empty log list, and so a table with only its fixed
            // columns.
            if (group != null)
            {
                IPrinterComponent component = PrinterFactory.GetInstance().GetComponent();
                foreach (IUser user in group.GetUser())
                {
                    // Logs are fetched for each member's user name and concatenated.
                    logs.AddRange(component.GetJobLogByInfo(from, to, null, null, null, user.GetUserName()));
                }
            }
            return Aggregate(printers, logs, type);
        }

        private static DataTable Aggregate(List<IPrinter> printers, List<PrinterJobLog> logs, AggregateType type)
        {
            var printerById = new Dictionary<int, IPrinter>();
            // A null printer list means no log matches and the table has no rows; a repeated id
            // keeps the last printer.
            foreach (IPrinter printer in printers ?? new List<IPrinter>())
            {
                printerById[printer.GetPrinterID()] = printer;
            }

            var table = new DataTable();
            table.Columns.Add("Month");
            table.Columns.Add("PrinterName");
            table.Columns.Add("PrinterIp");
            table.Columns.Add("AggregateKey");
            var rows = new Dictionary<string, DataRow>();
            foreach (PrinterJobLog log in logs.Where(l => printerById.ContainsKey(l.GetPrinterID())))
            {
                IPrinter printer = printerById[log.GetPrinterID()];
                Dictionary<string, object> values = log.GetAllProperties();
                string month = log.GetUpdateTime().ToString("yyyyMM", CultureInfo.InvariantCulture);
                string key = AggregateKey(type, printer, log, values);
                // One row per month, printer id and aggregate key; the newline separators keep
                // printer 1 with key "23" apart from printer 12 with key "3".
                string rowKey = month + "\n" + printer.GetPrinterID() + "\n" + key;
                DataRow row;
                if (!rows.TryGetValue(rowKey, out row))
                {
                    row = table.NewRow();
                    row["Month"] = month;
                    row["PrinterName"] = Convert.ToString(printer.GetProperty("Name"), CultureInfo.InvariantCulture);
                    row["PrinterIp"] = printer.GetBasicProperty("IP");
                    row["AggregateKey"] = key;
                    table.Rows.Add(row);
                    rows.Add(rowKey, row);
                }
                foreach (KeyValuePair<string, object> value in values)
                {
                    double number;
                    // Null and non-numeric values are skipped; numbers are read with the invariant
                    // culture, so "1.5" counts as 1.5.
                    if (value.Value == null || !double.TryParse(Convert.ToString(value.Value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        continue;
                    }
                    if (!table.Columns.Contains(value.Key))
                    {
                        // A new value column defaults to 0 for later rows, and rows already in the
                        // table are set to 0 explicitly, because the default does not fill them
                        // and the cast below would fail on DBNull.
                        table.Columns.Add(value.Key, typeof(double)).DefaultValue = 0d;
                        foreach (DataRow other in table.Rows)
                        {
                            other[value.Key] = 0d;
                        }
                    }
                    // Adds to the running total, so values 3 and 4 from two logs in the same row
                    // give 7.
                    row[value.Key] = (double)row[value.Key] + number;
                }
            }
            return table;
        }

        private static string AggregateKey(AggregateType type, IPrinter printer, PrinterJobLog log, Dictionary<string, object> values)
        {
            object value;
            switch (type)
            {
                case AggregateType.Pin:
                    // A missing value yields an empty key, so such logs share one row per month
                    // and printer.
                    return values.TryGetValue("PINID", out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
                case AggregateType.UserName:
                    return values.TryGetValue("USERNAME", out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
                case AggregateType.LoginName:
                    return values.TryGetValue("LOGINNAME", out value) ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty;
                case AggregateType.PrinterGroup:
                    // All of the printer's parent group names, comma-joined; a printer without a
                    // group yields an empty key.
                    return string.Join(",", printer.GetParents().Select(g => g.GetGroupName()));
                case AggregateType.Day:
                    return log.GetUpdateTime().ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                case AggregateType.Week:
                    // DayOfWeek counts from Sunday as 0, so subtracting it moves back to that
                    // week's Sunday; a Wednesday (3) goes back three days.
                    return log.GetUpdateTime().AddDays(-(int)log.GetUpdateTime().DayOfWeek).ToString("yyyyMMdd", CultureInfo.InvariantCulture);
                default:
                    return string.Empty;
            }
        }
    }
}
