/*
 * Prices job usage XML into a parallel cost XML, with per-printer totals nested in per-user totals
 * under a grand total. For each printer it picks a formula element from JobAccountFormulaManager,
 * falling back to a named default, and reads per-unit prices from it. Money is kept as unsigned
 * integers scaled by 10 to the power of the configured cost decimals, so sums stay exact and only
 * the written text is divided back to a decimal. When real-value display is on, drum and toner
 * items are priced from per-unit levels read before the items instead of directly from the
 * formula.
 */
using System;
using System.Xml;
using Ralmevex.Valronia.Biz.JobAccount.Properties;

namespace Ralmevex.Valronia.Biz.JobAccount
{
    class JobAccountCalculator
    {
        private JobAccountFormula jaformula;

        public void SetFormula(JobAccountFormula formula)
        {
            this.jaformula = formula;
        }

        /// <summary>
        /// Expects usage to contain user elements with id attributes. Each user holds printer
        /// elements whose id is an integer and whose children are all elements, one per usage item
        /// with a type attribute. The result mirrors that shape: cost holds users, each user holds
        /// its printers, and each printer holds one element per item carrying its cost. Each level
        /// ends with a summation element. The returned element comes from a new XmlDocument and is
        /// not attached to it as a root.
        /// </summary>
        public XmlElement StartCalculate(XmlElement usage)
        {
            // Running totals are in scaled units; with 2 cost decimals, a total of 4200 here is
            // written out as 42.
            uint monjobcost = 0;
            // prec sets one scale for every price and level, so a unit count times a scaled price
            // gives a scaled cost that can be summed directly.
            int prec = JobAccountFormulaManager.GetInstance().GetCostDecimal();
            XmlDocument doc = new XmlDocument();
            XmlElement jaCusage = doc.CreateElement(Resources.STR_XML_COST);
            // When this returns false, the result is an empty cost element with no users and no
            // summation.
            if (!XmlUtility.GetInstance().UpdateDisplayRealValue())
            {
                return jaCusage;
            }
            // GetElementsByTagName matches descendants at any depth, not only direct children; the
            // same holds for the printer lookup below.
            XmlNodeList user_list = usage.GetElementsByTagName(Resources.STR_XML_USER);
            for (int user_count = 0; user_count < user_list.Count; user_count++)
            {
                uint monuserjobcost = 0;
                XmlElement user_element = (XmlElement)user_list.Item(user_count);
                XmlElement jaCuser = doc.CreateElement(Resources.STR_XML_USER);
                jaCuser.SetAttribute(Resources.STR_XML_ID, user_element.GetAttribute(Resources.STR_XML_ID));
                XmlNodeList printer_list = user_element.GetElementsByTagName(Resources.STR_XML_PRINTER);
                for (int pri_count = 0; pri_count < printer_list.Count; pri_count++)
                {
                    XmlElement printer_element = (XmlElement)printer_list.Item(pri_count);
                    XmlElement jaCprinter = doc.CreateElement(Resources.STR_XML_PRINTER);
                    jaCprinter.SetAttribute(Resources.STR_XML_ID, printer_element.GetAttribute(Resources.STR_XML_ID));

                    // The printer id attribute must parse as an int, or int.Parse throws and
                    // aborts the whole calculation.
                    XmlElement formula = JobAccountFormulaManager.GetInstance().GetPrinterFormula(int.Parse(printer_element.GetAttribute(Resources.STR_XML_ID)));
                    if (formula == null)
                    {
                        formula = JobAccountFormulaManager.GetInstance().GetFormula(Resources.STR_XML_FIRSTCOSTNAME);
                        if (formula == null)
                        {
                            // A printer with neither its own nor the default formula is skipped
                            // entirely. No printer element is written and it adds nothing to the
                            // user total, though the user still gets a summation.
                            continue;
                        }
                    }

                    #region SOD变量定义

                    // Each level is a per-unit price in scaled units. It stays 0 when real-value
                    // display is off or the formula lacks the element, which makes the matching
                    // items cost nothing.
                    uint monprinterjobcost = 0;
                    uint colortonerlevel = 0;
                    uint monotonerlevel = 0;
                    uint whitetonerlevel = 0;
                    uint cleartonerlevel = 0;
                    uint colordrumlevel = 0;
                    uint monodrumlevel = 0;
                    uint whitedrumlevel = 0;
                    uint cleardrumlevel = 0;

                    if (XmlUtility.GetInstance().IsDisplayRealValue())
                    {
                        XmlNodeList colordruml = formula.GetElementsByTagName(Resources.STR_LOG_COLORDRUMLEVEL);
                        if (colordruml != null && colordruml.Count != 0)
                        {
                            XmlElement colordruml_e = (XmlElement)colordruml.Item(0);
                            if (colordruml_e.InnerText != null && colordruml_e.InnerText != String.Empty)
                            {
                                // With prec 2 and text "1.25", 1.25 × 100 = 125 and the cast gives
                                // 125. Rounding to 6 places first keeps a floating result such as
                                // 124.9999999 from being truncated to 124.
                                colordrumlevel = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(colordruml_e.InnerText) * Math.Pow(10, prec), 6);
                            }
                        }

                        XmlNodeList monodruml = formula.GetElementsByTagName(Resources.STR_LOG_MONODRUMLEVEL);
                        if (monodruml != null && monodruml.Count != 0)
                        {
                            XmlElement monodruml_e = (XmlElement)monodruml.Item(0);
                            if (monodruml_e.InnerText != null && monodruml_e.InnerText != String.Empty)
                            {
                                monodrumlevel = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(monodruml_e.InnerText) * Math.Pow(10, prec), 6);
                            }
                        }

                        XmlNodeList whitedruml = formula.GetElementsByTagName(Resources.STR_LOG_WHITEDRUMLEVEL);
                        if (whitedruml != null && whitedruml.Count != 0)
                        {
                            XmlElement whitedruml_e = (XmlElement)whitedruml.Item(0);
                            if (whitedruml_e.InnerText != null && whitedruml_e.InnerText != String.Empty)
                            {
                                whitedrumlevel = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(whitedruml_e.InnerText) * Math.Pow(10, prec), 6);
                            }
                        }

                        XmlNodeList cleardruml = formula.GetElementsByTagName(Resources.STR_LOG_CLEARDRUMLEVEL);
                        if (cleardruml != null && cleardruml.Count != 0)
                        {
                            XmlElement cleardruml_e = (XmlElement)cleardruml.Item(0);
                            if (cleardruml_e.InnerText != null && cleardruml_e.InnerText != String.Empty)
                            {
                                cleardrumlevel = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(cleardruml_e.InnerText) * Math.Pow(10, prec), 6);
                            }
                        }

