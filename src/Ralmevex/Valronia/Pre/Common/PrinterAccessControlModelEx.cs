/*
 * Converts a printer access-control model between its Biz form and its Gui form, in both
 * directions, as extension methods. Each direction copies the scalar settings straight across,
 * starts every child list empty and the LDAP setup as a fresh default object, then fills the lists
 * by calling the matching ToGuiModel or ToBizModel on each child item. A null child list in the
 * source therefore gives an empty list, not null, in the result. The four access-control tables
 * are copied as they stand, not converted.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Gui.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class PrinterAccessControlModelEx
    {
        /// <summary>
        /// obj must not be null: the object initializer reads its properties at once and would
        /// throw NullReferenceException. Child items are converted one by one into list instances
        /// created here.
        /// </summary>
        public static PrinterAccessControlModel ToGuiModel(this Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel obj)
        {
            // The child lists and GuestPermissionModel are created here so the loops below can
            // call Add without null checks; LdapauthsetupModel starts as an empty default and is
            // replaced only when the source has one.
            var m = new Ralmevex.Valronia.Gui.Models.PrinterAccessControlModel
                        {
                            ConnetFlagKey = obj.ConnetFlagKey,
                            IsPasswordExtendFromGroup = obj.IsPasswordExtendFromGroup,
                            ObjectType = obj.ObjectType,
                            ObjectID = obj.ObjectID,
                            PrintControl = obj.PrintControl,
                            PrintPolicy = obj.PrintPolicy,
                            PanelAccessControl = obj.PanelAccessControl,
                            PanelAuthMethod = obj.PanelAuthMethod,
                            AccessControlMode = obj.AccessControlMode,
                            ServerID = obj.ServerID,
                            Transmitcardtable = obj.Transmitcardtable,
                            Cardsecondauthable = obj.Cardsecondauthable,
                            DevicePassword = obj.DevicePassword,
                            NamePins = obj.NamePins,
                            JobaccountMode = obj.JobaccountMode,
                            SelectCostName = obj.SelectCostName,
                            UserAccessControlModels = new List<UserAccessControlModel>(),
                            AppAccessControlModels = new List<AppAccessControlModel>(),
                            DocAccessControlModels = new List<DocAccessControlModel>(),
                            HostAccessControlModels = new List<HostAccessControlModel>(),
                            RoleAccessControlModels = new List<RoleAccessControlModel>(),
                            Guestenable = obj.Guestenable,
                            SupportedpermissionList = obj.SupportedpermissionList,
                            LdapauthsetupModel = new LdapauthsetupModel(),
                            EmailPrint = obj.EmailPrint,
                            GoogleCloudPrint = obj.GoogleCloudPrint,
                            GuestPermissionModel = new List<GuestPermissionModel>()
                        };

            #region UserAccessControlModelsEx secton

            // Each source list is skipped when null, leaving the empty list from the initializer.
            // Example: a source with UserAccessControlModels null and three AppAccessControlModels
            // gives an empty User list and an App list of three converted items, in source order.
            if (obj.UserAccessControlModels != null)
            {
                foreach (var x in obj.UserAccessControlModels)
                {
                    // Item conversion goes through the child type's own ToGuiModel extension, so
                    // changes to child fields belong there, not here.
                    m.UserAccessControlModels.Add(x.ToGuiModel());
                }
            }

            if (obj.AppAccessControlModels != null)
            {
                foreach (var x in obj.AppAccessControlModels)
                {
                    m.AppAccessControlModels.Add(x.ToGuiModel());
                }
            }

            if (obj.DocAccessControlModels != null)
            {
                foreach (var x in obj.DocAccessControlModels)
                {
                    m.DocAccessControlModels.Add(x.ToGuiModel());
                }
            }

            if (obj.HostAccessControlModels != null)
            {
                foreach (var x in obj.HostAccessControlModels)
                {
                    m.HostAccessControlModels.Add(x.ToGuiModel());
                }
            }

            // The tables are assigned directly rather than rebuilt item by item, unlike the lists
            // above.
            m.UserAccessControlTable = obj.UserAccessControlTable;
            m.AppAccessControlTable = obj.AppAccessControlTable;
            m.DocAccessControlTable = obj.DocAccessControlTable;
            m.HostAccessControlTable = obj.HostAccessControlTable;

            // These settings are set after the initializer; SelectCostName is assigned again here
            // from the same source value, so the result is unchanged.
            m.Logfullmode = obj.Logfullmode;
            m.UserAlert = obj.UserAlert;
            m.SelectCostName = obj.SelectCostName;
            m.UserConfirmMsgFlag = obj.UserConfirmMsgFlag;
            m.VelrotroUser = obj.VelrotroUser;
            m.LogFullModeFlag = obj.LogFullModeFlag;
            m.ClearAccess = obj.ClearAccess;
            m.HavePrinterAccess = obj.HavePrinterAccess;
            m.JobAccountOffFlag = obj.JobAccountOffFlag;

            #endregion UserAccessControlModelsEx secton

            #region RoleAccessControlModels section

            if (obj.RoleAccessControlModels != null)
            {
                foreach (var x in obj.RoleAccessControlModels)
                {
                    m.RoleAccessControlModels.Add(x.ToGuiModel());
                }
            }

            // Without a source LDAP setup the result keeps the default instance from the
            // initializer, so callers can read LdapauthsetupModel without a null check.
            if (obj.LdapauthsetupModel != null)
            {
                m.LdapauthsetupModel = obj.LdapauthsetupModel.ToGuiModel();
            }

            if (obj.GuestPermissionModel != null)
            {
                foreach (var x in obj.GuestPermissionModel)
                {
                    m.GuestPermissionModel.Add(x.ToGuiModel());
                }
            }
            // isModelNull is a plain copy, set after all children, and does not depend on whether
            // any list was null.
            m.isModelNull = obj.isModelNull;

            #endregion RoleAccessControlModels section

            return m;
        }

        /// <summary>
        /// Mirror of ToGuiModel for the Gui-to-Biz direction: same null rule on obj, same
        /// empty-list defaults, and each child goes through its own ToBizModel. The set of copied
        /// properties is not identical to ToGuiModel's, so a field added to both models needs its
        /// own line in each method.
        /// </summary>
        public static Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel ToBizModel(this PrinterAccessControlModel obj)
        {
            // Biz-typed lists are created here because the Gui and Biz child types are separate
            // classes with the same names; the loops below convert each item across.
            var m = new Ralmevex.Valronia.Biz.Models.PrinterAccessControlModel
            {
                ObjectType = obj.ObjectType,
                ObjectID = obj.ObjectID,
                PrintControl = obj.PrintControl,
                PrintPolicy = obj.PrintPolicy,
                PanelAccessControl = obj.PanelAccessControl,
                PanelAuthMethod = obj.PanelAuthMethod,
                AccessControlMode = obj.AccessControlMode,
                JobaccountMode = obj.JobaccountMode,
                ServerID = obj.ServerID,
                Transmitcardtable = obj.Transmitcardtable,
                Cardsecondauthable = obj.Cardsecondauthable,
                NamePins = obj.NamePins,
                DevicePassword = obj.DevicePassword,
                UserAccessControlModels = new List<Ralmevex.Valronia.Biz.Models.UserAccessControlModel>(),
                AppAccessControlModels = new List<Ralmevex.Valronia.Biz.Models.AppAccessControlModel>(),
                DocAccessControlModels = new List<Ralmevex.Valronia.Biz.Models.DocAccessControlModel>(),
                HostAccessControlModels = new List<Ralmevex.Valronia.Biz.Models.HostAccessControlModel>(),
                RoleAccessControlModels = new List<Ralmevex.Valronia.Biz.Models.RoleAccessControlModel>(),
                Guestenable = obj.Guestenable,
                SupportedpermissionList = obj.SupportedpermissionList,
                LdapauthsetupModel = new Ralmevex.Valronia.Biz.Models.LdapauthsetupModel(),
                EmailPrint = obj.EmailPrint,
                GoogleCloudPrint = obj.GoogleCloudPrint,
                GuestPermissionModel = new List<Ralmevex.Valronia.Biz.Models.GuestPermissionModel>(),
                IsPasswordExtendFromGroup = obj.IsPasswordExtendFromGroup,
                ConnetFlagKey = obj.ConnetFlagKey,
            };

            #region UserAccessControlModelsEx secton

            // A null Gui list and an empty Gui list both end as an empty Biz list, so the Biz side
            // cannot tell the two apart.
            if (obj.UserAccessControlModels != null)
            {
                foreach (var x in obj.UserAccessControlModels)
                {
                    m.UserAccessControlModels.Add(x.ToBizModel());
                }
            }

            if (obj.AppAccessControlModels != null)
            {
                foreach (var x in obj.AppAccessControlModels)
                {
                    m.AppAccessControlModels.Add(x.ToBizModel());
                }
            }

            if (obj.DocAccessControlModels != null)
            {
                foreach (var x in obj.DocAccessControlModels)
                {
                    m.DocAccessControlModels.Add(x.ToBizModel());
                }
            }

            if (obj.HostAccessControlModels != null)
            {
                foreach (var x in obj.HostAccessControlModels)
                {
                    m.HostAccessControlModels.Add(x.ToBizModel());
                }
            }

            m.UserAccessControlTable = obj.UserAccessControlTable;
            m.AppAccessControlTable = obj.AppAccessControlTable;
            m.DocAccessControlTable = obj.DocAccessControlTable;
            m.HostAccessControlTable = obj.HostAccessControlTable;

            m.Logfullmode = obj.Logfullmode;
            m.UserAlert = obj.UserAlert;
            m.SelectCostName = obj.SelectCostName;
            m.UserConfirmMsgFlag = obj.UserConfirmMsgFlag;
            m.VelrotroUser = obj.VelrotroUser;
            m.LogFullModeFlag = obj.LogFullModeFlag;
            m.ClearAccess = obj.ClearAccess;
            m.HavePrinterAccess = obj.HavePrinterAccess;
            m.JobAccountOffFlag = obj.JobAccountOffFlag;

            #endregion UserAccessControlModelsEx secton

            #region RoleAccessControlModels section

            if (obj.RoleAccessControlModels != null)
            {
                foreach (var x in obj.RoleAccessControlModels)
                {
                    m.RoleAccessControlModels.Add(x.ToBizModel());
                }
            }

            // A null Gui LDAP setup leaves the fresh Biz default in place rather than null.
            if (obj.LdapauthsetupModel != null)
            {
                m.LdapauthsetupModel = obj.LdapauthsetupModel.ToBizModel();
            }

            // Guest permissions follow the same rule: null gives an empty list, otherwise each
            // entry is converted in order.
            if (obj.GuestPermissionModel != null)
            {
                foreach (var x in obj.GuestPermissionModel)
                {
                    m.GuestPermissionModel.Add(x.ToBizModel());
                }
            }

            #endregion RoleAccessControlModels section

            // The returned object shares none of the list instances created above with obj, while
            // scalar and table values are the values read from it.
            return m;
        }
    }
}
