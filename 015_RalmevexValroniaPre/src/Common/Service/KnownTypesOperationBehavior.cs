using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace Ralmevex.Valronia.Pre.Common.Service
{
    /// <summary>
    /// Serialises each operation's parameters and result with a DataContractSerializer that knows the
    /// operation's [ServiceKnownType]s (Mono ignores them). Used on the client (PreService) and the host (BizService).
    /// </summary>
    public class KnownTypesOperationBehavior : IOperationBehavior
    {
        public static void Apply(ServiceEndpoint endpoint)
        {
            foreach (OperationDescription op in endpoint.Contract.Operations)
            {
                if (op.Behaviors.Find<KnownTypesOperationBehavior>() == null)
                {
                    op.Behaviors.Add(new KnownTypesOperationBehavior());
                }
            }
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
            clientOperation.Formatter = new Formatter(operationDescription);
            clientOperation.SerializeRequest = true;
            clientOperation.DeserializeReply = true;
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            dispatchOperation.Formatter = new Formatter(operationDescription);
            dispatchOperation.DeserializeRequest = true;
            dispatchOperation.SerializeReply = true;
        }

        public void Validate(OperationDescription operationDescription)
        {
        }

        private class Formatter : IClientMessageFormatter, IDispatchMessageFormatter
        {
            private readonly OperationDescription operation;

            public Formatter(OperationDescription operation)
            {
                this.operation = operation;
            }

            private MessageDescription Request
            {
                get { return operation.Messages[0]; }
            }

            private MessageDescription Reply
            {
                get { return operation.Messages.Count > 1 ? operation.Messages[1] : null; }
            }

            private DataContractSerializer GetSerializer(MessagePartDescription part)
            {
                return new DataContractSerializer(part.Type, part.Name, part.Namespace ?? "", operation.KnownTypes);
            }

            public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
            {
                var parts = Request.Body.Parts.Select(part => new KeyValuePair<MessagePartDescription, object>(part, parameters[part.Index]));
                return Message.CreateMessage(messageVersion, Request.Action, new Body(this, Request.Body, parts));
            }

            public object DeserializeReply(Message message, object[] parameters)
            {
                object result = null;
                Read(message, Reply.Body, Reply.Body.ReturnValue, (part, value) => result = value);
                return result;
            }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                Read(message, Request.Body, null, (part, value) => parameters[part.Index] = value);
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                var parts = new List<KeyValuePair<MessagePartDescription, object>>();
                if (Reply.Body.ReturnValue != null && Reply.Body.ReturnValue.Type != typeof(void))
                {
                    parts.Add(new KeyValuePair<MessagePartDescription, object>(Reply.Body.ReturnValue, result));
                }
                return Message.CreateMessage(messageVersion, Reply.Action, new Body(this, Reply.Body, parts));
            }

            private void Read(Message message, MessageBodyDescription body, MessagePartDescription returnPart, Action<MessagePartDescription, object> store)
            {
                if (message.IsEmpty)
                {
                    return;
                }
                XmlDictionaryReader reader = message.GetReaderAtBodyContents();
                bool wrapped = body.WrapperName != null;
                if (wrapped)
                {
                    if (reader.IsEmptyElement)
                    {
                        return;
                    }
                    reader.ReadStartElement(body.WrapperName, body.WrapperNamespace ?? "");
                }
                var parts = new List<MessagePartDescription>();
                if (returnPart != null && returnPart.Type != typeof(void))
                {
                    parts.Add(returnPart);
                }
                parts.AddRange(body.Parts);
                foreach (MessagePartDescription part in parts)
                {
                    reader.MoveToContent();
                    if (reader.IsStartElement(part.Name, part.Namespace ?? ""))
                    {
                        store(part, GetSerializer(part).ReadObject(reader, false));
                    }
                }
            }

            private class Body : BodyWriter
            {
                private readonly Formatter formatter;
                private readonly MessageBodyDescription body;
                private readonly List<KeyValuePair<MessagePartDescription, object>> parts;

                public Body(Formatter formatter, MessageBodyDescription body, IEnumerable<KeyValuePair<MessagePartDescription, object>> parts)
                    : base(true)
                {
                    this.formatter = formatter;
                    this.body = body;
                    this.parts = parts.ToList();
                }

                protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
                {
                    if (body.WrapperName != null)
                    {
                        writer.WriteStartElement(body.WrapperName, body.WrapperNamespace ?? "");
                    }
                    foreach (var part in parts)
                    {
                        formatter.GetSerializer(part.Key).WriteObject(writer, part.Value);
                    }
                    if (body.WrapperName != null)
                    {
                        writer.WriteEndElement();
                    }
                }
            }
        }
    }
}