                        // Toner levels come from this derived formula rather than from formula
                        // itself; if it returns null, all four toner levels stay 0.
                        XmlElement realformula = JobAccountFormulaManager.GetInstance().CreateFormulaForDisplayRealValue(
                            "uc", int.Parse(printer_element.GetAttribute(Resources.STR_XML_ID)), formula);
                        if (realformula != null)
                        {
                            XmlNodeList colortoner = realformula.GetElementsByTagName(Resources.STR_LOG_TONERCOLOR);
                            if (colortoner != null && colortoner.Count != 0)
                            {
                                XmlElement colortoner_e = (XmlElement)colortoner.Item(0);
                                if (colortoner_e.InnerText != null && colortoner_e.InnerText != String.Empty)
                                {
                                    colortonerlevel = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(colortoner_e.InnerText) * Math.Pow(10, prec), 6);
                                }
                            }

                            XmlNodeList monotoner = realformula.GetElementsByTagName(Resources.STR_LOG_TONERMONO);
                            if (monotoner != null && monotoner.Count != 0)
                            {
                                XmlElement monotoner_e = (XmlElement)monotoner.Item(0);
                                if (monotoner_e.InnerText != null && monotoner_e.InnerText != String.Empty)
                                {
                                    monotonerlevel = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(monotoner_e.InnerText) * Math.Pow(10, prec), 6);
                                }
                            }

