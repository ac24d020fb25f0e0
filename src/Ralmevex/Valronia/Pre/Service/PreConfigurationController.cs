using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.ComponentModel.Composition;

namespace Ralmevex.Valronia.Pre.Service
{
    /// <summary>
    /// 配置文件controller
    /// </summary>
    public class PreConfigurationController
    {
        /// <summary>
        /// The name attribute
        /// </summary>
        private const string Name = "name";

        /// <summary>
        /// The value attribute
        /// </summary>
        private const string Value = "value";

        /// <summary>
        /// The pre configuration controller
        /// </summary>
        private static volatile PreConfigurationController preConfigurationController = null;

        /// <summary>
        /// The service configuration list
        /// </summary>
        private List<PreServiceConfiguration> list;

        /// <summary>
        /// Prevents a default instance of the <see cref="PreConfigurationController"/> class from being created.
        /// </summary>
        private PreConfigurationController()
        {
            // Any failure while reading the file is rethrown as a critical GaiaException, so
            // GetInstance throws and no instance is stored.
            try
            {
                list = new List<PreServiceConfiguration>();
                Init();
            }
            catch (Exception ex) // configuration loading fail.
            {
                GaiaException ge = new GaiaException("xml fail to load", ex, GaiaError.UnknownError, GaiaLevel.Critical);
                throw ge;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void Init()
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the file are not fetched
            // during Load.
            doc.XmlResolver = null;
            // The path is resolved from the site root of the current request, so this must run
            // while HttpContext.Current is set.
            string path = System.IO.Path.Combine(System.Web.HttpContext.Current.Server.MapPath("/"), @"xml\PreServerXML\Configuration.xml");
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            if (root == null)
            {
                // An empty document leaves the list empty rather than failing.
                return; // no item defined
            }
            
            XmlNodeList itemList = root.ChildNodes;
            // Only element children of the root are read; comments, whitespace and other nodes
            // in the file are skipped.
            foreach (XmlNode node in itemList)
            {
                if (!(node is XmlElement))
                {
                    continue;
                }

                PreServiceConfiguration configuration = new PreServiceConfiguration();
                configuration.Name = ((XmlElement)node).GetAttribute(Name);
                XmlNodeList childNodes = node.ChildNodes;
                foreach (XmlNode childNode in childNodes)
                {
                    if (!(childNode is XmlElement))
                    {
                        continue;
                    }

                    // Each child element supplies one property as a name/value attribute pair; a
                    // missing attribute comes back as an empty string.
                    configuration.SetProperty(((XmlElement)childNode).GetAttribute(Name), ((XmlElement)childNode).GetAttribute(Value));
                }

                list.Add(configuration);
            }
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>this instance</returns>
        public static PreConfigurationController GetInstance()
        {
            // Double-checked locking: the volatile field lets readers skip the lock once the
            // instance exists, and the second check stops two threads from both loading the file.
            if (preConfigurationController == null)
            {
                lock (typeof(PreConfigurationController))
                {
                    if (preConfigurationController == null)
                    {
                        preConfigurationController = new PreConfigurationController();
                    }
                }
            }

            return preConfigurationController;
        }

        /// <summary>
        /// Gets the service configuration.
        /// </summary>
        /// <returns>configurations</returns>
        public List<PreServiceConfiguration> GetServiceConfiguration()
        {
            return this.list;
        }

        /// <summary>
        /// 释放本类所有成员,将其设置为null.(请务必记得释放)
        /// </summary>
        public void Release()
        {
            // After Release the next GetInstance call reloads the file; any caller still holding
            // this instance sees a null list.
            this.list = null;
            preConfigurationController = null;
        }
    }
}
