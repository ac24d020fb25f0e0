namespace Ralmevex.Valronia.Biz.DatabaseAccess {
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ralmevex.Valronia.Biz.DatabaseAccess.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   SqlClient に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DBTYPE_SQLCLIENT {
            get {
                return ResourceManager.GetString("DBTYPE_SQLCLIENT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SqlServerCe に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DBTYPE_SQLSERVERCE {
            get {
                return ResourceManager.GetString("DBTYPE_SQLSERVERCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   JoinType に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EXTPROP_JOINTYPE {
            get {
                return ResourceManager.GetString("EXTPROP_JOINTYPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   QueryLevel に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EXTPROP_QUERYLEVEL {
            get {
                return ResourceManager.GetString("EXTPROP_QUERYLEVEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   RealName に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EXTPROP_REALNAME {
            get {
                return ResourceManager.GetString("EXTPROP_REALNAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   IsSelectColumn に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string EXTPROP_SELECT {
            get {
                return ResourceManager.GetString("EXTPROP_SELECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SET IDENTITY_INSERT [{0}] OFF に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SQL_IDENTITY_INSERT_OFF {
            get {
                return ResourceManager.GetString("SQL_IDENTITY_INSERT_OFF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   SET IDENTITY_INSERT [{0}] ON に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SQL_IDENTITY_INSERT_ON {
            get {
                return ResourceManager.GetString("SQL_IDENTITY_INSERT_ON", resourceCulture);
            }
        }
        
        /// <summary>
        ///   (?im)^\s*GO\s*$ に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string SQL_SEPARATOR {
            get {
                return ResourceManager.GetString("SQL_SEPARATOR", resourceCulture);
            }
        }
    }
}
