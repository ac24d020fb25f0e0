/*
 * Extension method that looks up the format parser registered for a name and uses it to read that
 * value from a job-log property list, giving an empty string when the parser or list is missing.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
	internal  static class PrinterJobLogPropertyEx
	{
		internal static string  GetValue(this List<PrinterJobLogProperty> list, string name)
		{
            PjlReturnValueFormatParser parser = PrinterJobLogParser.GetInstance().GetFormatParser(name);
			if (parser == null || list == null )
			{
				return string.Empty;
		    }

            return parser.GetValue(list);
		}
	}
}
