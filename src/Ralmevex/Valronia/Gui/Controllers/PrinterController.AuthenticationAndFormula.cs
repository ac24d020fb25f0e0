/*
 * Serves the printer authentication screen and its AJAX user lookup, builds drop-down lists for
 * formulas, printers and paper entries, and maps formula models to and from a flat key/value
 * dictionary. Both authentication actions resolve a printer, or a printer group given with a "g."
 * prefix, to an access-control model. They then pick that user's entry, or build a new model from
 * the user service and the user's "Pin" setting. Paper entries come from a status XML file chosen
 * by the session's "pageLang" value and located under the "Gaia.AbsPath" system setting.
 * SetProperties and GetProperties use the same key names in opposite directions, so a key added to
 * one must also be added to the other. The JSON helpers wrap JavaScriptSerializer and turn any
 * exception into a null or empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Globalization;
using Ralmevex.Valronia.Gui.Services.Printer.Interface;
using Ralmevex.Valronia.Gui.Models; 
using Ralmevex.Valronia.Biz.Common.User; 
using Ralmevex.Valronia.Biz.Common.Printer;
using System.Xml;
using Ralmevex.Valronia.Gui.Services.Interface;
using System.IO;
using Ralmevex.Valronia.Gui.Services.Report.Interface;
using System.Web.Script.Serialization;

namespace Ralmevex.Valronia.Gui.Controllers
{
    public partial class PrinterController : AbstractController
    {
        /// <summary>
        /// Shows the authentication view for a printer with the first user from the user service
        /// preselected. printerID is either a plain numeric printer ID or "g." followed by a group
        /// ID, so "g.12" loads group 12; any other non-numeric text makes int.Parse throw
        /// FormatException. An access entry is reused only when its UserID equals that user's ID.
        /// Otherwise a new model is filled from the user record.
        /// </summary>
        [HttpGet]
        public ActionResult UserAuthentication(string printerID)
        {
            UserAccessControlModel model = null;
            // Every user is loaded up front because the same list supplies the default user and
            // the drop-down, so the view lists all users whatever the printer.
            List<IUser> users = UserService.GetAllUser();
            // With no users this is null, and the view gets an empty model with only PrinterID and
            // the empty user list set.
            IUser user = users.FirstOrDefault();
            if (!string.IsNullOrEmpty(printerID))
            {
                PrinterAccessControlModel printerAccessControlModel;
                if (printerID.StartsWith("g."))
                {
                    // Replace removes every "g." occurrence in the text, not only the leading one,
                    // before the group number is parsed.
                    int printerGroupID = int.Parse(printerID.Replace("g.", ""));
                    printerAccessControlModel = this.PrinterAccessController.GetPrinterGroupAccess(printerGroupID);
                }
                else
                {
                    printerAccessControlModel = this.PrinterAccessController.GetPrinterAccess(int.Parse(printerID), false);
                }
                // The stored device password on the loaded access model is replaced with the
                // output of DecryptedPasswordData before the user entries are searched.
                printerAccessControlModel.DevicePassword =
                    DecryptedPasswordData(printerAccessControlModel.DevicePassword);
                if (user != null)
                {
                    var userID = user.GetUserID().ToString(CultureInfo.InvariantCulture);
                    // IDs are compared as invariant-culture strings, so user 7 matches an entry
                    // whose UserID is "7"; entries whose UserID begins with "g." are group entries
                    // and are excluded.
                    model = printerAccessControlModel.UserAccessControlModels.FirstOrDefault(m => m.UserID == userID && (m.UserID.StartsWith("g.") == false));
                }
            }
        
            if (model == null)
            {
                model = new UserAccessControlModel();
                if (user != null)
                {
                    model.PrinterID = printerID;
                    model.UserID = user.GetUserID().ToString(CultureInfo.InvariantCulture);
                    model.UserName = user.GetUserName();
                    // The PIN comes from a per-user system setting named "Pin", and a missing
                    // setting gives an empty string rather than null. It is read only on this
                    // fallback path, so a matched access entry keeps whatever PinID it already
                    // carries.
                    var pin = this.SystemSetting.GetUserSetting(user.GetUserID(), "Pin");
                    model.PinID = pin == null ? string.Empty : pin.ToString();
                }
            }

            // Set on every path so the view always posts back the requested printer or group ID,
            // whether the model came from the access list, from the user record or from neither.
            model.PrinterID = printerID;

            model.AllUserList = users;
            // Select is deferred, so the drop-down items are built only when the view enumerates
            // them. Their values are invariant-culture user IDs in the same format as UserID
            // above.
            model.AllUserListItems = model.AllUserList.Select(u => new SelectListItem() { Value = u.GetUserID().ToString(CultureInfo.InvariantCulture), Text = u.GetUserName() });
            return View(model);
        }

        /// <summary>
        /// AJAX counterpart of UserAuthentication for a user picked in the drop-down. It uses the
        /// same printer and group resolution and the same entry match, but with the posted userID
        /// instead of the first user, and returns the model as JSON without filling AllUserList.
        /// </summary>
        [HttpPost]
        public JsonResult SelectUserAuthentication(string printerID, string userID)
        {
            UserAccessControlModel model = null;
            if (!string.IsNullOrEmpty(printerID))
            {
                PrinterAccessControlModel printerAccessControlModel;
                if (printerID.StartsWith("g."))
                {
                    int printerGroupID = int.Parse(printerID.Replace("g.", ""));
                    printerAccessControlModel = this.PrinterAccessController.GetPrinterGroupAccess(printerGroupID);
                }
                else
                {
                    printerAccessControlModel = this.PrinterAccessController.GetPrinterAccess(int.Parse(printerID), false);
                }
                printerAccessControlModel.DevicePassword =
                    DecryptedPasswordData(printerAccessControlModel.DevicePassword);
                if (!string.IsNullOrEmpty(userID))
                {
                    model = printerAccessControlModel.UserAccessControlModels.FirstOrDefault(m => m.UserID == userID && (m.UserID.StartsWith("g.") == false));
                }
            }

            if (model == null)
            {
                model = new UserAccessControlModel();
                // Only null is checked here, so an empty userID reaches int.Parse and throws. A
                // numeric ID with no matching user leaves the model empty except for PrinterID.
                if (userID != null)
                {
                    IUser user = UserService.GetUser(int.Parse(userID));
                    if (user != null)
                    {
                        model.PrinterID = printerID;
                        model.UserID = user.GetUserID().ToString(CultureInfo.InvariantCulture);
                        model.UserName = user.GetUserName();
                        var pin = this.SystemSetting.GetUserSetting(user.GetUserID(), "Pin");
                        model.PinID = pin == null ? string.Empty : pin.ToString();
                    }
                }
            }

            model.PrinterID = printerID;

            // The whole model, PinID included, is serialized for the calling script.
            return Json(model);
        }

        /// <summary>
        /// 以Display型態顯示Device Setting Main Page
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult DeviceSettingMain()
        {
            return View();
        }

        /// <summary>
        /// 取得Formula select data
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SelectListItem> GetSelectFormula()
        {
            // Both text and value are the formula's CostName, so a posted selection names a
            // formula by its cost name, and two formulas with the same CostName give identical
            // items.
            List<FormulaModel> selectDatas = this.JobAccountEdit.GetAllPrinterFormula();
            List<SelectListItem> items = selectDatas.Select(list => 
                new SelectListItem
                    {
                        Text = list.CostName,
                        Value = list.CostName
                    }).ToList();
            List<SelectListItem> tmpSelectList = new List<SelectListItem>();
            tmpSelectList.AddRange(items);
            return tmpSelectList;
        }

        /// <summary>
        /// 取得設備型號.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SelectListItem> GetSelectPrinterType()
        {
            List<IPrinter> iPrinters = this.GetPrinter.GetAllPrinter();
            List<SelectListItem> items = iPrinters.Select(list =>
                new SelectListItem
                {
                    Text = list.GetBasicProperty()["IP"] + list.GetBasicProperty()["ModelClass"],
                    Value = list.GetPrinterID().ToString(CultureInfo.InvariantCulture)
                }).ToList();
            var tmpSelectList = new List<SelectListItem>();
            tmpSelectList.AddRange(items);           
            return tmpSelectList;
        }

        /// <summary>
        /// 取得紙型.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<SelectListItem> GetPaperType(string typeName,string nodeName)
        {
            // Each string from GetXml is already in "Text|Sel" form, so the shown text and the
            // posted value both carry the two parts joined by a pipe.
            IEnumerable<string> selectDatas = this.GetXml(typeName,nodeName);
            List<SelectListItem> items = selectDatas.Select(list =>
                 new SelectListItem
                 {
                     Text = list,
                     Value = list
                 }).ToList();
            var tmpSelectList = new List<SelectListItem>();
            tmpSelectList.AddRange(items);
            return tmpSelectList;
        } 

        /// <summary>
        /// 取得紙型Dictionary.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetPaper(string typeName, string nodeName)
        {
            IEnumerable<string> selectDatas = this.GetXml(typeName, nodeName);
            // Every entry starts with the value "0". ToDictionary throws ArgumentException if
            // GetXml returns the same "Text|Sel" string twice.
            return selectDatas.ToDictionary(key => key, key => "0");
        } 

        /// <summary>
        /// Reads the PrinterStatus/{typeName}/{nodeName} elements from the language-specific status
        /// XML and returns each one's Text and Sel attributes as "Text|Sel", so Text "A4" with Sel
        /// "1" gives "A4|1". If the "Gaia.AbsPath" setting is missing or not a string, nothing is
        /// loaded, the query runs against an empty document and the result is an empty list.
        /// </summary>
        private IEnumerable<string> GetXml(string typeName,string nodeName) 
        {
            XmlDocument xmldoc = new XmlDocument();
            // A null resolver stops XmlDocument from fetching external DTDs or entities that the
            // file refers to.
            xmldoc.XmlResolver = null;
            string absPath = SystemSetting.GetSystemSetting("Gaia.AbsPath") as string;
            if (absPath != null)
            {
                // The language code falls back to "en" when the session has none. The switch
                // compares it in lower case, so "PT_BR" still selects the pt_BR file.
                string lang = this.Session["pageLang"] == null ? "en" : this.Session["pageLang"].ToString();
                string relativePath = string.Empty;
                switch (lang.ToLower())
                {
                    case("jp"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_jp.xml";
                        break;
                    case ("en"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_en.xml";
                        break;
                    case ("de"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_de.xml";
                        break;
                    case ("fr"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_fr.xml";
                        break;
                    case ("it"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_it.xml";
                        break;
                    case ("es"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_es.xml";
                        break;
                    case ("pt_br"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_pt_BR.xml";
                        break;
                    case ("pl"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_pl.xml";
                        break;
                    case ("ko"):
                        relativePath = @"xml\Printer\Status\PrinterStatus_ko.xml";
                        break;
                    // Any code not listed, an empty one included, loads the Japanese file rather
                    // than the English one.
                    default:
                        relativePath = @"xml\Printer\Status\PrinterStatus_jp.xml";
                        break;
                }
                // The relative path uses backslashes, so the file must sit under
                // absPath\xml\Printer\Status; Load throws if the file is missing or is not
                // well-formed XML.
                string xmlFile = Path.Combine(absPath, relativePath);
                xmldoc.Load(xmlFile);
            }
            // The XPath is built by plain concatenation, so typeName and nodeName must be valid
            // element names. "A" and "B" give "PrinterStatus/A/B", which matches only elements
            // directly below the root.
            XmlNodeList childNodes = xmldoc.SelectNodes("PrinterStatus" +"/"+ typeName+"/" +nodeName);
            List<string> lists = new List<string>();
            if (childNodes != null)
            {
                foreach (XmlNode xmlNode in childNodes)
                {
                    // Nodes without a Text attribute are skipped. A kept node must also have a Sel
                    // attribute, because its Value is read with no null check.
                    if (xmlNode.Attributes != null && xmlNode.Attributes["Text"] != null
                        && (!lists.Contains(xmlNode.Attributes["Text"].Value)))
                    {
                        lists.Add(xmlNode.Attributes["Text"].Value + "|" + xmlNode.Attributes["Sel"].Value);
                    }                        
                }
            }
            // Entries appear in the document order of the matching nodes.
            return lists;
        }

        /// <summary>
        /// Deserializes a JSON array into List&lt;T&gt; with JavaScriptSerializer. Any exception,
        /// from malformed text or a null argument, is swallowed and null is returned, so callers
        /// must check the result for null.
        /// </summary>
        private static List<T> ParseJsonText<T>(string jsonText)
        {
            var result = default(List<T>);

            try
            {
                string json = jsonText;
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Deserialize<List<T>>(json);
            }
            catch
            {
            }

            return result;
        }

        /// <summary>
        /// Follows the same pattern for a JSON object with string values, so {"a":"1"} gives a
        /// single entry a→1; on any failure the result is null.
        /// </summary>
        private static Dictionary<string, string> ParseJsonTextToDictionary(string jsonText)
        {
            var result = default(Dictionary<string, string>);
            try
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Deserialize<Dictionary<string, string>>(jsonText);
            }
            catch
            {
            }

            return result;
        }
        /// <summary>
        /// Serializes any object to JSON text. Any serializer exception is swallowed and an empty
        /// string is returned instead.
        /// </summary>
        private static string ParseToJsonText(object ojb)
        {
            string result = string.Empty;
            try
            {
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                result = serializer.Serialize(ojb);
            }
            catch 
            {
            }
            return result;
        }
        /// <summary>
        /// Rewrites a numeric string with four decimal places and comma thousands grouping. A fresh
        /// NumberFormatInfo is used, so the server culture does not change the output. "1234.5"
        /// becomes "1,234.5000" and "0.25" becomes "0.2500". Null, empty or exactly "0" returns
        /// "0", while "0.0" still becomes "0.0000". Non-numeric text makes double.Parse throw.
        /// </summary>
        private static string ValueToFormat(string value)
        {
            NumberFormatInfo currentInfo = new NumberFormatInfo {PercentDecimalDigits = 2, NumberDecimalDigits = 4};
            if (string.IsNullOrEmpty(value) || value.Equals("0"))
            {
                return "0";
            }
            else
            {
                // Parsing and formatting use the same "." and "," separators, so a value already
                // formatted here parses again and comes out unchanged on later calls.
                return double.Parse(value, currentInfo).ToString("N",currentInfo);
            }
                
        }


        /// <summary>
        /// Copies the typed formula fields into a new Properties dictionary under upper-case keys,
        /// replacing any dictionary already there. Enable flags become "1" or "0". Null or empty
        /// counts as "0"; any other text must be accepted by bool.Parse, so "True" gives "1" and
        /// "yes" throws FormatException. Every other field goes through ValueToFormat.
        /// </summary>
        private FormulaModel SetProperties(FormulaModel model)
        {
            model.Properties = new Dictionary<string,string>();
            model.Properties["PAPERENABLE"] = string.IsNullOrEmpty(model.PaperenAble) ? "0" : bool.Parse(model.PaperenAble) ? "1" : "0";
            model.Properties["PAGEENABLE"] = string.IsNullOrEmpty(model.PageenAble) ? "0" : bool.Parse(model.PageenAble) ? "1" : "0";
            model.Properties["TONERENABLE"] = string.IsNullOrEmpty(model.TonerenAble) ? "0" : bool.Parse(model.TonerenAble) ? "1" : "0";
            model.Properties["DRUMENABLE"] = string.IsNullOrEmpty(model.DrumenAble) ? "0" : bool.Parse(model.DrumenAble) ? "1" : "0";
            model.Properties["BELTFUSERENABLE"] = string.IsNullOrEmpty(model.BeltfuserenAble) ? "0" : bool.Parse(model.BeltfuserenAble) ? "1" : "0";
            model.Properties["STAPLEENABLE"] = string.IsNullOrEmpty(model.StapleenAble) ? "0" : bool.Parse(model.StapleenAble) ? "1" : "0";
            model.Properties["MEDIASIZEENABLE"] = string.IsNullOrEmpty(model.MediasizeenAble) ? "0" : bool.Parse(model.MediasizeenAble) ? "1" : "0";
            model.Properties["MEDIATYPEENABLE"] = string.IsNullOrEmpty(model.MediatypeenAble) ? "0" : bool.Parse(model.MediatypeenAble) ? "1" : "0";
            model.Properties["TRAYENABLE"] = string.IsNullOrEmpty(model.TrayenAble) ? "0" : bool.Parse(model.TrayenAble) ? "1" : "0";
            model.Properties["TONERLIMITENABLE"] = string.IsNullOrEmpty(model.TonerlimitenAble) ? "0" : bool.Parse(model.TonerlimitenAble) ? "1" : "0";
            // Numeric fields are reformatted to four decimals, so a stored "12" reads back through
            // GetProperties as "12.0000", not the original text.
            model.Properties["COLORTONERVALUE"] = ValueToFormat(model.ColortonerValue);
            model.Properties["MONOTONERVALUE"] = ValueToFormat(model.MonotonerValue);
            model.Properties["WHITETONERVALUE"] = ValueToFormat(model.WhitetonerValue);
            model.Properties["CLEARTONERVALUE"] = ValueToFormat(model.CleartonerValue);
            model.Properties["COLORTONERLIMIT"] = ValueToFormat(model.ColortonerLimit); 
            model.Properties["MONOTONERLIMIT"] = ValueToFormat(model.MonotonerLimit); 
            model.Properties["WHITETONERLIMIT"] = ValueToFormat(model.WhitetonerLimit);
            model.Properties["CLEARTONERLIMIT"] = ValueToFormat(model.CleartonerLimit);
            model.Properties["COLORDRUMVALUE"] = ValueToFormat(model.ColordrumValue); 
            model.Properties["MONODRUMVALUE"] =  ValueToFormat(model.MonodrumValue);
            model.Properties["WHITEDRUMVALUE"] = ValueToFormat(model.WhitedrumValue);
            model.Properties["CLEARDRUMVALUE"] = ValueToFormat(model.CleardrumValue);
            model.Properties["BELTVALUE"] = ValueToFormat(model.BeltValue);
            model.Properties["FUSERVALUE"] = ValueToFormat(model.FuserValue);
            model.Properties["PAPER"] = ValueToFormat(model.Paper);
            model.Properties["COLORPAGE"] = ValueToFormat(model.ColorPage);
            model.Properties["MONOPAGE"] = ValueToFormat(model.MonoPage); 
            model.Properties["WHITECLEARPAGE"] = ValueToFormat(model.WhiteclearPage); 
            model.Properties["WHITECLEARONLYPAGE"] = ValueToFormat(model.WhiteclearonlyPage);
            model.Properties["MONOTONERLEVEL0"] = ValueToFormat(model.MonotonerLevel0); 
            model.Properties["MONOTONERLEVEL1"] = ValueToFormat(model.MonotonerLevel1); 
            model.Properties["MONOTONERLEVEL2"] = ValueToFormat(model.MonotonerLevel2); 
            model.Properties["MONOTONERLEVEL3"] = ValueToFormat(model.MonotonerLevel3);  
            model.Properties["MONOTONERLEVEL4"] = ValueToFormat(model.MonotonerLevel4); 
            model.Properties["MONOTONERLEVEL5"] = ValueToFormat(model.MonotonerLevel5); 
            model.Properties["COLORTONERLEVEL0"] = ValueToFormat(model.ColortonerLevel0);
            model.Properties["COLORTONERLEVEL1"] = ValueToFormat(model.ColortonerLevel1); 
            model.Properties["COLORTONERLEVEL2"] = ValueToFormat(model.ColortonerLevel2); 
            model.Properties["COLORTONERLEVEL3"] = ValueToFormat(model.ColortonerLevel3);  
            model.Properties["COLORTONERLEVEL4"] = ValueToFormat(model.ColortonerLevel4); 
            model.Properties["COLORTONERLEVEL5"] = ValueToFormat(model.ColortonerLevel5);  
            model.Properties["WHITETONERLEVEL0"] = ValueToFormat(model.WhitetonerLevel0);
            model.Properties["WHITETONERLEVEL1"] = ValueToFormat(model.WhitetonerLevel1); 
            model.Properties["WHITETONERLEVEL2"] = ValueToFormat(model.WhitetonerLevel2); 
            model.Properties["WHITETONERLEVEL3"] = ValueToFormat(model.WhitetonerLevel3);  
            model.Properties["WHITETONERLEVEL4"] = ValueToFormat(model.WhitetonerLevel4); 
            model.Properties["WHITETONERLEVEL5"] = ValueToFormat(model.WhitetonerLevel5); 
            model.Properties["CLEARTONERLEVEL0"] = ValueToFormat(model.CleartonerLevel0);
            model.Properties["CLEARTONERLEVEL1"] = ValueToFormat(model.CleartonerLevel1);  
            model.Properties["CLEARTONERLEVEL2"] = ValueToFormat(model.CleartonerLevel2);  
            model.Properties["CLEARTONERLEVEL3"] = ValueToFormat(model.CleartonerLevel3);  
            model.Properties["CLEARTONERLEVEL4"] = ValueToFormat(model.CleartonerLevel4); 
            model.Properties["CLEARTONERLEVEL5"] = ValueToFormat(model.CleartonerLevel5);  
            model.Properties["COLORDRUMLEVEL"] = ValueToFormat(model.ColordrumLevel); 
            model.Properties["MONODRUMLEVEL"] = ValueToFormat(model.MonodrumLevel);
            model.Properties["WHITEDRUMLEVEL"] = ValueToFormat(model.WhitedrumLevel); 
            model.Properties["CLEARDRUMLEVEL"] = ValueToFormat(model.CleardrumLevel); 
            model.Properties["BELT"] = ValueToFormat(model.Belt);
            model.Properties["FUSER"] = ValueToFormat(model.Fuser);
            model.Properties["OTHERMEDIASIZE"] = ValueToFormat(model.OthermediaSize);
            model.Properties["ENVELOPE9"] = ValueToFormat(model.Envelope9);
            model.Properties["A4WIDE"] = ValueToFormat(model.A4Wide);
            model.Properties["A4WIDELONGEDGE"] = ValueToFormat(model.A4Widelongedge);
            model.Properties["B6HALF"] = ValueToFormat(model.B6Half);
            model.Properties["OTHERTRAY"] = ValueToFormat(model.Othertray);
            model.Properties["ROLL"] = ValueToFormat(model.Roll);
            model.Properties["FOLD"] = ValueToFormat(model.Fold);
            model.Properties["POSTCARD"] = ValueToFormat(model.Postcard); 
            model.Properties["FINISHER"] = ValueToFormat(model.Finisher);
            return model;
        }
        /// <summary>
        /// Reverses SetProperties by copying dictionary values back into the typed fields, and does
        /// nothing when Properties is null. The ten enable keys are read with the indexer, so each
        /// must be present or KeyNotFoundException is thrown. "0" or empty gives "false", and any
        /// other value, not just "1", gives "true".
        /// </summary>
        private FormulaModel GetProperties(FormulaModel model)
        {
            if (model.Properties != null)
            {
                model.PaperenAble = string.IsNullOrEmpty(model.Properties["PAPERENABLE"]) ? "false" : (model.Properties["PAPERENABLE"] == "0" ? "false" : "true");
                model.PageenAble = string.IsNullOrEmpty(model.Properties["PAGEENABLE"]) ? "false" : (model.Properties["PAGEENABLE"] == "0" ? "false" : "true");
                model.TonerenAble = string.IsNullOrEmpty(model.Properties["TONERENABLE"]) ? "false" : (model.Properties["TONERENABLE"] == "0" ? "false" : "true");
                model.DrumenAble = string.IsNullOrEmpty(model.Properties["DRUMENABLE"]) ? "false" : (model.Properties["DRUMENABLE"] == "0" ? "false" : "true");
                model.BeltfuserenAble = string.IsNullOrEmpty(model.Properties["BELTFUSERENABLE"]) ? "false" : (model.Properties["BELTFUSERENABLE"] == "0" ? "false" : "true");
                model.StapleenAble = string.IsNullOrEmpty(model.Properties["STAPLEENABLE"]) ? "false" : (model.Properties["STAPLEENABLE"] == "0" ? "false" : "true");
                model.MediasizeenAble = string.IsNullOrEmpty(model.Properties["MEDIASIZEENABLE"]) ? "false" : (model.Properties["MEDIASIZEENABLE"] == "0" ? "false" : "true");
                model.MediatypeenAble = string.IsNullOrEmpty(model.Properties["MEDIATYPEENABLE"]) ? "false" : (model.Properties["MEDIATYPEENABLE"] == "0" ? "false" : "true");
                model.TrayenAble = string.IsNullOrEmpty(model.Properties["TRAYENABLE"]) ? "false" : (model.Properties["TRAYENABLE"] == "0" ? "false" : "true");
                model.TonerlimitenAble = string.IsNullOrEmpty(model.Properties["TONERLIMITENABLE"]) ? "false" : (model.Properties["TONERLIMITENABLE"] == "0" ? "false" : "true");
                // The remaining keys are optional. Missing value, level, drum, belt, fuser, paper
                // and finisher entries default to "0". The four limit keys, the four page keys and
                // the media entries from OTHERMEDIASIZE to POSTCARD default to an empty string.
                model.ColortonerValue = model.Properties.ContainsKey("COLORTONERVALUE") ? model.Properties["COLORTONERVALUE"] : "0";
                model.MonotonerValue = model.Properties.ContainsKey("MONOTONERVALUE") ? model.Properties["MONOTONERVALUE"] : "0";
                model.WhitetonerValue = model.Properties.ContainsKey("WHITETONERVALUE") ? model.Properties["WHITETONERVALUE"] : "0";
                model.CleartonerValue = model.Properties.ContainsKey("CLEARTONERVALUE") ? model.Properties["CLEARTONERVALUE"] : "0";
                model.ColortonerLimit = model.Properties.ContainsKey("COLORTONERLIMIT") ? model.Properties["COLORTONERLIMIT"] : "";
                model.MonotonerLimit = model.Properties.ContainsKey("MONOTONERLIMIT") ? model.Properties["MONOTONERLIMIT"] : "";
                model.WhitetonerLimit = model.Properties.ContainsKey("WHITETONERLIMIT") ? model.Properties["WHITETONERLIMIT"] : "";
                model.CleartonerLimit = model.Properties.ContainsKey("CLEARTONERLIMIT") ? model.Properties["CLEARTONERLIMIT"] : "";
                model.ColordrumValue = model.Properties.ContainsKey("COLORDRUMVALUE") ? model.Properties["COLORDRUMVALUE"] : "0";
                model.MonodrumValue = model.Properties.ContainsKey("MONODRUMVALUE") ? model.Properties["MONODRUMVALUE"] : "0";
                model.WhitedrumValue = model.Properties.ContainsKey("WHITEDRUMVALUE") ? model.Properties["WHITEDRUMVALUE"] : "0";
                model.CleardrumValue = model.Properties.ContainsKey("CLEARDRUMVALUE") ? model.Properties["CLEARDRUMVALUE"] : "0";
                model.BeltValue = model.Properties.ContainsKey("BELTVALUE") ? model.Properties["BELTVALUE"] : "0";
                model.FuserValue = model.Properties.ContainsKey("FUSERVALUE") ? model.Properties["FUSERVALUE"] : "0";
                model.Paper = model.Properties.ContainsKey("PAPER") ? model.Properties["PAPER"] : "0";
                model.ColorPage = model.Properties.ContainsKey("COLORPAGE") ? model.Properties["COLORPAGE"] : "";
                model.MonoPage = model.Properties.ContainsKey("MONOPAGE") ? model.Properties["MONOPAGE"] : "";
                model.WhiteclearPage = model.Properties.ContainsKey("WHITECLEARPAGE") ? model.Properties["WHITECLEARPAGE"] : "";
                model.WhiteclearonlyPage = model.Properties.ContainsKey("WHITECLEARONLYPAGE") ? model.Properties["WHITECLEARONLYPAGE"] : "";
                model.MonotonerLevel0 = model.Properties.ContainsKey("MONOTONERLEVEL0") ? model.Properties["MONOTONERLEVEL0"] : "0";
                model.MonotonerLevel1 = model.Properties.ContainsKey("MONOTONERLEVEL1") ? model.Properties["MONOTONERLEVEL1"] : "0";
                model.MonotonerLevel2 = model.Properties.ContainsKey("MONOTONERLEVEL2") ? model.Properties["MONOTONERLEVEL2"] : "0";
                model.MonotonerLevel3 = model.Properties.ContainsKey("MONOTONERLEVEL3") ? model.Properties["MONOTONERLEVEL3"] : "0";
                model.MonotonerLevel4 = model.Properties.ContainsKey("MONOTONERLEVEL4") ? model.Properties["MONOTONERLEVEL4"] : "0";
                model.MonotonerLevel5 = model.Properties.ContainsKey("MONOTONERLEVEL5") ? model.Properties["MONOTONERLEVEL5"] : "0";
                model.ColortonerLevel0 = model.Properties.ContainsKey("COLORTONERLEVEL0") ? model.Properties["COLORTONERLEVEL0"] : "0";
                model.ColortonerLevel1 = model.Properties.ContainsKey("COLORTONERLEVEL1") ? model.Properties["COLORTONERLEVEL1"] : "0";
                model.ColortonerLevel2 = model.Properties.ContainsKey("COLORTONERLEVEL2") ? model.Properties["COLORTONERLEVEL2"] : "0";
                model.ColortonerLevel3 = model.Properties.ContainsKey("COLORTONERLEVEL3") ? model.Properties["COLORTONERLEVEL3"] : "0";
                model.ColortonerLevel4 = model.Properties.ContainsKey("COLORTONERLEVEL4") ? model.Properties["COLORTONERLEVEL4"] : "0";
                model.ColortonerLevel5 = model.Properties.ContainsKey("COLORTONERLEVEL5") ? model.Properties["COLORTONERLEVEL5"] : "0";
                model.WhitetonerLevel0 = model.Properties.ContainsKey("WHITETONERLEVEL0") ? model.Properties["WHITETONERLEVEL0"] : "0";
                model.WhitetonerLevel1 = model.Properties.ContainsKey("WHITETONERLEVEL1") ? model.Properties["WHITETONERLEVEL1"] : "0";
                model.WhitetonerLevel2 = model.Properties.ContainsKey("WHITETONERLEVEL2") ? model.Properties["WHITETONERLEVEL2"] : "0";
                model.WhitetonerLevel3 = model.Properties.ContainsKey("WHITETONERLEVEL3") ? model.Properties["WHITETONERLEVEL3"] : "0";
                model.WhitetonerLevel4 = model.Properties.ContainsKey("WHITETONERLEVEL4") ? model.Properties["WHITETONERLEVEL4"] : "0";
                model.WhitetonerLevel5 = model.Properties.ContainsKey("WHITETONERLEVEL5") ? model.Properties["WHITETONERLEVEL5"] : "0";
                model.CleartonerLevel0 = model.Properties.ContainsKey("CLEARTONERLEVEL0") ? model.Properties["CLEARTONERLEVEL0"] : "0";
                model.CleartonerLevel1 = model.Properties.ContainsKey("CLEARTONERLEVEL1") ? model.Properties["CLEARTONERLEVEL1"] : "0";
                model.CleartonerLevel2 = model.Properties.ContainsKey("CLEARTONERLEVEL2") ? model.Properties["CLEARTONERLEVEL2"] : "0";
                model.CleartonerLevel3 = model.Properties.ContainsKey("CLEARTONERLEVEL3") ? model.Properties["CLEARTONERLEVEL3"] : "0";
                model.CleartonerLevel4 = model.Properties.ContainsKey("CLEARTONERLEVEL4") ? model.Properties["CLEARTONERLEVEL4"] : "0";
                model.CleartonerLevel5 = model.Properties.ContainsKey("CLEARTONERLEVEL5") ? model.Properties["CLEARTONERLEVEL5"] : "0";
                model.ColordrumLevel = model.Properties.ContainsKey("COLORDRUMLEVEL") ? model.Properties["COLORDRUMLEVEL"] : "0";
                model.MonodrumLevel = model.Properties.ContainsKey("MONODRUMLEVEL") ? model.Properties["MONODRUMLEVEL"] : "0";
                model.WhitedrumLevel = model.Properties.ContainsKey("WHITEDRUMLEVEL") ? model.Properties["WHITEDRUMLEVEL"] : "0";
                model.CleardrumLevel = model.Properties.ContainsKey("CLEARDRUMLEVEL") ? model.Properties["CLEARDRUMLEVEL"] : "0";
                model.Belt = model.Properties.ContainsKey("BELT") ? model.Properties["BELT"] : "0";
                model.Fuser = model.Properties.ContainsKey("FUSER") ? model.Properties["FUSER"] : "0";
                model.OthermediaSize = model.Properties.ContainsKey("OTHERMEDIASIZE") ? model.Properties["OTHERMEDIASIZE"] : "";
                model.Envelope9 = model.Properties.ContainsKey("ENVELOPE9") ? model.Properties["ENVELOPE9"] : "";
                model.A4Wide = model.Properties.ContainsKey("A4WIDE") ? model.Properties["A4WIDE"] : "";
                model.A4Widelongedge = model.Properties.ContainsKey("A4WIDELONGEDGE") ? model.Properties["A4WIDELONGEDGE"] : "";
                model.B6Half = model.Properties.ContainsKey("B6HALF") ? model.Properties["B6HALF"] : "";
                model.Othertray = model.Properties.ContainsKey("OTHERTRAY") ? model.Properties["OTHERTRAY"] : "";
                model.Roll = model.Properties.ContainsKey("ROLL") ? model.Properties["ROLL"] : "";
                model.Fold = model.Properties.ContainsKey("FOLD") ? model.Properties["FOLD"] : "";
                model.Postcard = model.Properties.ContainsKey("POSTCARD") ? model.Properties["POSTCARD"] : "";
                model.Finisher = model.Properties.ContainsKey("FINISHER") ? model.Properties["FINISHER"] : "0";
            }
            // Returns the same instance it changed, as SetProperties does, so either call can be
            // used inline.
            return model;
        }
    }
}
