namespace Ralmevex.Valronia.Biz.Common.Collect
{
    /// <summary>
    /// A class that manages connection info for AD
    /// </summary>
    public class ADServiceEntry
    {
        /// <summary>
        /// the domain name of AD
        /// </summary>
        private string domainName;

        /// <summary>
        /// the logon user name for AD
        /// </summary>
        private string logonName;

        /// <summary>
        /// the password for AD
        /// </summary>
        private string password;

        /// <summary>
        /// ldap port
        /// </summary>
        private int port=389;

        /// <summary>
        /// Gets or sets the domain name of AD
        /// </summary>
        public string DomainName
        {
            get { return domainName; }
            set { domainName = value; }
        }

        /// <summary>
        /// Gets or sets the logon user name for AD 
        /// </summary>
        public string LogonName
        {
            get { return logonName; }
            set { logonName = value; }
        }

        /// <summary>
        /// Gets or sets the password for AD
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Gets or sets the ldap port for AD
        /// </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Search scope settings; filled only by ExecuteADCollection, otherwise null.
        /// </summary>
        public ADServiceEntryRange ADServiceEntryRange { get; set; }
    }

    /// <summary>
    /// Settings that narrow an account search: the base DN, and whether locked users are included.
    /// </summary>
    public class ADServiceEntryRange
    {
        /// <summary>
        /// set get locked user
        /// </summary>
        public bool IsGetLockedUser { get; set; }

        /// <summary>
        /// set base dn
        /// </summary>
        public string BaseDn { get; set; }
    }
}
