/*
 * Base class for the presentation-side WCF proxies: the constructor sets Name to the last
 * dot-separated segment of the runtime type name and then runs the subclass's Init. Each subclass
 * shown here builds its client in Init from GetBinding and GetEndpointAddress. GetEndpointAddress
 * finds the server URL by matching Name against the configured service entries, so a subclass's
 * class name must equal its configuration entry name and also forms the remote path segment.
 * Timeouts come from the WCF configuration controller; every other binding setting is fixed here.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml;

namespace Ralmevex.Valronia.Pre.Common.Service
{
    public abstract class PreService : IDisposable
    {
        protected PreService()
        {
            // Example: type Ralmevex.Valronia.Pre.Service.UserService splits into five parts, and
            // Name becomes UserService.
            string[] typeNameParts = GetType().ToString().Split('.');
            Name = typeNameParts[typeNameParts.Length - 1];
            // Init is a virtual call made from the base constructor, so it runs after Name is set
            // but before any subclass constructor body.
            Init();
        }

        public string Name { get; protected set; }

        #region ABSTRACT

        protected abstract void Init();

        public abstract void Dispose();

        #endregion

        #region PROTECTED

        protected WSHttpBinding GetBinding()
        {
            Pre.Service.PreWCFConfigController pm = Pre.Service.PreWCFConfigController.GetInstance();
            // Config values are whole minutes because they fill the minutes slot of TimeSpan; a
            // missing key defaults to 10, while a non-numeric value makes int.Parse throw, and the
            // proxy cannot be built.
            int receiveTimeout = int.Parse(pm.GetPreWCFConfig("ReceiveTimeout") ?? "10");
            int sendTimeout = int.Parse(pm.GetPreWCFConfig("SendTimeout") ?? "10");

            return new WSHttpBinding
                       {
                           CloseTimeout = new TimeSpan(0, 0, 10, 0),
                           OpenTimeout = new TimeSpan(0, 0, 10, 0),
                           ReceiveTimeout = new TimeSpan(0, 0, receiveTimeout, 0),
                           SendTimeout = new TimeSpan(0, 0, sendTimeout, 0),
                           BypassProxyOnLocal = false,
                           TransactionFlow = false,
                           HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                           MaxBufferPoolSize = 524288,
                           MaxReceivedMessageSize = 2147483647,
                           MessageEncoding = WSMessageEncoding.Text,
                           TextEncoding = Encoding.UTF8,
                           UseDefaultWebProxy = true,
                           ReaderQuotas = new XmlDictionaryReaderQuotas
                                              {
                                                  MaxDepth = Int32.MaxValue,
                                                  MaxStringContentLength = Int32.MaxValue,
                                                  MaxArrayLength = Int32.MaxValue,
                                                  MaxBytesPerRead = Int32.MaxValue,
                                                  MaxNameTableCharCount = Int32.MaxValue
                                              },
                           ReliableSession =
                                                 {
                                                     Ordered = true,
                                                     InactivityTimeout = new TimeSpan(0, 0, 59, 0)
                                                 },
                           Security =
                                   {
                                       Mode = SecurityMode.None
                                   }
                       };
        }

        protected EndpointAddress GetEndpointAddress()
        {
            // If no configured entry matches Name, GetProperty returns null, and the address
            // begins directly with /GaiaService/.
            return new EndpointAddress(this.GetProperty("ServerURL") + "/GaiaService/" + this.Name);
        }

        #endregion

        #region PRIVATE

        private string GetProperty(string key)
        {
            var configurations = Pre.Service.PreConfigurationController.GetInstance().GetServiceConfiguration();
            return configurations.Where(config => config.Name == Name).Select(config => config.GetProperty(key)).FirstOrDefault();
        }

        #endregion
    }
}
