/*
 * Carries one inform definition as a data contract whose private fields are serialized directly.
 * It holds ids, mail template and protocol names, target user and group ids, events, an interval,
 * a comment, a counter and a database size. Each public property simply reads or replaces its
 * backing field without any validation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Inform;


namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// DataContractSerializer writes the fields marked DataMember, not the properties, so renaming
    /// a field changes the serialized member name even when the property names stay the same.
    /// </summary>
    [DataContract]
    public class InformEntity
    {
        [DataMember]
        private int _counter = 0;
        [DataMember]
        private string _entityId = string.Empty;
        [DataMember]
        private string _entityType = string.Empty;
        [DataMember]
        private string _mailTemplate = string.Empty;
        [DataMember]
        private string _protocol = string.Empty;
        /// <summary>
        /// The lists start empty, so a newly constructed entity never returns null from Users,
        /// UserGroups or Events unless a setter assigns null. DataContractSerializer does not run
        /// field initializers during deserialization, so a list absent from the data stays null.
        /// </summary>
        [DataMember]
        private List<int> _users = new List<int>();
        [DataMember]
        private List<int> _groups = new List<int>();
        [DataMember]
        private string _comment = string.Empty;
        [DataMember]
        private string _interval = string.Empty;
        [DataMember]
        private List<string> _events = new List<string>();
        [DataMember]
        private string _databasesize = string.Empty;

        public InformEntity()
        { }
 
        public string EntrtyId
        {
            get { return _entityId; }
            set { _entityId = value; }
        }

        public string EntrtyType
        {
            get { return _entityType; }
            set { _entityType = value; }
        }
        
        public string MailTemplate
        {
            get { return _mailTemplate; }
            set { _mailTemplate = value; }
        }

        public string Protocol
        {
            get { return _protocol; }
            set { _protocol = value; }
        }

        public List<int> Users
        {
            get { return _users; }
            // The setter stores the caller's list reference, so later changes the caller makes to
            // that list show through this entity.
            set { _users = value; }
        }

        public List<int> UserGroups
        {
            get { return _groups; }
            set { _groups = value; }
        }

        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        public string Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        public int Counter
        {
            get { return _counter; }
            set { _counter = value; }
        }

        public List<string> Events
        {
            get { return _events; }
            set { _events = value; }
        }

        public string DataBaseSize
        {
            get { return _databasesize; }
            set { _databasesize = value; }
        }
    }
 }
