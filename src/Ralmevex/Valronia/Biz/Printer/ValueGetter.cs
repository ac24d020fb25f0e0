using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// An abstract ValueGetter.
    /// </summary>
    public abstract class ValueGetter
    {
        /// <summary>
        /// Nexts this instance.
        /// </summary>
        /// <returns>
        /// next value.
        /// </returns>
        public abstract string Next();

        /// <summary>
        /// Nexts the specified index.
        /// </summary>
        /// <param name="index">
        /// step.
        /// </param>
        /// <returns>
        /// next value.
        /// </returns>
        public abstract string Next(int index);

        /// <summary>
        /// Nows this instance.
        /// </summary>
        /// <returns>
        /// now value.
        /// </returns>
        public abstract string Now();

        /// <summary>
        /// Pres this instance.
        /// </summary>
        /// <returns>
        /// pre value.
        /// </returns>
        public abstract string Pre();

        /// <summary>
        /// Nexts the step.
        /// </summary>
        public abstract void NextStep();

        /// <summary>
        /// Pres the step.
        /// </summary>
        public abstract void PreStep();
    }

    /// <summary>
    /// A LineValueGetter.
    /// </summary>
    public class LineValueGetter : ValueGetter
    {
        #region --- privates ---

        /// <summary>
        /// The values.
        /// </summary>
        private readonly List<string> values;

        /// <summary>
        /// The index.
        /// </summary>
        private int index = 0;
        #endregion

        #region --- constructors ---

        /// <summary>
        /// Initializes a new instance of the <see cref="LineValueGetter" /> class.
        /// </summary>
        /// <param name="pjlValue">The PJL_value.</param>
        public LineValueGetter(string pjlValue)
        {
            // Splits a PJL reply into lines, normalising several keys and service names before the
            // split.
            this.values = new List<string>();

            string[] strs = Regex.Split(
                                pjlValue,
                                "\r\n");
            int len = strs.Length;
            for (int i = 0; i < len; i++)
            {
                // The EDIT* timestamps are renamed PROCESS*, and tx/rx variants of email and fax
                // fold into one service name, so downstream code sees one spelling.
                strs[i] = strs[i].Replace("EDITOFFLINETIME=", "PROCESSOFFLINETIME=");
                strs[i] = strs[i].Replace("EDITSTARTTIME=", "PROCESSSTARTTIME=");
                strs[i] = strs[i].Replace("EDITENDTIME=", "PROCESSENDTIME=");
                strs[i] = strs[i].Replace("SERVICE=\"emailtx\"", "SERVICE=\"email\"");
                strs[i] = strs[i].Replace("SERVICE=\"emailrx\"", "SERVICE=\"email\"");
                strs[i] = strs[i].Replace("SERVICE=\"faxtx\"", "SERVICE=\"fax\"");
                strs[i] = strs[i].Replace("SERVICE=\"faxrx\"", "SERVICE=\"fax\"");
            }

            foreach (string str in strs)
            {
                // A second split on bare LF catches lines that used LF alone; a CRLF-only reply is
                // unaffected since its CRs were already removed.
                this.values.AddRange(Regex.Split(str, "\n"));
            }

            index = 0;
        }

        #endregion

        #region --- interface ---

        #region --- implements of ValueGetter ---

        /// <summary>
        /// next value.
        /// </summary>
        /// <returns>
        /// next value.
        /// </returns>
        public override string Next()
        {
            // Past the end this gives an empty string, not null, unlike Now and Pre.
            return (index + 1 >= this.values.Count ? null : this.values[index + 1])
                   ?? string.Empty;
        }

        /// <summary>
        /// next value.
        /// </summary>
        /// <param name="i">step.</param>
        /// <returns>
        /// next value.
        /// </returns>
        public override string Next(int i)
        {
            // A negative step that goes below zero is not guarded and throws.
            return (index + i >= this.values.Count ? null : this.values[index + i])
                   ?? string.Empty;
        }

        /// <summary>
        /// now value.
        /// </summary>
        /// <returns>
        /// now value.
        /// </returns>
        public override string Now()
        {
            // Null only when the index sits exactly at the count; beyond it, or below zero after
            // PreStep, it throws.
            return index == this.values.Count ? null : this.values[index];
        }

        /// <summary>
        /// pre value.
        /// </summary>
        /// <returns>
        /// pre value.
        /// </returns>
        public override string Pre()
        {
            return index == 0 ? null : this.values[index - 1];
        }

        /// <summary>
        /// next step.
        /// </summary>
        public override void NextStep()
        {
            // No bounds check; moving past the end is allowed and shows up in the accessors.
            index++;
        }

        /// <summary>
        /// pre step.
        /// </summary>
        public override void PreStep()
        {
            index--;
        }
        #endregion
        #endregion
    }
}
