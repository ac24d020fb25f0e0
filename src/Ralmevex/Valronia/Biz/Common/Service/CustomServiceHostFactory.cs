/*
 * Builds WCF service hosts from a service type name. The type is resolved and a ServiceHost is
 * created for it. Each ServiceBehaviorAttribute in the host description gets a larger object-graph
 * cap, and HTTP GET metadata is enabled with a "mex" endpoint. One service endpoint is then added
 * on the first base address, using the WSHttpBinding built by GetBinding. A type name that does
 * not resolve raises a fatal GaiaException instead of returning a host.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Description;
using System.Text;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Linq;

namespace Ralmevex.Valronia.Biz.Common.Service
{
    public class CustomServiceHostFactory : ServiceHostFactoryBase
    {
        /// <summary>
        /// 创建对象
        /// </summary>
        /// <param name="constructorString">服务类型名</param>
        /// <param name="baseAddresses">传输地址</param>
        public override ServiceHostBase CreateServiceHost(string constructorString, Uri[] baseAddresses)
        {
            // Type.GetType returns null for a name it cannot resolve, and that leads to the
            // exception branch. A type outside the calling assembly and mscorlib needs an
            // assembly-qualified name.
            var type = Type.GetType(constructorString);
            if (type != null)
            {
                var host = new ServiceHost(type, baseAddresses);                
                var smb = new ServiceMetadataBehavior
                {
                    HttpGetEnabled = true
                };

                //大数据服务的拦截
                foreach (var serviceBehaviorAttribute in host.Description.Behaviors.OfType<ServiceBehaviorAttribute>())
                {
                    // Allows up to 65536000 objects to be serialized per message. If the
                    // description holds no ServiceBehaviorAttribute, the loop changes nothing.
                    serviceBehaviorAttribute.MaxItemsInObjectGraph = 65536000;
                }

                host.Description.Behaviors.Add(smb);
                // "mex" is a relative address, so it resolves against the http base address in
                // baseAddresses. WCF rejects the endpoint if no such base address exists.
                host.AddServiceEndpoint(typeof(IMetadataExchange), MetadataExchangeBindings.CreateMexHttpBinding(), "mex");
                // The contract is the type itself when it carries [ServiceContract] directly,
                // since inherited attributes are not checked. Otherwise it is the first interface
                // with that attribute, and failing that the type itself. For example,
                // DiscoveryServiceAction is attributed on the class, so the class is its own
                // contract.
                var contract = type.IsDefined(typeof(ServiceContractAttribute), false)
                    ? type
                    : type.GetInterfaces().FirstOrDefault(i => i.IsDefined(typeof(ServiceContractAttribute), false)) ?? type;
                // The endpoint sits on baseAddresses[0], so an empty array throws
                // IndexOutOfRangeException. Because the binding is WSHttpBinding, that address
                // must use http or https.
                host.AddServiceEndpoint(contract, GetBinding(), baseAddresses[0]);

                return host;
            }
            else
            {
                throw new GaiaException(constructorString + ": is Not Exist Type", GaiaError.ReadWriteErr, GaiaLevel.Fatal);
            }
        }

        /// <summary>
        /// 生成一个协议WSHttpBinding
        /// </summary>
        protected WSHttpBinding GetBinding()
        {
            // A new binding is built on each call. Receive and send timeouts are unbounded and
            // messages may reach Int32.MaxValue bytes. Message security uses Windows credentials.
            // The reliable-session settings only apply if the session is enabled, and Enabled
            // keeps its default here.
            return new WSHttpBinding()
            {
                CloseTimeout = new TimeSpan(0, 0, 59, 0), //59分钟连接中断
                OpenTimeout = new TimeSpan(0, 0, 59, 0),
                ReceiveTimeout = TimeSpan.MaxValue, //接收时间更改成无限制
                SendTimeout = TimeSpan.MaxValue,
                BypassProxyOnLocal = false,
                TransactionFlow = false,
                HostNameComparisonMode = HostNameComparisonMode.StrongWildcard,
                MaxBufferPoolSize = 524288,
                MaxReceivedMessageSize = Int32.MaxValue, //不限制返回数据量
                MessageEncoding = WSMessageEncoding.Text,
                TextEncoding = Encoding.UTF8,
                UseDefaultWebProxy = true,
                //大数据请求，解决："Maximum string content length quota (8192) has been exceeded while reading XML data"
                //这是因为msg的 String 里面得数据过大，默认值是'8192'['8KB']，这里放到最大。同时因为是XML格式，最大的'Array'数据量也是'16384'['16KB']，也需要修改
                ReaderQuotas = new XmlDictionaryReaderQuotas
                {
                    MaxDepth = int.MaxValue, //设定XML的最大深度
                    MaxStringContentLength = int.MaxValue, //字符串最大限制
                    MaxArrayLength = int.MaxValue, //数值最大的限制
                    MaxBytesPerRead = int.MaxValue, //每次Read的时候最大值
                    MaxNameTableCharCount = int.MaxValue //最大Char数量
                },
                ReliableSession = new OptionalReliableSession
                {
                    Ordered = true,
                    InactivityTimeout = TimeSpan.MaxValue
                },
                Security = new WSHttpSecurity
                {
                    Mode = SecurityMode.Message,
                    Message = new NonDualMessageSecurityOverHttp
                    {
                        ClientCredentialType = MessageCredentialType.Windows,
                        NegotiateServiceCredential = true,
                        AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default
                    }
                }
            };
        }

        /// <summary>
        /// Each call creates a separate factory, and nothing is shared between the instances.
        /// </summary>
        public static CustomServiceHostFactory GetInstance()
        {
            return new CustomServiceHostFactory();
        }
    }
}
