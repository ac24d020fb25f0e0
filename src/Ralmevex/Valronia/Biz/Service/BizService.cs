/*
 * Base for hosting one WCF service. A subclass names the implementation type through
 * GetActionType. Start publishes it as an ASP.NET route when any route is already registered;
 * otherwise it self-hosts a ServiceHost at an address built from IP, Port and the class name. The
 * self-hosted path adds a metadata endpoint and a WSHttpBinding whose timeouts come from system
 * settings. IP and Port must be set before Start, and Dispose closes the host only when one was
 * opened.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.Service;
using Ralmevex.Valronia.Biz.Common.Setting;
using System.Web.Routing;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// BizService抽象类
    /// </summary>
    public abstract class BizService : IDisposable
    {
        private ServiceHost hostBiz;

        #region Public Properties

        /// <summary>
        /// IP
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// Port
        /// </summary>
        public string Port { get; set; }


        #endregion

        #region Constructor

        /// <summary>
        /// BizService构造函数
        /// </summary>
        protected BizService()
        {
            //wcf服务名初始化
            String[] serviceName = this.GetType().ToString().Split('.');
            // Name is the last dot-separated part of the runtime type name, e.g.
            // Ralmevex.Valronia.Biz.Service.JobAccountService gives JobAccountService; it forms
            // both the route and the endpoint path.
            this.Name = serviceName[serviceName.Length - 1];
        }

        /// <summary>
        /// 获取服务实现类型
        /// </summary>
        /// <returns>服务实现类型</returns>
        protected abstract Type GetActionType();

        #endregion

        public String Name { get; protected set; }

        protected void Init()
        {
            if (RouteTable.Routes.Count != 0)//Roules不为空则走web iis访问
            {
                RouteTable.Routes.Add(new ServiceRoute("GaiaService/" + this.Name, CustomServiceHostFactory.GetInstance(), this.GetActionType()));
                // On the routed path no ServiceHost is created, so hostBiz stays null and Dispose
                // has nothing to close.
                return;
            }

            hostBiz = new ServiceHost(GetActionType(), new[] { new Uri(this.GetEndpointAddress()) });
            var metadata = new ServiceMetadataBehavior { HttpGetEnabled = true };

            //设置数据行容量
            foreach (var beh in hostBiz.Description.Behaviors.OfType<ServiceBehaviorAttribute>()) 
            {
                // Raises the object-graph limit to 65536000 items on each ServiceBehaviorAttribute
                // already in the description, so large results can be serialized.
                beh.MaxItemsInObjectGraph = 65536000;
            }

            hostBiz.Description.Behaviors.Add(metadata);
            // The relative address "mex" resolves against the base address, giving
            // .../GaiaService/Name/mex.
            hostBiz.AddServiceEndpoint(
                        typeof(IMetadataExchange),
                        MetadataExchangeBindings.CreateMexHttpBinding(),
                        "mex");

            var endpoint = hostBiz.AddServiceEndpoint(GetActionType(), GetBinding(), this.GetEndpointAddress());
            // Applied before Open because WCF does not accept description changes once the host is
            // open.
            KnownTypesOperationBehavior.Apply(endpoint, 65536000);
            hostBiz.Open();
        }
      

        protected WSHttpBinding GetBinding()
        {
            var setting = SettingFactory.GetInstance().GetComponent();

            // Settings are read as minutes, with 10 used when a setting is missing, e.g. "10"
            // becomes a 10-minute timeout; a non-numeric value throws FormatException.
            int recvTimeout = int.Parse(setting.GetSystemSetting("ReceiveTimeout") ?? "10");
            int sndTimeout = int.Parse(setting.GetSystemSetting("SendTimeout") ?? "10");

            // Open and close wait one minute and reliable-session inactivity is 59 minutes;
            // messages may reach int.MaxValue bytes and are sent as UTF-8 text with security off.
            return new WSHttpBinding
            {
                CloseTimeout = new TimeSpan(0, 0, 1, 0),
                OpenTimeout = new TimeSpan(0, 0, 1, 0),
                ReceiveTimeout = new TimeSpan(0, 0, recvTimeout, 0),
                SendTimeout = new TimeSpan(0, 0, sndTimeout, 0),
                BypassProxyOnLocal = false,
                TransactionFlow = false,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxBufferPoolSize = 0x80000,
                MaxReceivedMessageSize = int.MaxValue,
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                UseDefaultWebProxy = true,
                ReaderQuotas = new XmlDictionaryReaderQuotas
                {
                    MaxDepth = int.MaxValue,
                    MaxStringContentLength = int.MaxValue,
                    MaxArrayLength = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxNameTableCharCount = int.MaxValue
                },
                ReliableSession =
                {
                    Ordered = true,
                    InactivityTimeout = new TimeSpan(0, 0, 59, 0)
                },
                Security = { Mode = SecurityMode.None }
            };
        }

        protected string GetEndpointAddress()
        {
            string address = string.Format("http://{0}:{1}", this.IP, this.Port);

            return string.Format("{0}/GaiaService/{1}", address, this.Name);
        }

        public void Dispose()
        {
            if (hostBiz != null)
            {
                hostBiz.Close();
            }
        }

        public void Start()
        {
            this.Init();
        }
    }
}
