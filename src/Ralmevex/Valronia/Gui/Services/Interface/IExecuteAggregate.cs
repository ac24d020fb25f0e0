/*
 * Contract that produces string reports for a report id. Aggregation can be driven by
 * single-valued or multi-valued condition dictionaries or by a supplied DataTable, each with a
 * format class. Transform overloads take conditions and, optionally, a view format.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Ralmevex.Valronia.Gui.Services.Interface
{
    public interface IExecuteAggregate :IDisposable
    {
        string ExecuteAggregate(string reportID, Dictionary<string, string> condition, string formatClass);

		string ExecuteAggregate(string reportID, Dictionary<string, List<string>> condition, string formatClass);

		string ExecuteDBAggregate(string reportID, DataTable table, string formatClass);

        string Transform(string reportId, Dictionary<string, List<string>> condition);
        string Transform(string reportId, Dictionary<string, string> conditon);
        string Transform(string reportId, Dictionary<string, List<string>> condition,string viewFormat);
    }
}
