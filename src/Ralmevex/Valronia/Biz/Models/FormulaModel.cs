/*
 * Carries a cost formula form's data as a data contract: selection lists for formulas and
 * printers, paper tray, size and type lookups, and many fields for toner, drum, belt, fuser,
 * paper, page and media settings. Every property is marked DataMember, so all of them take part in
 * serialization. Apart from FormulaExist and the collection properties, each value is a string,
 * and any conversion is left to the reader.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Ralmevex.Valronia.Biz.Common.AccessControl;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Runtime.Serialization;

namespace Ralmevex.Valronia.Biz.Models
{
    /// <summary>
    /// DataContract makes serialization opt-in, so a member added without DataMember is silently
    /// left out of the serialized form.
    /// </summary>
    [DataContract]
    public class FormulaModel
    {
        [DataMember]
        public string SelectedAmountName { get; set; }

        /// <summary>
        /// TonerPrinter, DrumPrinter and BletPrinter are plain strings; the select lists with
        /// matching names below are separate members, and nothing here keeps a value in step with
        /// its list.
        /// </summary>
        [DataMember]
        public string TonerPrinter { get; set; }
        [DataMember]
        public string DrumPrinter { get; set; }
        [DataMember]
        public string BletPrinter { get; set; }

        /// <summary>
        /// SelectListItem comes from System.Web.Mvc, so this model depends on the MVC assembly
        /// wherever it is serialized or deserialized.
        /// </summary>
        [DataMember]
        public IEnumerable<SelectListItem> SelectFormula { get; set; }
        [DataMember]
        public IEnumerable<SelectListItem> TonerUsagePrinter { get; set; }
        [DataMember]
        public IEnumerable<SelectListItem> DrumUsagePrinter { get; set; }
        [DataMember]
        public IEnumerable<SelectListItem> BletUsagePrinter { get; set; }
        /// <summary>
        /// TrayDataDic, SizeDataDic and TypeDataDic are plain strings, separate from the PaperTray,
        /// PaperSize and PaperType dictionaries below; each is serialized independently.
        /// </summary>
        [DataMember]
        public string TrayDataDic { get; set; }
        [DataMember]
        public string SizeDataDic { get; set; }
        [DataMember]
        public string TypeDataDic { get; set; }
        [DataMember]
        public string CostName { get; set; }

        /// <summary>
        /// The dictionaries start null; a reader that indexes them must check for null and for
        /// missing keys, since Dictionary indexing throws on an absent key.
        /// </summary>
        [DataMember]
        public Dictionary<string, string> Properties { get; set; }

        [DataMember]
        public Dictionary<string, string> PaperTray { get; set; }

        [DataMember]
        public Dictionary<string, string> PaperSize { get; set; }

        [DataMember]
        public Dictionary<string, string> PaperType { get; set; }


        /// <summary>
        /// The enable flags are strings rather than booleans, so the values they are compared
        /// against are decided by whoever sets and reads them.
        /// </summary>
        [DataMember]
        public string PaperenAble { get; set; }

        [DataMember]
        public string PageenAble { get; set; }

        [DataMember]
        public string TonerenAble { get; set; }

        [DataMember]
        public string DrumenAble { get; set; }

        [DataMember]
        public string BeltfuserenAble { get; set; }

        [DataMember]
        public string StapleenAble { get; set; }

        [DataMember]
        public string MediasizeenAble { get; set; }

        [DataMember]
        public string MediatypeenAble { get; set; }

        [DataMember]
        public string TrayenAble { get; set; }


        /// <summary>
        /// TonerlimitenAble and TonerlimitenAble1 are two independent members; setting one does not
        /// affect the other.
        /// </summary>
        [DataMember]
        public string TonerlimitenAble { get; set; }

        [DataMember]
        public string TonerlimitenAble1 { get; set; }

        /// <summary>
        /// Toner value and limit fields come in sets of four colours: Colortoner, Monotoner,
        /// Whitetoner and Cleartoner.
        /// </summary>
        [DataMember]
        public string ColortonerValue { get; set; }

        [DataMember]
        public string MonotonerValue { get; set; }

        [DataMember]
        public string WhitetonerValue { get; set; }

        [DataMember]
        public string CleartonerValue { get; set; }

        [DataMember]
        public string ColortonerLimit { get; set; }

        [DataMember]
        public string MonotonerLimit { get; set; }

        [DataMember]
        public string WhitetonerLimit { get; set; }

        [DataMember]
        public string CleartonerLimit { get; set; }

        /// <summary>
        /// Drum fields follow the same four-colour pattern, with a Level field in place of the
        /// toner Limit.
        /// </summary>
        [DataMember]
        public string ColordrumValue { get; set; }

        [DataMember]
        public string MonodrumValue { get; set; }

        [DataMember]
        public string WhitedrumValue { get; set; }

        [DataMember]
        public string CleardrumValue { get; set; }

        [DataMember]
        public string ColordrumLevel { get; set; }

        [DataMember]
        public string MonodrumLevel { get; set; }

        [DataMember]
        public string WhitedrumLevel { get; set; }

        [DataMember]
        public string CleardrumLevel { get; set; }

        [DataMember]
        public string BeltValue { get; set; }

        [DataMember]
        public string FuserValue { get; set; }

        [DataMember]
        public string Paper { get; set; }

        [DataMember]
        public string ColorPage { get; set; }

        [DataMember]
        public string MonoPage { get; set; }

        [DataMember]
        public string WhiteclearPage { get; set; }

        [DataMember]
        public string WhiteclearonlyPage { get; set; }

        /// <summary>
        /// Each toner colour has six level fields numbered 0 to 5, giving 24 level members across
        /// the four colours.
        /// </summary>
        [DataMember]
        public string MonotonerLevel0 { get; set; }
        [DataMember]
        public string MonotonerLevel1 { get; set; }
        [DataMember]
        public string MonotonerLevel2 { get; set; }
        [DataMember]
        public string MonotonerLevel3 { get; set; }
        [DataMember]
        public string MonotonerLevel4 { get; set; }
        [DataMember]
        public string MonotonerLevel5 { get; set; }

        [DataMember]
        public string ColortonerLevel0 { get; set; }
        [DataMember]
        public string ColortonerLevel1 { get; set; }
        [DataMember]
        public string ColortonerLevel2 { get; set; }
        [DataMember]
        public string ColortonerLevel3 { get; set; }
        [DataMember]
        public string ColortonerLevel4 { get; set; }
        [DataMember]
        public string ColortonerLevel5 { get; set; }

        [DataMember]
        public string WhitetonerLevel0 { get; set; }
        [DataMember]
        public string WhitetonerLevel1 { get; set; }
        [DataMember]
        public string WhitetonerLevel2 { get; set; }
        [DataMember]
        public string WhitetonerLevel3 { get; set; }
        [DataMember]
        public string WhitetonerLevel4 { get; set; }
        [DataMember]
        public string WhitetonerLevel5 { get; set; }

        [DataMember]
        public string CleartonerLevel0 { get; set; }
        [DataMember]
        public string CleartonerLevel1 { get; set; }
        [DataMember]
        public string CleartonerLevel2 { get; set; }
        [DataMember]
        public string CleartonerLevel3 { get; set; }
        [DataMember]
        public string CleartonerLevel4 { get; set; }
        [DataMember]
        public string CleartonerLevel5 { get; set; }

        /// <summary>
        /// Belt and Fuser are separate members from BeltValue and FuserValue above.
        /// </summary>
        [DataMember]
        public string Belt { get; set; }

        [DataMember]
        public string Fuser { get; set; }

        [DataMember]
        public string OthermediaSize { get; set; }

        /// <summary>
        /// Envelope9 through Postcard are one string per named size, tray or option; none is
        /// grouped into a collection.
        /// </summary>
        [DataMember]
        public string Envelope9 { get; set; }

        [DataMember]
        public string A4Wide { get; set; }

        [DataMember]
        public string A4Widelongedge { get; set; }

        [DataMember]
        public string B6Half { get; set; }

        [DataMember]
        public string Othertray { get; set; }

        [DataMember]
        public string Roll { get; set; }

        [DataMember]
        public string Fold { get; set; }

        [DataMember]
        public string Postcard { get; set; }


        [DataMember]
        public string Finisher { get; set; }


        [DataMember]
        public string IsDefaultCost { get; set; }

        /// <summary>
        /// FormulaExist is the only bool among the single-value members; when the serialized data
        /// lacks it, it stays false.
        /// </summary>
        [DataMember]
        public bool FormulaExist { get; set; }

        /// <summary>
        /// TonerLimitFlag and the four colour limits that follow are separate from the
        /// ColortonerLimit-style members above; both sets are serialized.
        /// </summary>
        [DataMember]
        public string TonerLimitFlag { get; set; }

        [DataMember]
        public string ColorLimit { get; set; }

        [DataMember]
        public string MonoLimit { get; set; }

        [DataMember]
        public string WhiteLimit { get; set; }

        [DataMember]
        public string ClearLimit { get; set; }
    }
}
