/*
 * Builds the default access-control settings for a printer group and hands them back to the
 * calling action. It reads one of two default-setting XML files, chosen by mode, and parses the
 * root's first child into a PrinterAccessControlModel. If anything fails, it falls back to an
 * empty model. It then sets a confirm-message flag from stored user properties and fills the four
 * display tables through static helpers on GetPrinterAccessControlAction.
 */
using System;
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Models;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.Session;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.User;
using System.IO;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.AccessControl;

namespace Ralmevex.Valronia.Biz.Service.Action.AccessControlAction
{
    public class GetDefaultPrinterGroupAccessControlAction : Action
    {
        private readonly string mode; //OpenApi/Standard
        private readonly string sessionID;
        /// <summary>
        /// Becomes true once a listed user with a PIN has a non-empty stored Paper, Cost or Staple
        /// value. Because it is an instance field, it keeps that value across calls on the same
        /// instance.
        /// </summary>
        private bool userConfirmMsgFlag = false;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="sessionID"></param>
        public GetDefaultPrinterGroupAccessControlAction(string mode, string sessionID)
        {
            this.sessionID = sessionID;
            this.mode = mode;
        }
        public override void DoExecute(Action act)
        {
            PrinterAccessControlModel result = null;
            try
            {
                // The match is case-sensitive, and any other value, including null, loads the
                // non-standard file.
                if (mode == "STANDARD")
                {
                    //从文件夹取回数据
                    XmlDocument doc = new XmlDocument();
                    // The file sits under the directory held by the Gaia.AbsPath system setting.
                    string path = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Printer\GroupMeta\PrinterGroupDefaultSettingOpenAPIStandard.xml");
                    doc.Load(path);
                    XmlElement root = doc.DocumentElement;
                    // Only the root's first child node is parsed. If that node is not an element,
                    // the cast throws and the catch below supplies the empty model.
                    result = Tools.ParseToPrinterAccessControlModelOpenAPIStandard("printergroup", (XmlElement)root.ChildNodes[0]);
                    GetPrinterAccessControlAction.AddDenyPermissionToRole(result);
                }
                else
                {
                    //从文件夹取回数据
                    XmlDocument doc = new XmlDocument();
                    string path = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), @"xml\Printer\GroupMeta\PrinterGroupDefaultSetting.xml");
                    doc.Load(path);
                    XmlElement root = doc.DocumentElement;
                    result = Tools.ParseToPrinterAccessControlModel("printergroup", (XmlElement)root.ChildNodes[0]);
                }
            }
            catch
            {
                // Any failure in reading, loading or parsing lands here, so result is never null
                // below. Every collection is empty but not null, so the code after the catch
                // receives empty input.
                result = new PrinterAccessControlModel()
                {
                    UserAccessControlModels = new List<UserAccessControlModel>(),
                    AppAccessControlModels = new List<AppAccessControlModel>(),
                    DocAccessControlModels = new List<DocAccessControlModel>(),
                    HostAccessControlModels = new List<HostAccessControlModel>(),
                    RoleAccessControlModels = new List<RoleAccessControlModel>(),
                    SupportedpermissionList = new Dictionary<string, string>(),
                    LdapauthsetupModel = new LdapauthsetupModel(),
                    GuestPermissionModel = new List<GuestPermissionModel>(),
                    NamePins = new Dictionary<string, string>()
                };
            }
            ////添加userConfirmMsgFlag，是否勾选了自定义设定的接口
            if (result.UserAccessControlModels != null)
            {
                // A user is looked up only if it has a non-empty PinID and a UserID that parses as
                // an integer. For example, UserID "12" is looked up, while "abc" is skipped.
                foreach (UserAccessControlModel userAccess in result.UserAccessControlModels)
                {
                    if (!userConfirmMsgFlag)
                    {
                        if (!string.IsNullOrEmpty(userAccess.PinID))
                        {
                            int userId = 0;
                            if (Int32.TryParse(userAccess.UserID, out userId))
                            {
                                Dictionary<string, string> userData = AccessControlFactory.GetInstance().GetComponent().GetUserProperty(userId);
                                if (userData != null)
                                {
                                    string paper = userData["Paper"];
                                    string cost = userData["Cost"];
                                    string staple = userData["Staple"];
                                    // One non-empty value is enough. For example, Paper "", Cost
                                    // "5" and Staple "" sets the flag, and the loop stops because
                                    // later users cannot change the outcome.
                                    if (paper != "" || cost != "" || staple != "")
                                    {
                                        userConfirmMsgFlag = true;
                                        //更换标记
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            result.UserConfirmMsgFlag = userConfirmMsgFlag;
            // Every table is built with scope "group", and only the user table also receives mode.
            result.UserAccessControlTable = GetPrinterAccessControlAction.GetUserAccessInfo(result.UserAccessControlModels, "group", mode, sessionID);
            result.AppAccessControlTable = GetPrinterAccessControlAction.GetAppAccessInfo(result.AppAccessControlModels, "group", sessionID);
            result.DocAccessControlTable = GetPrinterAccessControlAction.GetDocAccessInfo(result.DocAccessControlModels, "group", sessionID);
            result.HostAccessControlTable = GetPrinterAccessControlAction.GetHostAccessInfo(result.HostAccessControlModels, "group", sessionID);
            // The model is delivered by storing it on the passed-in action, not by returning it.
            act.SetResult(result);
        }
    }
}
