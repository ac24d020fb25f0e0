/*
 * Asks the job-account component to compute supply levels for one printer and copies them back
 * into the caller's FormulaModel. The item string decides which supply values (toner, drum, or
 * belt and fuser) go into a <supply> XML element and which printer ID field is parsed.
 * CreateFormula turns that element into a result element, and every level field is then read from
 * it with GetValue, whichever supply was requested. The printer's stored limits are copied in from
 * the PrinterSetting setting, and the same mutated model is set as the action's result.
 */
using System;
using Ralmevex.Valronia.Biz.Common.JobAccount;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common;
using System.Xml;
using System.Globalization;

using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class AutoCalculateAction : Action
    {
        /// <summary>
        /// The model is both input and output: DoExecute overwrites its level and limit properties
        /// in place.
        /// </summary>
        private readonly FormulaModel billingAmountInfo;
        /// <summary>
        /// Matched against TonerAutoCalculate, DrumAutoCalculate and BeltAutoCalculate. Any other
        /// value adds no children and leaves MyID at 0.
        /// </summary>
        private readonly string item;

        public AutoCalculateAction(FormulaModel model, string item)
        {
            this.billingAmountInfo = model;
            this.item = item;
        }
        public override void DoExecute(Action act)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement element = Tools.ParseToElement("supply", null, doc);
            // This printer ID is used both for CreateFormula and as the key of the PrinterSetting
            // lookup. It stays 0 when no case sets it.
            int MyID = 0;
            switch (item)
            {
                case "TonerAutoCalculate":
                    // Missing values are sent as "0" rather than left out, so the element always
                    // carries all four toner value children.
                    element.AppendChild(Tools.ParseToElement("colortonervalue", this.billingAmountInfo.ColortonerValue ?? "0", doc));
                    element.AppendChild(Tools.ParseToElement("monotonervalue", this.billingAmountInfo.MonotonerValue ?? "0", doc));
                    element.AppendChild(Tools.ParseToElement("whitetonervalue", this.billingAmountInfo.WhitetonerValue ?? "0", doc));
                    element.AppendChild(Tools.ParseToElement("cleartonervalue", this.billingAmountInfo.CleartonerValue ?? "0", doc));
                    // Limit elements are added only when TonerLimitFlag is not "1". A null flag
                    // also differs from "1", so limits are sent in that case too.
                    if(this.billingAmountInfo.TonerLimitFlag!="1")
                    {
                        element.AppendChild(Tools.ParseToElement("colortonerlimit", this.billingAmountInfo.ColortonerLimit ?? "0", doc));
                        element.AppendChild(Tools.ParseToElement("monotonerlimit", this.billingAmountInfo.MonotonerLimit ?? "0", doc));
                        element.AppendChild(Tools.ParseToElement("whitetonerlimit", this.billingAmountInfo.WhitetonerLimit ?? "0", doc));
                        element.AppendChild(Tools.ParseToElement("cleartonerlimit", this.billingAmountInfo.CleartonerLimit ?? "0", doc));
                    }
                    // When TonerPrinter is null, MyID stays 0 and the lookups below use printer 0.
                    if (this.billingAmountInfo.TonerPrinter != null)
                        MyID = int.Parse(this.billingAmountInfo.TonerPrinter);
                    break; 
                case "DrumAutoCalculate":
                    element.AppendChild(Tools.ParseToElement("colordrumvalue", this.billingAmountInfo.ColordrumValue ?? "0", doc));
                    element.AppendChild(Tools.ParseToElement("monodrumvalue", this.billingAmountInfo.MonodrumValue ?? "0", doc));
                    element.AppendChild(Tools.ParseToElement("whitedrumvalue", this.billingAmountInfo.WhitedrumValue ?? "0", doc));
                    element.AppendChild(Tools.ParseToElement("cleardrumvalue", this.billingAmountInfo.CleardrumValue ?? "0", doc));
                    // DrumPrinter must hold integer text here, since int.Parse throws on null or
                    // non-numeric input.
                    MyID = int.Parse(this.billingAmountInfo.DrumPrinter);
                    break;
                case "BeltAutoCalculate":
                    element.AppendChild(Tools.ParseToElement("beltvalue", this.billingAmountInfo.BeltValue ?? "0", doc));
                    element.AppendChild(Tools.ParseToElement("fuservalue", this.billingAmountInfo.FuserValue ?? "0", doc));
                    // BletPrinter must likewise parse as an integer.
                    MyID = int.Parse(this.billingAmountInfo.BletPrinter);
                    break;
            }

            IJobAccountComponent jobAccountComponent = JobAccountFactory.GetInstance().GetComponent();
            // The returned element is queried by tag name for every level below, whichever item
            // was requested.
            XmlElement resultElement = jobAccountComponent.CreateFormula(null, MyID, element);
        

            // A tag absent from the result yields "0", so model fields for supplies the formula
            // did not return are reset to "0".
            billingAmountInfo.ColortonerLevel0 = GetValue(resultElement, "colortonerlevel0");
            billingAmountInfo.ColortonerLevel1 = GetValue(resultElement, "colortonerlevel1");
            billingAmountInfo.ColortonerLevel2 = GetValue(resultElement, "colortonerlevel2");
            billingAmountInfo.ColortonerLevel3 = GetValue(resultElement, "colortonerlevel3");
            billingAmountInfo.ColortonerLevel4 = GetValue(resultElement, "colortonerlevel4");
            billingAmountInfo.ColortonerLevel5 = GetValue(resultElement, "colortonerlevel5");

            billingAmountInfo.MonotonerLevel0 = GetValue(resultElement, "monotonerlevel0");
            billingAmountInfo.MonotonerLevel1 = GetValue(resultElement, "monotonerlevel1");
            billingAmountInfo.MonotonerLevel2 = GetValue(resultElement, "monotonerlevel2");
            billingAmountInfo.MonotonerLevel3 = GetValue(resultElement, "monotonerlevel3");
            billingAmountInfo.MonotonerLevel4 = GetValue(resultElement, "monotonerlevel4");
            billingAmountInfo.MonotonerLevel5 = GetValue(resultElement, "monotonerlevel5");

            billingAmountInfo.WhitetonerLevel0 = GetValue(resultElement, "whitetonerlevel0");
            billingAmountInfo.WhitetonerLevel1 = GetValue(resultElement, "whitetonerlevel1");
            billingAmountInfo.WhitetonerLevel2 = GetValue(resultElement, "whitetonerlevel2");
            billingAmountInfo.WhitetonerLevel3 = GetValue(resultElement, "whitetonerlevel3");
            billingAmountInfo.WhitetonerLevel4 = GetValue(resultElement, "whitetonerlevel4");
            billingAmountInfo.WhitetonerLevel5 = GetValue(resultElement, "whitetonerlevel5");

            billingAmountInfo.CleartonerLevel0 = GetValue(resultElement, "cleartonerlevel0");
            billingAmountInfo.CleartonerLevel1 = GetValue(resultElement, "cleartonerlevel1");
            billingAmountInfo.CleartonerLevel2 = GetValue(resultElement, "cleartonerlevel2");
            billingAmountInfo.CleartonerLevel3 = GetValue(resultElement, "cleartonerlevel3");
            billingAmountInfo.CleartonerLevel4 = GetValue(resultElement, "cleartonerlevel4");
            billingAmountInfo.CleartonerLevel5 = GetValue(resultElement, "cleartonerlevel5");

            billingAmountInfo.ColordrumLevel = GetValue(resultElement, "colordrumlevel");
            billingAmountInfo.MonodrumLevel = GetValue(resultElement, "monodrumlevel");
            billingAmountInfo.WhitedrumLevel = GetValue(resultElement, "whitedrumlevel");
            billingAmountInfo.CleardrumLevel = GetValue(resultElement, "cleardrumlevel");

            billingAmountInfo.Belt = GetValue(resultElement, "belt");
            billingAmountInfo.Fuser = GetValue(resultElement, "fuser");


            ISettingComponent componentSetting = SettingFactory.GetInstance().GetComponent();
            //Get Setting value from database
            SettingInfo settingInfo = componentSetting.GetNormalSetting("PrinterSetting", MyID.ToString());
            // With no stored setting, the four limit properties keep whatever values the model
            // already had.
            if (settingInfo != null)
            {
                string ctl= settingInfo.Info["colortonerlimit"];
                string mtl = settingInfo.Info["monotonerlimit"];
                string wtl = settingInfo.Info["whitetonerlimit"];
                string ctrl = settingInfo.Info["cleartonerlimit"];
                //Set Setting value
                billingAmountInfo.ColorLimit = ctl;
                billingAmountInfo.MonoLimit = mtl;
                billingAmountInfo.WhiteLimit = wtl;
                billingAmountInfo.ClearLimit = ctrl;
            }
            // The result is the same FormulaModel instance that was given to the constructor.
            act.SetResult(billingAmountInfo);
        }

        /// <summary>
        /// Returns the trimmed text of the first element with the given tag anywhere below
        /// xmlElement, formatted by ValueTOFormat. Returns "0" when no such element exists.
        /// </summary>
        private static string GetValue(XmlElement xmlElement, string nodeName)
        {
            XmlNodeList nodejList = xmlElement.GetElementsByTagName(nodeName);
            if (nodejList.Count > 0)
            {
                return ValueTOFormat(nodejList[0].InnerText.Trim());
            }
            return "0";
        }
        /// <summary>
        /// Normalizes numeric text to the "N" format with four decimals. A new NumberFormatInfo is
        /// culture-independent, so the machine's culture does not affect parsing or output.
        /// Example: "1234.5" parses to 1234.5 and prints as "1,234.5000".
        /// </summary>
        private static string ValueTOFormat(string value)
        {
            NumberFormatInfo format = new NumberFormatInfo();
            format.PercentDecimalDigits = 2;
            format.NumberDecimalDigits = 4;
            // Only empty text and the literal "0" short-circuit to "0". Other zero forms such as
            // "0.0" still go through formatting and come out as "0.0000".
            if (string.IsNullOrEmpty(value) || value.Equals("0"))
            {
                return "0";
            }
            // Parsing uses "." as the decimal separator and throws on text that is not a number.
            double dbvalue = double.Parse(value, format);
            return dbvalue.ToString("N", format);
        }

    }
}
