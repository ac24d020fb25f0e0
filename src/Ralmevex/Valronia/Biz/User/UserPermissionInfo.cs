/*
 * Holds a service name and an execution time window for one user permission, serialized through
 * its three data members. The ServiceName setter rejects null or empty input with a GaiaException,
 * and GetServiceName throws likewise while the name is unset, as on a new instance.
 */
using System;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.User;

namespace Ralmevex.Valronia.Biz.User
{
    [DataContract]
    public class UserPermissionInfo : IUserPermissionInfo
    {
        /// <summary>
        /// Deserialization fills this field without the setter, so an empty name comes through and
        /// surfaces only when GetServiceName is called.
        /// </summary>
        [DataMember]
        private string serviceName;

        /// <summary>
        /// Both times stay DateTime.MinValue until set, and the setters accept any pair of values.
        /// </summary>
        [DataMember]
        private DateTime exeFromTime;

        [DataMember]
        private DateTime exeEndTime;

        public string ServiceName
        {
            get { return serviceName; }
            set 
            {
                if (string.IsNullOrEmpty(value))
                {
                    throw new GaiaException("serviceName is null", GaiaError.ObjectNull, GaiaLevel.Error);
                }
                serviceName = value;
            }
        }
        public DateTime ExeFromTime
        {
            get { return exeFromTime; }
            set {
                exeFromTime = value;
            }
        }

        public DateTime ExeEndTime
        {
            get { return exeEndTime; }
            set {
                exeEndTime = value;
            }
        }

        public DateTime GetExeFromTime()
        {
            return exeFromTime;
        }

        public DateTime GetExeEndTime()
        {
            return exeEndTime;
        }

        public string GetServiceName()
        {
            if (string.IsNullOrEmpty(serviceName))
            {
                // The error code here is InvalidXml, whereas the setter reports ObjectNull.
                throw new GaiaException("serviceName is null", GaiaError.InvalidXml, GaiaLevel.Error);
            }
            return serviceName;
        }
    }
}
