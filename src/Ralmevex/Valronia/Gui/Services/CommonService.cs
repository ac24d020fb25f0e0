using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Web;

namespace Ralmevex.Valronia.Gui.Services
{
    public class CommonService : System.IDisposable
    {
        protected CompositionContainer container;
        /// <summary>
        /// Shared by all instances: the WCF client services of Ralmevex.Valronia.Pre. A catalog over the bin folder would fail on Mono
        /// as soon as one type of the library cannot be loaded there.
        /// </summary>
        private static readonly TypeCatalog catalog = new TypeCatalog(
            typeof(Pre.Service.UserService), typeof(Pre.Service.PrinterService), typeof(Pre.Service.ReportService),
            typeof(Pre.Service.OptionService), typeof(Pre.Service.SchedulerService), typeof(biz.Pre.Service.AccessControlService),
            typeof(Pre.Service.JobAccountService), typeof(Pre.Service.SystemSettingService), typeof(Pre.Service.SessionService),
            typeof(Pre.Service.AggregateService), typeof(Pre.Service.CollectService), typeof(Pre.Service.DiscoveryService),
            typeof(Pre.Service.RefreshService), typeof(Pre.Service.AgentDataServer));
        public CommonService()
        {
            container = new CompositionContainer(catalog);
            // Fills this instance's imports from the bin folder's parts.
            System.ComponentModel.Composition.AttributedModelServices.ComposeParts(container, this);
        }

        ~CommonService()
        {
            // A faulted channel's Close throws here on the finalizer thread, which would end the process.
            try
            {
                Dispose();
            }
            catch
            {
            }
        }
        public void Dispose()
        {
            container.Dispose();
        }
    }
}
