namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// DatabaseConfig model
    /// </summary>
    public class DatabaseConfigModel
    {
        /// <summary>
        /// Get or Set DatabaseType
        /// </summary>
        public string DatabaseType { get; set; }

        /// <summary>
        /// Get or Set Method
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// Get or Set FileName
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Get or Set EncryptType
        /// </summary>
        public string EncryptType { get; set; }

        /// <summary>
        /// Get or Set Password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Get or Set ServerName
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Get or Set DatabaseName
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Get or Set AuthenticationType
        /// </summary>
        public string AuthenticationType { get; set; }

        /// <summary>
        /// Get or Set UserName
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Get or Set UserPassword
        /// </summary>
        public string UserPassword { get; set; }
    }
}
