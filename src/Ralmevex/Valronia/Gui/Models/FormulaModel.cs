/*
 * Holds the data for a print-cost formula page as plain strings, select lists and dictionaries.
 * The caller fills Properties, a map of upper-case keys to stored text, and then calls
 * GetProperties, which copies each entry into a matching string field without writing back to
 * Properties. The ten enable fields are normalised to "true" or "false" and need their keys to be
 * present. Every other field copied by GetProperties takes the stored text, or "0" or "" when its
 * key is missing. The select lists, the paper dictionaries, the data strings and several flag
 * fields are never touched by GetProperties and keep what the caller assigns.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// View model for the print-cost formula page; the string fields are filled from Properties by
    /// GetProperties and hold the stored text rather than parsed numbers.
    /// </summary>
    public class FormulaModel
    {
        /// <summary>
        /// GetProperties assigns none of the fields from here through CostName, so each stays null
        /// unless the caller sets it.
        /// </summary>
        public string SelectedAmountName { get; set; }

        public string TonerPrinter { get; set; }

        public string DrumPrinter { get; set; }

        public string BletPrinter { get; set; }

        /// <summary>
        /// These four SelectListItem sequences are supplied from outside; nothing in this class
        /// reads or fills them.
        /// </summary>
        public IEnumerable<SelectListItem> SelectFormula { get; set; }

        public IEnumerable<SelectListItem> TonerUsagePrinter { get; set; }

        public IEnumerable<SelectListItem> DrumUsagePrinter { get; set; }

        public IEnumerable<SelectListItem> BletUsagePrinter { get; set; }

        /// <summary>
        /// These three strings are separate from the PaperTray, PaperSize and PaperType
        /// dictionaries below; nothing in this class converts one form into the other.
        /// </summary>
        public string TrayDataDic { get; set; }

        public string SizeDataDic { get; set; }

        public string TypeDataDic { get; set; }

        public string CostName { get; set; }

        /// <summary>
        /// Raw formula settings keyed by upper-case names such as "PAPERENABLE"; GetProperties
        /// reads every field from here.
        /// </summary>
        public Dictionary<string, string> Properties { get; set; }

        /// <summary>
        /// None of these dictionaries is created, read or written here, so each is null until a
        /// caller assigns it.
        /// </summary>
        public Dictionary<string, string> PaperTray { get; set; }
        public Dictionary<string, string> PaperSize { get; set; }
        public Dictionary<string, string> PaperType { get; set; }

        /// <summary>
        /// Each "...enAble" field holds the text "true" or "false", never another value, once
        /// GetProperties has run.
        /// </summary>
        public string PaperenAble { get; set; }

        /// <summary>
        /// Set from "PAGEENABLE" by the same rule as PaperenAble: "1" gives "true", while "0" or ""
        /// gives "false".
        /// </summary>
        public string PageenAble { get; set; }

        public string TonerenAble { get; set; }

        public string DrumenAble { get; set; }

        /// <summary>
        /// Read from "BELTFUSERENABLE", so a single flag covers both belt and fuser, although their
        /// values have separate fields.
        /// </summary>
        public string BeltfuserenAble { get; set; }

        public string StapleenAble { get; set; }

        public string MediasizeenAble { get; set; }

        public string MediatypeenAble { get; set; }

        public string TrayenAble { get; set; }

        /// <summary>
        /// Filled from "TONERLIMITENABLE"; GetProperties updates this field, not TonerlimitenAble1.
        /// </summary>
        public string TonerlimitenAble { get; set; }

        /// <summary>
        /// GetProperties never sets this field, so it keeps whatever the caller assigned.
        /// </summary>
        public string TonerlimitenAble1 { get; set; }

        /// <summary>
        /// The four toner values fall back to "0" only when the key is absent. A key that is
        /// present with an empty value is copied as "", so {"COLORTONERVALUE": ""} leaves
        /// ColortonerValue as "" rather than "0".
        /// </summary>
        public string ColortonerValue { get; set; }

        public string MonotonerValue { get; set; }

        public string WhitetonerValue { get; set; }

        public string CleartonerValue { get; set; }

        /// <summary>
        /// Per-colour limits are read from keys such as "COLORTONERLIMIT". They are separate from
        /// ColorLimit, MonoLimit and the related fields further down, which GetProperties does not
        /// set.
        /// </summary>
        public string ColortonerLimit { get; set; }

        public string MonotonerLimit { get; set; }

        public string WhitetonerLimit { get; set; }

        public string CleartonerLimit { get; set; }

        public string ColordrumValue { get; set; }

        public string MonodrumValue { get; set; }

        public string WhitedrumValue { get; set; }

        public string CleardrumValue { get; set; }

        /// <summary>
        /// Each drum colour has one level field, read from a key such as "COLORDRUMLEVEL", whereas
        /// each toner colour has six.
        /// </summary>
        public string ColordrumLevel { get; set; }

        public string MonodrumLevel { get; set; }

        public string WhitedrumLevel { get; set; }

        public string CleardrumLevel { get; set; }

        /// <summary>
        /// BeltValue and FuserValue come from "BELTVALUE" and "FUSERVALUE". These keys are separate
        /// from "BELT" and "FUSER", which fill Belt and Fuser.
        /// </summary>
        public string BeltValue { get; set; }

        public string FuserValue { get; set; }

        /// <summary>
        /// Read from "PAPER" with a default of "0", unlike the page fields below, which default to
        /// "".
        /// </summary>
        public string Paper { get; set; }

        public string ColorPage { get; set; }

        public string MonoPage { get; set; }

        public string WhiteclearPage { get; set; }

        public string WhiteclearonlyPage { get; set; }

        /// <summary>
        /// Levels 0 to 5 map to keys that end in the same digit; for example, MonotonerLevel3 reads
        /// "MONOTONERLEVEL3".
        /// </summary>
        public string MonotonerLevel0 { get; set; }
        public string MonotonerLevel1 { get; set; }
        public string MonotonerLevel2 { get; set; }
        public string MonotonerLevel3 { get; set; }
        public string MonotonerLevel4 { get; set; }
        public string MonotonerLevel5 { get; set; }

        public string ColortonerLevel0 { get; set; }
        public string ColortonerLevel1 { get; set; }
        public string ColortonerLevel2 { get; set; }
        public string ColortonerLevel3 { get; set; }
        public string ColortonerLevel4 { get; set; }
        public string ColortonerLevel5 { get; set; }

        public string WhitetonerLevel0 { get; set; }
        public string WhitetonerLevel1 { get; set; }
        public string WhitetonerLevel2 { get; set; }
        public string WhitetonerLevel3 { get; set; }
        public string WhitetonerLevel4 { get; set; }
        public string WhitetonerLevel5 { get; set; }

        public string CleartonerLevel0 { get; set; }
        public string CleartonerLevel1 { get; set; }
        public string CleartonerLevel2 { get; set; }
        public string CleartonerLevel3 { get; set; }
        public string CleartonerLevel4 { get; set; }
        public string CleartonerLevel5 { get; set; }

        /// <summary>
        /// Read from "BELT" and "FUSER"; each becomes "0" when its key is missing.
        /// </summary>
        public string Belt { get; set; }

        public string Fuser { get; set; }

        /// <summary>
        /// The media and tray entries from here through Postcard become "" when their key is
        /// missing, while Finisher becomes "0".
        /// </summary>
        public string OthermediaSize { get; set; }

        public string Envelope9 { get; set; }

        public string A4Wide { get; set; }

        public string A4Widelongedge { get; set; }

        public string B6Half { get; set; }

        public string Othertray { get; set; }

        public string Roll { get; set; }

        public string Fold { get; set; }

        public string Postcard { get; set; }

        public string Finisher { get; set; }

        /// <summary>
        /// GetProperties sets neither IsDefaultCost nor FormulaExist.
        /// </summary>
        public string IsDefaultCost { get; set; }
        /// <summary>
        /// The only bool flag here; the other enable fields stay strings.
        /// </summary>
        public bool FormulaExist { get; set; }

        /// <summary>
        /// GetProperties sets none of these five fields, so they do not follow the ColortonerLimit
        /// group that is filled from Properties.
        /// </summary>
        public string TonerLimitFlag { get; set; }
        public string ColorLimit { get; set; }
        public string MonoLimit { get; set; }
        public string WhiteLimit { get; set; }
        public string ClearLimit { get; set; }
        #region GetProperties

        /// <summary>
        /// Copies Properties into the typed fields; a null Properties leaves every field as it was.
        /// </summary>
        public void GetProperties()
        {
            // Without this guard every lookup below would throw on a null dictionary.
            if (Properties == null)
            {
                // After this early return the enable fields may still be null, so the
                // "true"/"false" rule holds only when Properties was set.
                return;
            }
            // The enable keys are read with the indexer and no ContainsKey check, so each of these
            // ten keys must exist or a KeyNotFoundException is thrown. An empty value or "0" gives
            // "false"; anything else, even "no", gives "true".
            PaperenAble = string.IsNullOrEmpty(Properties["PAPERENABLE"]) ? "false" : Properties["PAPERENABLE"] == "0" ? "false" : "true";

            // The comparison with "0" is exact, so "1" gives "true", "0" gives "false", and " 0"
            // with a leading space gives "true". A null value counts as empty and gives "false".
            PageenAble = string.IsNullOrEmpty(Properties["PAGEENABLE"]) ? "false" : Properties["PAGEENABLE"] == "0" ? "false" : "true";

            TonerenAble = string.IsNullOrEmpty(Properties["TONERENABLE"]) ? "false" : Properties["TONERENABLE"] == "0" ? "false" : "true";

            DrumenAble = string.IsNullOrEmpty(Properties["DRUMENABLE"]) ? "false" : Properties["DRUMENABLE"] == "0" ? "false" : "true";

            BeltfuserenAble = string.IsNullOrEmpty(Properties["BELTFUSERENABLE"]) ? "false" : Properties["BELTFUSERENABLE"] == "0" ? "false" : "true";

            // The assignments run in order, so a missing "STAPLEENABLE" throws only after
            // PaperenAble through BeltfuserenAble have already been set. The model is then left
            // partly updated.
            StapleenAble = string.IsNullOrEmpty(Properties["STAPLEENABLE"]) ? "false" : Properties["STAPLEENABLE"] == "0" ? "false" : "true";

            MediasizeenAble = string.IsNullOrEmpty(Properties["MEDIASIZEENABLE"]) ? "false" : Properties["MEDIASIZEENABLE"] == "0" ? "false" : "true";

            MediatypeenAble = string.IsNullOrEmpty(Properties["MEDIATYPEENABLE"]) ? "false" : Properties["MEDIATYPEENABLE"] == "0" ? "false" : "true";

            TrayenAble = string.IsNullOrEmpty(Properties["TRAYENABLE"]) ? "false" : Properties["TRAYENABLE"] == "0" ? "false" : "true";

            // This is the last indexer read with no guard. Every field after it checks ContainsKey
            // first, so no missing key can throw from here on.
            TonerlimitenAble = string.IsNullOrEmpty(Properties["TONERLIMITENABLE"]) ? "false" : Properties["TONERLIMITENABLE"] == "0" ? "false" : "true";

            // From here on a missing key falls back to a default: "0" for numeric values and
            // levels, "" for limits, page costs and media entries.
            ColortonerValue = Properties.ContainsKey("COLORTONERVALUE") ? Properties["COLORTONERVALUE"] : "0";

            // Values are copied as text without parsing, so a stored value such as "abc" reaches
            // the field unchanged.
            MonotonerValue = Properties.ContainsKey("MONOTONERVALUE") ? Properties["MONOTONERVALUE"] : "0";

            WhitetonerValue = Properties.ContainsKey("WHITETONERVALUE") ? Properties["WHITETONERVALUE"] : "0";

            CleartonerValue = Properties.ContainsKey("CLEARTONERVALUE") ? Properties["CLEARTONERVALUE"] : "0";

            // Limits default to an empty string, not "0", so the page can tell an unset limit from
            // a limit of zero.
            ColortonerLimit = Properties.ContainsKey("COLORTONERLIMIT") ? Properties["COLORTONERLIMIT"] : "";

            MonotonerLimit = Properties.ContainsKey("MONOTONERLIMIT") ? Properties["MONOTONERLIMIT"] : "";

            WhitetonerLimit = Properties.ContainsKey("WHITETONERLIMIT") ? Properties["WHITETONERLIMIT"] : "";

            CleartonerLimit = Properties.ContainsKey("CLEARTONERLIMIT") ? Properties["CLEARTONERLIMIT"] : "";

            ColordrumValue = Properties.ContainsKey("COLORDRUMVALUE") ? Properties["COLORDRUMVALUE"] : "0";

            MonodrumValue = Properties.ContainsKey("MONODRUMVALUE") ? Properties["MONODRUMVALUE"] : "0";

            WhitedrumValue = Properties.ContainsKey("WHITEDRUMVALUE") ? Properties["WHITEDRUMVALUE"] : "0";

            CleardrumValue = Properties.ContainsKey("CLEARDRUMVALUE") ? Properties["CLEARDRUMVALUE"] : "0";

            BeltValue = Properties.ContainsKey("BELTVALUE") ? Properties["BELTVALUE"] : "0";

            FuserValue = Properties.ContainsKey("FUSERVALUE") ? Properties["FUSERVALUE"] : "0";

            Paper = Properties.ContainsKey("PAPER") ? Properties["PAPER"] : "0";

            // Page costs default to "", so a missing "COLORPAGE" gives "" while a missing "PAPER"
            // above gives "0".
            ColorPage = Properties.ContainsKey("COLORPAGE") ? Properties["COLORPAGE"] : "";

            MonoPage = Properties.ContainsKey("MONOPAGE") ? Properties["MONOPAGE"] : "";

            WhiteclearPage = Properties.ContainsKey("WHITECLEARPAGE") ? Properties["WHITECLEARPAGE"] : "";

            WhiteclearonlyPage = Properties.ContainsKey("WHITECLEARONLYPAGE") ? Properties["WHITECLEARONLYPAGE"] : "";

            // Six levels, 0 to 5, per toner colour; each missing level becomes "0" on its own.
            MonotonerLevel0 = Properties.ContainsKey("MONOTONERLEVEL0") ? Properties["MONOTONERLEVEL0"] : "0";
            MonotonerLevel1 = Properties.ContainsKey("MONOTONERLEVEL1") ? Properties["MONOTONERLEVEL1"] : "0";
            MonotonerLevel2 = Properties.ContainsKey("MONOTONERLEVEL2") ? Properties["MONOTONERLEVEL2"] : "0";
            MonotonerLevel3 = Properties.ContainsKey("MONOTONERLEVEL3") ? Properties["MONOTONERLEVEL3"] : "0";
            MonotonerLevel4 = Properties.ContainsKey("MONOTONERLEVEL4") ? Properties["MONOTONERLEVEL4"] : "0";
            MonotonerLevel5 = Properties.ContainsKey("MONOTONERLEVEL5") ? Properties["MONOTONERLEVEL5"] : "0";

            // Colour levels use the same 0-to-5 pattern. A dictionary that holds only
            // "COLORTONERLEVEL2" fills that one field and sets the other five colour levels to
            // "0".
            ColortonerLevel0 = Properties.ContainsKey("COLORTONERLEVEL0") ? Properties["COLORTONERLEVEL0"] : "0";
            ColortonerLevel1 = Properties.ContainsKey("COLORTONERLEVEL1") ? Properties["COLORTONERLEVEL1"] : "0";
            ColortonerLevel2 = Properties.ContainsKey("COLORTONERLEVEL2") ? Properties["COLORTONERLEVEL2"] : "0";
            ColortonerLevel3 = Properties.ContainsKey("COLORTONERLEVEL3") ? Properties["COLORTONERLEVEL3"] : "0";
            ColortonerLevel4 = Properties.ContainsKey("COLORTONERLEVEL4") ? Properties["COLORTONERLEVEL4"] : "0";
            ColortonerLevel5 = Properties.ContainsKey("COLORTONERLEVEL5") ? Properties["COLORTONERLEVEL5"] : "0";

            WhitetonerLevel0 = Properties.ContainsKey("WHITETONERLEVEL0") ? Properties["WHITETONERLEVEL0"] : "0";
            WhitetonerLevel1 = Properties.ContainsKey("WHITETONERLEVEL1") ? Properties["WHITETONERLEVEL1"] : "0";
            WhitetonerLevel2 = Properties.ContainsKey("WHITETONERLEVEL2") ? Properties["WHITETONERLEVEL2"] : "0";
            WhitetonerLevel3 = Properties.ContainsKey("WHITETONERLEVEL3") ? Properties["WHITETONERLEVEL3"] : "0";
            WhitetonerLevel4 = Properties.ContainsKey("WHITETONERLEVEL4") ? Properties["WHITETONERLEVEL4"] : "0";
            WhitetonerLevel5 = Properties.ContainsKey("WHITETONERLEVEL5") ? Properties["WHITETONERLEVEL5"] : "0";

            CleartonerLevel0 = Properties.ContainsKey("CLEARTONERLEVEL0") ? Properties["CLEARTONERLEVEL0"] : "0";
            CleartonerLevel1 = Properties.ContainsKey("CLEARTONERLEVEL1") ? Properties["CLEARTONERLEVEL1"] : "0";
            CleartonerLevel2 = Properties.ContainsKey("CLEARTONERLEVEL2") ? Properties["CLEARTONERLEVEL2"] : "0";
            CleartonerLevel3 = Properties.ContainsKey("CLEARTONERLEVEL3") ? Properties["CLEARTONERLEVEL3"] : "0";
            CleartonerLevel4 = Properties.ContainsKey("CLEARTONERLEVEL4") ? Properties["CLEARTONERLEVEL4"] : "0";
            CleartonerLevel5 = Properties.ContainsKey("CLEARTONERLEVEL5") ? Properties["CLEARTONERLEVEL5"] : "0";

            // Drum levels default to "0", like the toner levels, and are never left empty when
            // their key is missing.
            ColordrumLevel = Properties.ContainsKey("COLORDRUMLEVEL") ? Properties["COLORDRUMLEVEL"] : "0";

            MonodrumLevel = Properties.ContainsKey("MONODRUMLEVEL") ? Properties["MONODRUMLEVEL"] : "0";

            WhitedrumLevel = Properties.ContainsKey("WHITEDRUMLEVEL") ? Properties["WHITEDRUMLEVEL"] : "0";

            CleardrumLevel = Properties.ContainsKey("CLEARDRUMLEVEL") ? Properties["CLEARDRUMLEVEL"] : "0";

            Belt = Properties.ContainsKey("BELT") ? Properties["BELT"] : "0";

            Fuser = Properties.ContainsKey("FUSER") ? Properties["FUSER"] : "0";

            OthermediaSize = Properties.ContainsKey("OTHERMEDIASIZE") ? Properties["OTHERMEDIASIZE"] : "";

            Envelope9 = Properties.ContainsKey("ENVELOPE9") ? Properties["ENVELOPE9"] : "";

            A4Wide = Properties.ContainsKey("A4WIDE") ? Properties["A4WIDE"] : "";

            A4Widelongedge = Properties.ContainsKey("A4WIDELONGEDGE") ? Properties["A4WIDELONGEDGE"] : "";

            B6Half = Properties.ContainsKey("B6HALF") ? Properties["B6HALF"] : "";

            Othertray = Properties.ContainsKey("OTHERTRAY") ? Properties["OTHERTRAY"] : "";

            // Roll and Fold are copied as stored text, like the other media entries, so a key that
            // is present with an empty value stays "".
            Roll = Properties.ContainsKey("ROLL") ? Properties["ROLL"] : "";

            Fold = Properties.ContainsKey("FOLD") ? Properties["FOLD"] : "";

            Postcard = Properties.ContainsKey("POSTCARD") ? Properties["POSTCARD"] : "";

            // Finisher defaults to "0", unlike the other media and tray entries just above, which
            // default to "".
            Finisher = Properties.ContainsKey("FINISHER") ? Properties["FINISHER"] : "0";
        }

        #endregion
    }
}
