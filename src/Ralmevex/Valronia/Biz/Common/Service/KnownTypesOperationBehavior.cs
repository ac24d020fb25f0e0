using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Common.Service
{
    /// <summary>
    /// Serializer behavior that hands the operation's known types ([ServiceKnownType] on the
    /// operation and on the contract) to every DataContractSerializer it creates, so interface
    /// typed parameters and results (IUser, IPrinter …) serialize on runtimes that do not apply
    /// the attribute themselves (Mono). Used by the service host (BizService) and the clients.
    /// </summary>
    public class KnownTypesOperationBehavior : DataContractSerializerOperationBehavior
    {
        private readonly List<Type> knownTypes;

        public KnownTypesOperationBehavior(OperationDescription operation)
            : base(operation)
        {
            knownTypes = operation.KnownTypes.ToList();
            MethodInfo method = operation.SyncMethod ?? operation.BeginMethod;
            var attributes = new List<ServiceKnownTypeAttribute>();
            if (method != null)
            {
                attributes.AddRange(method.GetCustomAttributes(typeof(ServiceKnownTypeAttribute), true).Cast<ServiceKnownTypeAttribute>());
            }
            if (operation.DeclaringContract != null && operation.DeclaringContract.ContractType != null)
            {
                attributes.AddRange(operation.DeclaringContract.ContractType.GetCustomAttributes(typeof(ServiceKnownTypeAttribute), true).Cast<ServiceKnownTypeAttribute>());
            }
            foreach (ServiceKnownTypeAttribute attribute in attributes.Where(a => a.Type != null && !knownTypes.Contains(a.Type)))
            {
                knownTypes.Add(attribute.Type);
            }
        }

        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, this.knownTypes.Union(knownTypes ?? new Type[0]),
                MaxItemsInObjectGraph, IgnoreExtensionDataObject, false, DataContractSurrogate);
        }

        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return new DataContractSerializer(type, name, ns, this.knownTypes.Union(knownTypes ?? new Type[0]),
                MaxItemsInObjectGraph, IgnoreExtensionDataObject, false, DataContractSurrogate);
        }

        /// <summary>
        /// Replaces the serializer behavior of every operation of the endpoint's contract, keeping
        /// its MaxItemsInObjectGraph.
        /// </summary>
        public static void Apply(ServiceEndpoint endpoint, int maxItemsInObjectGraph)
        {
            foreach (OperationDescription operation in endpoint.Contract.Operations)
            {
                var existing = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (existing != null)
                {
                    operation.Behaviors.Remove(existing);
                }
                operation.Behaviors.Add(new KnownTypesOperationBehavior(operation) { MaxItemsInObjectGraph = maxItemsInObjectGraph });
            }
        }
    }
}
