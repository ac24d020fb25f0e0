/*
 * Reads the version string from one printer and returns a single character of it, the seventh from
 * the end, as the action's result. It returns an empty string when reading fails or the string is
 * shorter than seven characters.
 */
using Ralmevex.Valronia.Biz.Common.Printer;
using System;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class GetMakerMarkAction : Action
    {
        const int MAKERMARK = 6;
        /// <summary>
        /// Stays -1 when the parameterless constructor is used, and -1 is then what GetPrinter
        /// receives.
        /// </summary>
        private readonly int printerID = -1;
        public GetMakerMarkAction(int printerId)
        {
            printerID = printerId;
        }

        public GetMakerMarkAction()
        {

        }

        public override void DoExecute(Action act)
        {
            IPrinterComponent mPrinterComponent = PrinterFactory.GetInstance().GetComponent();
            IPrinter printer = mPrinterComponent.GetPrinter(printerID);

            string kakinVersion = string.Empty;
            // Any exception while reading the version is turned into an empty string, which then
            // takes the short-string branch below.
            try
            {
                kakinVersion = PrinterEx.GetKakinVersion(printer);
            }
            catch (Exception)
            {
                kakinVersion = string.Empty;
            }


            char[] kakinVersionSplit = kakinVersion.ToCharArray();
            // The version string needs at least seven characters. For a length of 6, the check is
            // 5 < 6, so the result is empty.
            if ((kakinVersionSplit.Length - 1) < MAKERMARK)
            {
                act.SetResult(string.Empty);
                return;
            }

            char[] kakinVersionSplitRe = kakinVersion.ToCharArray();
            Array.Reverse(kakinVersionSplitRe);
            // Reversing puts the last character at index 0, so index 6 is the seventh from the
            // end. For "ABCDEFG", the reversed string is "GFEDCBA" and this gives "A".
            act.SetResult(new string(kakinVersionSplitRe).Substring(MAKERMARK, 1));

        }






    }
}
