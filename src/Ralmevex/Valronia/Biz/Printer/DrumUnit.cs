/*
 * Printer interceptor that turns drum counters into remaining-life percentages and collapses the
 * four colors into one drum unit. DoExecute computes a percent per color from its current and max
 * properties, using -1 when unusable. The lowest valid percent is stored as Supply.DrumUnit. The
 * current and max properties of the color holding that minimum are then copied onto the other
 * three colors, so all four report the same drum. The rounding mode comes from roundType.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    public class DrumUnit : IPrinterInterceptor
    {
        /// <summary>
        /// Returned by GetName; SetName keeps the current value when given null or empty text.
        /// </summary>
        private string name = "DrumUnit";

        /// <summary>
        /// Read by CalculatePercent: "floor", "ceiling" or "round", matched case-insensitively;
        /// null or any other text behaves as floor.
        /// </summary>
        private string roundType = "floor";//Default

        public string GetName()
        {
            return name;
        }

        public object DoExecute(Printer printer)
        {
            //Calculate remaining life time of cyan drum.
            int drumCyan = CalculatePercent(printer.GetProperty("Supply.CyanDrum"), printer.GetProperty("Supply.CyanDrumMax"));
            //Calculate remaining life time of magenta drum.
            int drumMagenta = CalculatePercent(printer.GetProperty("Supply.MagentaDrum"), printer.GetProperty("Supply.MagentaDrumMax"));
            //Calculate remaining life time of yellow drum.
            int drumYellow = CalculatePercent(printer.GetProperty("Supply.YellowDrum"), printer.GetProperty("Supply.YellowDrumMax"));
            //Calculate remaining life time of black drum.
            int drumBlack = CalculatePercent(printer.GetProperty("Supply.BlackDrum"), printer.GetProperty("Supply.BlackDrumMax"));
            //Get drum unit
            int drumUnit = GetDrumUnit(drumCyan, drumMagenta, drumYellow, drumBlack);

            // Maps each color key to its percent so GetMinKey can find which color holds the
            // drum-unit value.
            var drums = new Dictionary<string, int>()
                            {
                                {"K", drumBlack},
                                {"C", drumCyan},
                                {"M", drumMagenta},
                                {"Y", drumYellow}
                            };

            // Fixed search order for GetMinKey: when several colors share the minimum, the first
            // in K, C, M, Y order wins, so K=40 and M=40 picks "K".
            var index = new List<string>()
                            {
                                "K",
                                "C",
                                "M",
                                "Y"
                            };

            // Copies the chosen color's raw property objects, not the percents computed above,
            // onto the other colors.
            ModifyDrums(printer, drumUnit, drums, index);

            printer.SetProperty("Supply.DrumUnit", drumUnit, true);
            return printer;
        }

        private void ModifyDrums(Printer printer, int drumUnit, Dictionary<string, int> drums, IEnumerable<string> index)
        {
            // GetDrumUnit never returns below 0, so from DoExecute this only stops on null
            // arguments.
            if (printer == null || drums == null || drumUnit <= -1 || index == null)
            {
                return;
            }

            // When every percent is -1, drumUnit is 0 and no color matches it, so GetMinKey
            // returns "K" and black's values are copied to the rest.
            var type = GetMinKey(drums, index, drumUnit);
            object drum = null;
            object max = null;

            switch (type)
            {
                case "Y":
                    drum = printer.GetProperty("Supply.YellowDrum");
                    max = printer.GetProperty("Supply.YellowDrumMax");
                    printer.SetProperty("Supply.CyanDrum", drum, true);
                    printer.SetProperty("Supply.CyanDrumMax", max, true);
                    printer.SetProperty("Supply.MagentaDrum", drum, true);
                    printer.SetProperty("Supply.MagentaDrumMax", max, true);
                    printer.SetProperty("Supply.BlackDrum", drum, true);
                    printer.SetProperty("Supply.BlackDrumMax", max, true);
                    break;
                case "M":
                    drum = printer.GetProperty("Supply.MagentaDrum");
                    max = printer.GetProperty("Supply.MagentaDrumMax");
                    printer.SetProperty("Supply.CyanDrum", drum, true);
                    printer.SetProperty("Supply.CyanDrumMax", max, true);
                    printer.SetProperty("Supply.YellowDrum", drum, true);
                    printer.SetProperty("Supply.YellowDrumMax", max, true);
                    printer.SetProperty("Supply.BlackDrum", drum, true);
                    printer.SetProperty("Supply.BlackDrumMax", max, true);
                    break;
                case "C":
                    drum = printer.GetProperty("Supply.CyanDrum");
                    max = printer.GetProperty("Supply.CyanDrumMax");
                    printer.SetProperty("Supply.MagentaDrum", drum, true);
                    printer.SetProperty("Supply.MagentaDrumMax", max, true);
                    printer.SetProperty("Supply.YellowDrum", drum, true);
                    printer.SetProperty("Supply.YellowDrumMax", max, true);
                    printer.SetProperty("Supply.BlackDrum", drum, true);
                    printer.SetProperty("Supply.BlackDrumMax", max, true);
                    break;
                // Handles "K", which is also the fallback that GetMinKey returns.
                default:
                    drum = printer.GetProperty("Supply.BlackDrum");
                    max = printer.GetProperty("Supply.BlackDrumMax");
                    printer.SetProperty("Supply.CyanDrum", drum, true);
                    printer.SetProperty("Supply.CyanDrumMax", max, true);
                    printer.SetProperty("Supply.MagentaDrum", drum, true);
                    printer.SetProperty("Supply.MagentaDrumMax", max, true);
                    printer.SetProperty("Supply.YellowDrum", drum, true);
                    printer.SetProperty("Supply.YellowDrumMax", max, true);
                    break;
            }
        }

        private string GetMinKey(Dictionary<string, int> drums, IEnumerable<string> index, int drumUnit)
        {
            foreach (var value in index)
            {
                if (drums.ContainsKey(value) && drums[value] == drumUnit)
                {
                    return value;
                }
            }

            return "K";
        }

        private int GetDrumUnit(int cDrumPercent, int mDrumPercent, int yDrumPercent, int kDrumPercent)
        {
            // Starts from the largest percent so any non-negative value can only lower it; a
            // negative maximum means all four are -1, and the unit then reports 0.
            int percent = Math.Max(Math.Max(cDrumPercent, mDrumPercent), Math.Max(yDrumPercent, kDrumPercent));
            if (percent < 0)
            {
                return 0;
            }

            int lifeRemainingPercent = percent;
            // Each unusable color (-1) is skipped. Example: C=-1, M=40, Y=75, K=60 starts at 75
            // and ends at 40.
            if (cDrumPercent >= 0)
            {
                lifeRemainingPercent = Math.Min(lifeRemainingPercent, cDrumPercent);
            }

            if (mDrumPercent >= 0)
            {
                lifeRemainingPercent = Math.Min(lifeRemainingPercent, mDrumPercent);
            }

            if (yDrumPercent >= 0)
            {
                lifeRemainingPercent = Math.Min(lifeRemainingPercent, yDrumPercent);
            }

            if (kDrumPercent >= 0)
            {
                lifeRemainingPercent = Math.Min(lifeRemainingPercent, kDrumPercent);
            }

            return lifeRemainingPercent;
        }

        /// <summary>
        /// Treats the first value as the used amount and the second as the maximum, returning the
        /// remaining share from 0 to 100. Returns -1 when either value is null or not numeric, when
        /// used is negative, when max is not positive, or when used exceeds max.
        /// </summary>
        private int CalculatePercent(object dividendObj, object divisorObj)
        {
            if (dividendObj != null && divisorObj != null)
            {
                double dividend = -1.0;
                double divisor = -1.0;
                if (double.TryParse(dividendObj.ToString(), out dividend) && double.TryParse(divisorObj.ToString(), out divisor) && dividend >= 0 && divisor > 0 && divisor >= dividend)
                {
                    int percent = -1;
                    switch ((roundType ?? string.Empty).ToLowerInvariant())
                    {
                        case "floor":
                            {
                                // Example: used 12345 with max 100000 gives 87.655, which floors
                                // to 87.
                                percent = (int)Math.Floor((divisor - dividend) / divisor * 100);
                            }

                            break;
                        // The same example gives 88.
                        case "ceiling":
                            {
                                percent = (int)Math.Ceiling((divisor - dividend) / divisor * 100);
                            }

                            break;
                        // Math.Round defaults to round-half-to-even, so an exact .5 goes to the
                        // even integer; the example gives 88.
                        case "round":
                            {
                                percent = (int)Math.Round((divisor - dividend) / divisor * 100);
                            }

                            break;
                        // Unrecognized modes behave as floor.
                        default:
                            {
                                percent = (int)Math.Floor((divisor - dividend) / divisor * 100);
                            }

                            break;
                    }

                    return percent;
                }
            }

            return -1;
        }

        /// <summary>
        /// Set name
        /// </summary>
        /// <param name="name">name</param>
        public void SetName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                this.name = name;
            }
        }

        /// <summary>
        /// Get roundtype
        /// </summary>
        /// <returns>roundtype</returns>
        public string GetRoundType()
        {
            return this.roundType;
        }

        /// <summary>
        /// Set roundtype
        /// </summary>
        /// <param name="type">roundtype</param>
        public void SetRoundType(string type)
        {
            // Not validated here; null or unknown values make CalculatePercent use floor.
            this.roundType = type;
        }
    }
}