                            XmlNodeList whitetoner = realformula.GetElementsByTagName(Resources.STR_LOG_TONERWHITE);
                            if (whitetoner != null && whitetoner.Count != 0)
                            {
                                XmlElement whitetoner_e = (XmlElement)whitetoner.Item(0);
                                if (whitetoner_e.InnerText != null && whitetoner_e.InnerText != String.Empty)
                                {
                                    whitetonerlevel = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(whitetoner_e.InnerText) * Math.Pow(10, prec), 6);
                                }
                            }

                            XmlNodeList cleartoner = realformula.GetElementsByTagName(Resources.STR_LOG_TONERCLEAR);
                            if (cleartoner != null && cleartoner.Count != 0)
                            {
                                XmlElement cleartoner_e = (XmlElement)cleartoner.Item(0);
                                if (cleartoner_e.InnerText != null && cleartoner_e.InnerText != String.Empty)
                                {
                                    cleartonerlevel = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(cleartoner_e.InnerText) * Math.Pow(10, prec), 6);
                                }
                            }
                        }
                    }

                    #endregion

                    // The cast in foreach requires every child to be an element. Each item is
                    // written to the output even when disabled or unpriced, with a cost of 0.
                    foreach (XmlElement item in printer_element.ChildNodes)
                    {
                        uint cost = 0;
                        XmlNodeList switch_nodes = null;
                        bool enable = true;
                        // The type attribute selects which enable switch in the formula governs
                        // this item. Belt and fuser share one switch, and a type matching none
                        // leaves switch_nodes null, which disables the item.
                        string type = item.GetAttribute(Resources.STR_XML_TYPE);
                        if (type == Resources.STR_XML_PAPER)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_PAPERENABLE);
                        }
                        else if (type == Resources.STR_LOG_NUMPAGE)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_PAGEENABLE);
                        }
                        else if (type == Resources.STR_LOG_DRUMUSAGE)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_DRUMENABLE);
                        }
                        else if (type == Resources.STR_LOG_PAPERSIZE)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_MEDIASIZEENABLE);
                        }
                        else if (type == Resources.STR_LOG_MEDIATYPE)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_MEDIATYPEENABLE);
                        }
                        else if (type == Resources.STR_LOG_BELT)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_BELTFUSERENABLE);
                        }
                        else if (type == Resources.STR_LOG_FUSER)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_BELTFUSERENABLE);
                        }
                        else if (type == Resources.STR_LOG_TONERUSAGE)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_TONERENABLE);
                        }
                        else if (type == Resources.STR_LOG_PAPERFEED)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_TRAYENABLE);
                        }
                        else if (type == Resources.STR_LOG_STAPLE)
                        {
                            switch_nodes = formula.GetElementsByTagName(Resources.STR_XML_STAPLEENABLE);
                        }

                        // An item is priced only when its switch exists and the first switch's
                        // text differs from the STR_ZERO resource.
                        if (switch_nodes == null || switch_nodes.Count == 0 || switch_nodes.Item(0).InnerText == Resources.STR_ZERO)
                        {
                            enable = false;
                        }

                        if (enable)
                        {
                            // A formula element named like the item supplies its unit price. In
                            // real-value display mode, the four drum-level items are left at 0
                            // here because their levels feed the per-drum items below instead.
                            if (formula.GetElementsByTagName(item.Name).Count != 0)
                            {
                                //如果用实际明细值显示，就不需要公式中设置耗材等级
                                if (!XmlUtility.GetInstance().IsDisplayRealValue() || 
                                    (!(item.Name == Resources.STR_LOG_COLORDRUMLEVEL || item.Name == Resources.STR_LOG_MONODRUMLEVEL || item.Name == Resources.STR_LOG_WHITEDRUMLEVEL || item.Name == Resources.STR_LOG_CLEARDRUMLEVEL)))
                                {
                                    // The item text must be an integer count or int.Parse throws.
                                    // Example with prec 2: 120 units at 0.35 give price 35 and
                                    // cost 4200, written as 42.
                                    int piece = int.Parse(item.InnerText);
                                    uint price = (uint)Math.Round(XmlUtility.GetInstance().ParseStringToDouble(formula.GetElementsByTagName(item.Name)[0].InnerText) * Math.Pow(10, prec), 6);
                                    cost = (uint)piece * price;
                                }
                            }
                            else if(XmlUtility.GetInstance().IsDisplayRealValue())
                            {
                                //用实际明细显示工作消耗金额
                                if (item.Name == Resources.STR_LOG_DRUMMAGENTA ||
                                    item.Name == Resources.STR_LOG_DRUMYELLOW ||
                                    item.Name == Resources.STR_LOG_DRUMCYAN)
                                {
                                    // Reached only for items with no formula element of their own,
                                    // in real-value display mode: the count is multiplied by a
                                    // level read earlier. Magenta, yellow and cyan drums all share
                                    // the color drum level, and any unlisted name keeps cost 0.
                                    cost = uint.Parse(item.InnerText) * colordrumlevel;
                                }
                                else if (item.Name == Resources.STR_LOG_DRUMBLACK)
                                {
                                    cost = uint.Parse(item.InnerText) * monodrumlevel;
                                }
                                else if (item.Name == Resources.STR_LOG_DRUMWHITE)
                                {
                                    cost = uint.Parse(item.InnerText) * whitedrumlevel;
                                }
                                else if (item.Name == Resources.STR_LOG_DRUMCLEAR)
                                {
                                    cost = uint.Parse(item.InnerText) * cleardrumlevel;
                                }
                                else if (item.Name == Resources.STR_LOG_TONERCOLOR)
                                {
                                    // Toner items use the levels read from the derived real-value
                                    // formula, not from formula.
                                    cost = uint.Parse(item.InnerText) * colortonerlevel;
                                }
                                else if (item.Name == Resources.STR_LOG_TONERMONO)
                                {
                                    cost = uint.Parse(item.InnerText) * monotonerlevel;
                                }
                                else if (item.Name == Resources.STR_LOG_TONERWHITE)
                                {
                                    cost = uint.Parse(item.InnerText) * whitetonerlevel;
                                }
                                else if (item.Name == Resources.STR_LOG_TONERCLEAR)
                                {
                                    cost = uint.Parse(item.InnerText) * cleartonerlevel;
                                }
                            }
                        }
                        // Added to the printer total before formatting, so the sum stays in exact
                        // scaled units.
                        monprinterjobcost += cost;
                        XmlElement jaCprinterpara = doc.CreateElement(item.Name);
                        // Dividing the uint by a double yields a double, so the fraction is kept:
                        // 4200 / 10^2 is written as 42 through ParseDoubleToString.
                        jaCprinterpara.InnerText = XmlUtility.GetInstance().ParseDoubleToString(cost / Math.Pow(10, prec));
                        jaCprinter.AppendChild(jaCprinterpara);
                    }
                    monuserjobcost += monprinterjobcost;

                    // Summation elements are appended after the item elements, so each printer's
                    // total is its last child.
                    XmlElement jaCprintersum = doc.CreateElement(Resources.STR_XML_SUMMATION);
                    jaCprintersum.InnerText = XmlUtility.GetInstance().ParseDoubleToString(monprinterjobcost / Math.Pow(10, prec));
                    jaCprinter.AppendChild(jaCprintersum);
                    jaCuser.AppendChild(jaCprinter);
                }
                // Skipped printers contributed nothing to monuserjobcost, so the grand total
                // counts only priced printers.
                monjobcost += monuserjobcost;

                XmlElement jaCusersum = doc.CreateElement(Resources.STR_XML_SUMMATION);
                jaCusersum.InnerText = XmlUtility.GetInstance().ParseDoubleToString(monuserjobcost / Math.Pow(10, prec));
                jaCuser.AppendChild(jaCusersum);
                jaCusage.AppendChild(jaCuser);
            }
            // With no users, the cost element still ends with a summation of 0.
            XmlElement jaCsum = doc.CreateElement(Resources.STR_XML_SUMMATION);
            jaCsum.InnerText = XmlUtility.GetInstance().ParseDoubleToString(monjobcost / Math.Pow(10, prec));
            jaCusage.AppendChild(jaCsum);
            return jaCusage;
        }
    }
}
