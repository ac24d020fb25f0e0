/*
 * Sends a PJL command to a printer, collects the raw reply bytes and turns them into job-log
 * records. The command text is fixed lazily: _exeCommand is copied from Command on first use or
 * set by CreateCommand, and is then reused. Raw replies are split into CR LF lines and decoded
 * with the system default encoding, except that selected fields are decoded as UTF-8.
 * PjlReturnValueInfo parses the text into a PrinterJobLogInfo holding the records, the
 * continuation data, a row count and a log-start error flag. The fetch methods return bytes that
 * the matching parse methods take.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Printer
{
    using Log = Ralmevex.Valronia.Biz.SystemMonitor.Log;
    class PjlObject
    {
        /// <summary>
        /// Must be set before any parse or GetFormatParser call, since those use it directly.
        /// </summary>
        public PjlReturnValueInfo PjlReturnValueInfo { get; set; }
        /// <summary>
        /// Empty until first use or CreateCommand; once non-empty it is not re-read from Command,
        /// so later changes to Command have no effect.
        /// </summary>
        private string _exeCommand;
        public string Command
        {
            get;
            set;
        }

        /// <summary>
        /// Decodes with ConvertByteToString, writes the text to trace output, then parses it.
        /// </summary>
        public PrinterJobLogInfo ParseJobLog(List<byte> resultByte)
        {
            string result = ConvertByteToString(resultByte);
            System.Diagnostics.Trace.WriteLine("result : " + result);
            System.Diagnostics.Trace.Flush();
            string nextPjlData;
            int rownum;
            var isBeginLogError = false; 
            var jobLogList = PjlReturnValueInfo.Parse(result, out nextPjlData, out rownum,out isBeginLogError);
            return new PrinterJobLogInfo(jobLogList, nextPjlData,rownum,isBeginLogError);
        }

        /// <summary>
        /// Sends the command plus CR LF and returns the raw reply; logNum is the log count read
        /// from that same reply.
        /// </summary>
        public List<byte> GetJobLogOnly(string ip, out int logNum)
        {
            logNum = 0;
            // Falls back to Command only when no command is set yet, so an earlier
            // CreateCommand("5") keeps Command + "5".
            if (string.IsNullOrEmpty(_exeCommand))
            {
                _exeCommand = Command;
            } 
            System.Diagnostics.Trace.WriteLine("exe Command : " + _exeCommand);
            var resultByteList = PJLInfoGetter.GetPJLInfoWithBytesDataEx(ip, _exeCommand + "\r\n", null, true);
            try
            {
                // Any failure to read the count is logged and reported as 0, and the bytes are
                // still returned.
                logNum = PjlReturnValueInfo.ParseLogNum(resultByteList);
            }catch
            {

                Log.WriteLog("GaiaException", "PjlObject.GetJobLogOnly:", "Get logNum failed." );
                logNum = 0;
            }
            return resultByteList;
        }

        /// <summary>
        /// Takes text that is already a string, so no byte decoding or UTF-8 field handling happens
        /// here; setting _exeCommand only affects later fetches.
        /// </summary>
        public PrinterJobLogInfo ParseJobLogString(string jobLogString)
        {
            if (string.IsNullOrEmpty(_exeCommand))
            {
                _exeCommand = Command; 
            }
            string nextPjlData;          
            int rownum;
            var isBeginLogError = false ;
            var jobLogList = PjlReturnValueInfo.Parse(jobLogString, out nextPjlData, out rownum,out isBeginLogError);
            return new PrinterJobLogInfo(jobLogList, nextPjlData, rownum,isBeginLogError);
        }

        /// <summary>
        /// Same flow as ParseJobLog, but decodes with ConverIdLogByteToString.
        /// </summary>
        public PrinterJobLogInfo ParseIDLog(List<byte> resultByteList)
        {
             
            string result = ConverIdLogByteToString(resultByteList);
            System.Diagnostics.Trace.WriteLine("result : " + result);
            System.Diagnostics.Trace.Flush();
            string nextPjlData;
            int rownum;
            var isBeginLogError = false; 
            var jobLogList = PjlReturnValueInfo.Parse(result, out nextPjlData, out rownum, out isBeginLogError);
            return new PrinterJobLogInfo(jobLogList, nextPjlData, rownum, isBeginLogError);
        }

        /// <summary>
        /// Unlike GetJobLogOnly, reads no log count from the reply.
        /// </summary>
        public List<byte> GetIDLogOnly(string ip)
        {
            if (string.IsNullOrEmpty(_exeCommand))
            {
                _exeCommand = Command;
            } 
            System.Diagnostics.Trace.WriteLine("exe Command : " + _exeCommand);
            return PJLInfoGetter.GetPJLInfoWithBytesDataEx(ip, _exeCommand + "\r\n", null, true);
        }


        /// <summary>
        /// Linear search that returns the first property with exactly this name, or null if none
        /// matches.
        /// </summary>
        public PjlReturnValueFormatParser GetFormatParser(string name)
        {
            foreach (PrinterPjlReturnValueProperty property in PjlReturnValueInfo.Propertys)
            {
                if (property.Name == name)
                {
                    return property.PjlReturnValueFormatParser;
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces any earlier command: calling it with "1" and then "2" gives Command + "2", not
        /// Command + "12".
        /// </summary>
        public void CreateCommand(string num)
        {
            _exeCommand = Command + num;
        }

        /// <summary>
        /// Splits the reply into CR LF lines, groups them into records and rebuilds the text record
        /// by record; any exception switches to decoding the whole buffer with the default
        /// encoding.
        /// </summary>
        private string ConvertByteToString(List<byte> jobLogByteList)
        {
            int CR = 0x0d;
            int LF = 0x0a;
            // ContainsByte compares these markers against whole lines and StartsWith uses kaidai
            // as a line prefix, so every byte of each marker, trailing ones included, takes part
            // in the match.
            var dispalyLog = Encoding.Default.GetString(new byte[] { 0x4C, 0x4F, 0x47, 0x45, 0x4E, 0x44, 0x0D, 0x0A });
            var functionEmail = Encoding.Default.GetString(new byte[] { 0x46, 0x55, 0x4E, 0x43, 0x54, 0x49, 0x4F, 0x4E, 0x3D, 0x22, 0x45, 0x6D, 0x61, 0x69, 0x6C, 0x54, 0x6F, 0x50, 0x72, 0x69, 0x6E, 0x74, 0x22,0x0D,0x0A});
            var serviceEmailRx = Encoding.Default.GetString(new byte[] { 0x53, 0x45, 0x52, 0x56, 0x49, 0x43, 0x45, 0x3D, 0x22, 0x65, 0x6D, 0x61, 0x69, 0x6C, 0x72, 0x78,0x22,0x0D,0x0A });
            var servicePrint = Encoding.Default.GetString(new byte[] { 0x53, 0x45, 0x52, 0x56, 0x49, 0x43, 0x45, 0x3D, 0x22, 0x70, 0x72, 0x69, 0x6E, 0x74, 0x22, 0x0D, 0x0A });
            var ks = Encoding.Default.GetString(new byte[] { 0x43, 0x4F, 0x4E, 0x54, 0x49, 0x4E, 0x55, 0x45, 0x44, 0x0D, 0x0A });
            var kaidai = Encoding.Default.GetString(new byte[] { 0x4A, 0x4F, 0x42, 0x4E, 0x41, 0x4D, 0x45, 0x3D, 0x22 });
            List<byte[]> byteList = new List<byte[]>();
            List<List<byte[]>> records = new List<List<byte[]>>();
            List<byte[]> currentRecord = new List<byte[]>();
            string jobLogStr = string.Empty;
            int last = 0;
            try
            {
                //Analyze pjl to get daterows
                for (int i = 0; i < jobLogByteList.Count; i++)
                {
                    // A CR as the very last byte makes the i + 1 read throw, which reaches the
                    // catch. Bytes after the last CR LF never form a line: "A\r\nBC\r\nD" gives
                    // only "A\r\n" and "BC\r\n".
                    if (jobLogByteList[i] == CR && jobLogByteList[i + 1] == LF)
                    {
                        // Each line keeps its own CR LF, and last marks where the next line
                        // starts.
                        var tmp = new byte[i + 2 - last];
                        for (int j = 0; j < i + 2 - last; j++)
                        {
                            tmp[j] = jobLogByteList[j + last];
                        }
                        last = i + 2;
                        byteList.Add(tmp);
                    }

                }
                // A record ends at a dispalyLog or ks line and includes that line. Lines after the
                // last such marker are not added to records.
                foreach (var byteArray in byteList)
                {
                    currentRecord.Add(byteArray);
                    var rowStr = Encoding.Default.GetString(byteArray);
                    if (rowStr == dispalyLog || rowStr == ks)
                    {
                        records.Add(currentRecord);
                        currentRecord = new List<byte[]>();
                    }

                }
                //Analyse row 
                foreach (var row in records)
                {
                    //"FUNCTION=EMailToPrint"
                    if (ContainsByte(row, functionEmail))
                    {
                        //SERVICE="emailrx" or SERVICE="print"
                        if (ContainsByte(row,serviceEmailRx)||ContainsByte(row,servicePrint))
                        {
                            // In a record holding the functionEmail line and one of the two
                            // service lines, only lines starting with kaidai are decoded as UTF-8;
                            // every other line keeps the default encoding.
                            foreach (var bytes in row)
                            {
                                var rowStr = Encoding.Default.GetString(bytes);
                                if (rowStr.StartsWith(kaidai))
                                {
                                    jobLogStr += System.Text.Encoding.UTF8.GetString(bytes);
                                }
                                else
                                {
                                    jobLogStr += rowStr;
                                }
                            }
                            // Skips the default-encoding pass below so the record is not appended
                            // twice.
                            continue;
                        }
                    }
                    //No change code
                    foreach (var bytes in row)
                    {
                        var rowStr = Encoding.Default.GetString(bytes);
                        jobLogStr += rowStr;
                    }
                }
                return jobLogStr;
            }
            catch (Exception)
            {
                // This fallback drops both the record grouping and the UTF-8 decoding and returns
                // every byte as one default-encoded string.
                return Encoding.Default.GetString(jobLogByteList.ToArray());
            }
        }

        /// <summary>
        /// Splits the reply into CR LF lines. A line holding both product and userName after its
        /// first character is cut into fields, and its userName fields are decoded as UTF-8; all
        /// other text uses the default encoding.
        /// </summary>
        private string ConverIdLogByteToString(List<byte> jobLogByteList)
        {
            int CR = 0x0d;
            int LF = 0x0a;
            var quotation = 0x22;
            int blank = 0x09;
            int last = 0;
            List<byte[]> byteList = new List<byte[]>();
            var product = Encoding.Default.GetString(new byte[] { 0x50, 0x4F, 0x52, 0x54, 0x4E, 0x41, 0x4D, 0x45 });
            var userName = Encoding.Default.GetString(new byte[] { 0x55, 0x53, 0x45, 0x52, 0x4E, 0x41, 0x4D, 0x45,0x3D,0x22});
            string jobLogStr = string.Empty;
            try
            {
                //Analyze pjl to get daterows
                for (int i = 0; i < jobLogByteList.Count; i++)
                {
                    if (jobLogByteList[i] == CR && jobLogByteList[i + 1] == LF)
                    {
                        var tmp = new byte[i + 2 - last];
                        for (int j = 0; j < i + 2 - last; j++)
                        {
                            tmp[j] = jobLogByteList[j + last];
                        }
                        last = i + 2;
                        byteList.Add(tmp);
                    }

                }
                foreach (var row in byteList)
                {
                    // CompareByte needs IndexOf > 0, so a line that begins with either marker does
                    // not qualify.
                    if (CompareByte(row, product) && CompareByte(row, userName) )
                    {
                        // last still holds the line-split position, so it is reset to index within
                        // this row.
                        last = 0;
                        List<byte[]> rowList = new List<byte[]>();
                        // Stopping at Length - 2 keeps j + 2 in range. A field ends after a
                        // quote-tab pair or after a quote followed by CR LF: a="x"\tb="y"\r\n
                        // yields a="x"\t and b="y"\r\n, and bytes after the last field end are
                        // dropped.
                        for (int j = 0; j < row.Length - 2; j++)
                        {
                            if (row[j] == quotation && row[j + 1] == blank)
                            {
                                var tmp = new byte[j + 2 - last];
                                for (int x = 0; x < j + 2 - last; x++)
                                {
                                    tmp[x] = row[x + last];
                                }
                                last = j + 2;
                                rowList.Add(tmp);
                            }
                            if (row[j] == quotation && row[j + 1] == CR && row[j + 2] == LF)
                            {
                                var tmp = new byte[j + 3 - last];
                                for (int x = 0; x < j + 3 - last; x++)
                                {
                                    tmp[x] = row[x + last];
                                }
                                last = j + 3;
                                rowList.Add(tmp);
                            }
                        }
                        foreach (var rowLog in rowList)
                        {
                            if (CompareByteStart(rowLog, userName))
                            {
                                jobLogStr += System.Text.Encoding.UTF8.GetString(rowLog);
                            }
                            else
                            {
                                jobLogStr += Encoding.Default.GetString(rowLog);
                            }
                        }
                        // Keeps the row from being appended a second time in the default encoding.
                        continue;
                    }
                    var rowStr = Encoding.Default.GetString(row);
                    jobLogStr += rowStr;
                }
                return jobLogStr;
            }
            catch (Exception)
            {
                // Same whole-buffer fallback as in ConvertByteToString.
                return Encoding.Default.GetString(jobLogByteList.ToArray());
            }
        }


        /// <summary>
        /// True when any line, decoded with the default encoding, equals progarm exactly.
        /// </summary>
        private bool ContainsByte(IEnumerable<byte[]> byteList, string progarm)
        {
            foreach (var bytes in byteList)
            {
                var bytesStr = Encoding.Default.GetString(bytes);
                if (bytesStr == progarm)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when progarm occurs at index 0, so it works as a prefix test.
        /// </summary>
        private bool CompareByteStart(byte[] str, string progarm)
        {
            var strStr = Encoding.Default.GetString(str);
            if (strStr.IndexOf(progarm)==0)
            {
                return  true;
            }
            return false;
        }

        /// <summary>
        /// True only when progarm occurs after index 0; a match at the very start returns false.
        /// </summary>
        private bool CompareByte(byte[] str, string progarm)
        {
            var strStr = Encoding.Default.GetString(str);
            if (strStr.IndexOf(progarm)>0)
            {
                return  true;
            }
            return false;
        }
    }
}
