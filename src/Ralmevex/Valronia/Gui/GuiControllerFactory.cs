/*
 * Builds each controller through the default MVC factory, then fills its service properties from a
 * fixed map of interface types to implementation types. Only properties that are writable, whose
 * declared type is exactly a key in the map, and that are still null get a new instance, so values
 * set in a controller's constructor are kept. Each filled property gets its own fresh instance,
 * created through the implementation's parameterless constructor.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Routing;

namespace Ralmevex.Valronia.Gui
{
    /// <summary>
    /// コントローラを作成し、未設定のサービスプロパティに実装を設定する
    /// </summary>
    public class GuiControllerFactory : DefaultControllerFactory
    {
        // サービスのインターフェイス → 実装
        private static readonly Dictionary<Type, Type> services = new Dictionary<Type, Type>
            {
                { typeof(Services.Interface.IUserService), typeof(Services.Interface.UserService) },
                { typeof(Services.Interface.IGetSystemSetting), typeof(Services.User.SystemSetting) },
                { typeof(Services.Interface.IOptionService), typeof(Services.Option.OptionService) },
                { typeof(Models.ILoginService), typeof(Services.User.LoginService) },
                { typeof(Services.Interface.IAgentDataService), typeof(Services.AgentData.AgentDataService) },
                { typeof(Services.Printer.Interface.IPrinterAccessController), typeof(Services.Printer.PrinterAccessController) },
                { typeof(Services.Interface.IEditPrinterInfoService), typeof(Services.Interface.EditPrinterInfoService) },
                { typeof(Services.Interface.IPrinterGroupService), typeof(Services.Printer.Interface.PrinterGroupService) },
                { typeof(Services.Report.Interface.IPrinterInfoReportService), typeof(Services.Report.PrinterInfoReportService) },
                { typeof(Services.Interface.IPrinterListService), typeof(Services.Printer.PrinterListService) },
                { typeof(Services.Interface.IPrinterMapService), typeof(Services.Printer.PrinterMapService) },
                { typeof(Services.Interface.IAddPrinterToGroupService), typeof(Services.Printer.AddPrinterToGroupService) },
                { typeof(Services.Interface.ICustomizeService), typeof(Services.Printer.CustomizeService) },
                { typeof(Services.Printer.Interface.IJobAccountEdit), typeof(Services.Printer.JobAccountService) },
                { typeof(Services.Report.Interface.ISchedulerService), typeof(Services.Report.SchedulerService) },
                { typeof(Services.User.Interface.IUserAccessControlService), typeof(Services.User.UserAccessControlService) },
                { typeof(Services.User.Interface.IUserUsageService), typeof(Services.User.UsageService) }
            };

        public override IController CreateController(RequestContext requestContext, string controllerName)
        {
            // The base factory resolves the controller type from controllerName and creates it.
            IController controller = base.CreateController(requestContext, controllerName);
            // GetProperties returns only public properties, so non-public service members stay
            // unset.
            foreach (var property in controller.GetType().GetProperties())
            {
                Type implementation;
                // The conditions short-circuit in this order, so GetValue runs only for mapped
                // types. A property typed as an implementation or a derived interface is not a key
                // and is skipped.
                if (property.CanWrite && services.TryGetValue(property.PropertyType, out implementation) && property.GetValue(controller, null) == null)
                {
                    // Activator.CreateInstance needs a public parameterless constructor on the
                    // implementation and throws otherwise.
                    property.SetValue(controller, Activator.CreateInstance(implementation), null);
                }
            }
            return controller;
        }
    }
}
