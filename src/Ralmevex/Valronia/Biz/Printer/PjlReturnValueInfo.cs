/*
 * Turns a PJL job-log reply into PrinterJobLog records, configured through its properties: a
 * getter kind, optional start and end marker lines, a count key, a matching key and the field
 * parsers. Parse walks the reply through a ValueGetter, taking the matching ID, the log count and
 * a CONTINUED marker from header lines. It passes the remaining lines to a PrinterPropertyInfoCal,
 * which runs every field parser and builds one record from the results. ParseLogNum reads only the
 * count, straight from the raw reply bytes.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
	public class PjlReturnValueInfo
	{
		private string getter;
		private string start;
		private string end;

		/// <summary>
		/// Key of the log count; Parse and ParseLogNum put it into a regular expression as is, so
		/// regex characters in it keep their special meaning.
		/// </summary>
		public string Count { get; set; }

		public string Start { 
            get { return start; } 
            set { start = value; } 
        }

		public string End { 
            get { return end; } 
            set { end = value; } 
        }

		public string Getter { 
            get { return getter; } 
            set { getter = value; } 
        }

		public List<PrinterPjlReturnValueProperty> Propertys { get; set; }

		public string Matching { get; set; }

		/// <summary>
		/// The out values start as empty, 0 and false and keep whatever was set before the walk
		/// stopped; the list holds every record completed so far.
		/// </summary>
		public List<PrinterJobLog> Parse(string pjlValue,out string matchingID,out int logNum,out bool continued)
		{
            List<PrinterJobLog> list = new List<PrinterJobLog>();
		    matchingID = string.Empty;
		    logNum = 0;
		    continued = false;

            if (string.IsNullOrEmpty(pjlValue))
		    {
		        return list;
		    }
            PrinterPropertyInfoCal cal=null;
		    try
		    {
                ValueGetter getterInstance = ParseValueGetter(pjlValue);
                while (getterInstance.Now() != null)
		        {
                    if (string.IsNullOrEmpty(getterInstance.Now().Trim()))
                    {
                        getterInstance.NextStep();
                        continue; 
                    }
                    if (getterInstance.Now().StartsWith(Matching))
                    {
                        // A line such as ID = 42 with Matching set to ID leaves 42.
                        matchingID = System.Text.RegularExpressions.Regex.Replace(getterInstance.Now(), Matching + @"[ ]*[=][ ]*", string.Empty).Trim();
                        getterInstance.NextStep();
                        continue;
                    }
                    if (getterInstance.Now().Contains(Count))
                    {
                        // The leading .* lets the key sit anywhere in the line, so @PJL X COUNT =
                        // 12 with Count set to COUNT gives 12; a non-numeric value ends the parse.
                        string count = System.Text.RegularExpressions.Regex.Replace(getterInstance.Now(), ".*" + Count + @"[ ]*[=][ ]*", string.Empty).Trim();
                        int rc;
                        if (!(int.TryParse(count, out rc)))
                        {
                            return list;
                        }
                        logNum = rc;
                        getterInstance.NextStep();
                        continue;
                    }

                    // CONTINUED stops the walk, and a record opened by a start line but not yet
                    // closed is dropped.
                    if (getterInstance.Now().StartsWith("CONTINUED"))
                    {
                        continued = true;
                        break;
                    }
                    
                    // Without markers each data line produces a complete record at once.
                    if (start == null && end == null)
                    {
                        cal = new PrinterPropertyInfoCal(Propertys,getterInstance);
                        cal.PutCalInfo();
                        list.Add(cal.CalInfo());
                        cal = null;
                    }
                    else if(getterInstance.Now().Equals(start))
                    {
                        // A start line opens a new record, discarding any earlier one that was
                        // never closed.
                        cal = new PrinterPropertyInfoCal(Propertys, getterInstance);
                    }
                    else if (getterInstance.Now().Equals(end))
                    {
                        // An end line without an open record is ignored, as are data lines outside
                        // a start and end pair.
                        if (cal != null)
                        {
                            list.Add(cal.CalInfo());
                            cal = null;
                        }
                    }
                    else
                    {
                        if (cal != null)
                        {
                            cal.PutCalInfo();
                        }
                    }
			        getterInstance.NextStep();
		        }   
		    }
		    catch
		    {
                // Any exception ends the walk; it is logged and the records gathered before it are
                // returned.
                Log.WriteLog("GaiaException", "jobAccountPJL.ParseJobLog:", "Illegal log was detected.");   
            }
		    return list;
		}

        public int ParseLogNum(List<byte> pjlValue)
        {
            int logNum = 0;
            if (pjlValue==null||pjlValue.Count==0)
            {
                return logNum;
            }
            //13:0D,10:0A
            const byte cr = 13;
            const byte ln = 10;
            int count = 0;
            for (int i = 0; i < pjlValue.Count; i++)
            {
                if (i + 1 >= pjlValue.Count || pjlValue[i] != cr || pjlValue[i + 1] != ln) continue;
                // count is the start of the current line, and each segment runs from there through
                // its CRLF, so its length is i + 2 - count. For bytes A CR LF COUNT=5 CR LF, the
                // second segment is COUNT=5 CR LF, which trims to 5.
                var subByte = new byte[i + 2 - count];
                for (int k = 0; k < i + 2 - count; k++)
                {
                    subByte[k] = pjlValue[k + count];
                }
                count = i + 2;
                string str = System.Text.Encoding.Default.GetString(subByte);
                // The first line containing Count decides the result even when its value is not
                // numeric, which leaves 0; bytes after the last CRLF are never examined.
                if (!str.Contains(Count)) continue;

                string countValue = System.Text.RegularExpressions.Regex.Replace(str, ".*" + Count + @"[ ]*[=][ ]*", string.Empty).Trim();
                int rc;
                if (!(int.TryParse(countValue, out rc)))
                {
                    break;
                }
                logNum = rc;
                break;
            }
            return logNum;
        }


		/// <summary>
		/// Only a getter of LINE, in any letter case, is recognised; anything else yields null.
		/// </summary>
		private ValueGetter ParseValueGetter(string pjlValue)
		{
            switch (getter.ToUpperInvariant())
			{
                case @"LINE":
			        return new LineValueGetter(pjlValue);
                default:
			        return null;
			}
		}
	}

    /// <summary>
    /// Gathers the dictionaries that the field parsers read from the shared ValueGetter and folds
    /// them into one PrinterJobLog.
    /// </summary>
    internal class PrinterPropertyInfoCal
    {
        private readonly List<PrinterPjlReturnValueProperty> propertys;
        private readonly ValueGetter valueGetterInstance;
        private readonly List<Dictionary<string, List<PrinterJobLogProperty>>> list;
        public PrinterPropertyInfoCal(List<PrinterPjlReturnValueProperty> propertys, ValueGetter valueGetterInstance)
        {
            this.propertys = propertys;
            this.valueGetterInstance = valueGetterInstance;
            list = new List<Dictionary<string, List<PrinterJobLogProperty>>>();
        }

        public PrinterJobLog CalInfo()
        {
            var log = new PrinterJobLog();
            foreach (var d in list)
            {
                log.AddProperty(d);
            }
            return log;
        }

        /// <summary>
        /// Every property parser reads from the getter's current position; null results are
        /// skipped.
        /// </summary>
        public void PutCalInfo()
        {
            foreach (var property in propertys)
            {
                var tempResult = property.Parse(valueGetterInstance);
                if (tempResult != null)
                {
                    list.Add(tempResult);
                }
            }
        }

        /// <summary>
        /// Only the first property whose Name starts the current line as Name = is parsed; a null
        /// result ends the call without adding anything.
        /// </summary>
        public void PutCalInfo(bool isSelect)
        {
            if (isSelect)
            {
                foreach (var property in propertys)
                {
                    var mc =
                        System.Text.RegularExpressions.Regex.Matches(valueGetterInstance.Now().Trim(), "^" + property.Name + @" *=");
                    if (mc.Count > 0)
                    {
                        var dict = property.Parse(valueGetterInstance);
                        if (dict == null)
                        {
                            return;
                        }
                        list.Add(dict);
                        break;
                    }
                }
            }
        }
    }
}
