/*
 * Holds the name/value settings of an XML file whose root element is GaiaSystemConfig. The file is
 * read once into a dictionary when the object is built, and GetValue serves from that dictionary.
 * The entry named System.Edition is wrapped as GaiaSystemPermissionInfo and all others as
 * SystemConfigInfoImpl, and a computed Gaia.AbsPath entry is added after the file is read.
 * SetValue writes through: under a lock shared by all instances it reloads the file, updates or
 * appends the element, refreshes this instance's dictionary and saves the file, which
 * GetConfigFilePath locates for both reading and writing.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Web;
using System.IO;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    public class SystemEditorImpl : ISystemEditor
    {
        private readonly Dictionary<string, ISystemConfigInfo> propertyList;
        public static string DatabaseValue { get; set; }
        private static object lockObj = new object();

        public SystemEditorImpl()
        {
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(GetConfigFilePath());
            XmlNode rootNode = document.SelectSingleNode("GaiaSystemConfig");
            if (rootNode == null)
            {
                throw new GaiaException("GaiaSystemConfig Xml Format Error", GaiaError.PreCondition, GaiaLevel.High);
            }

            propertyList = new Dictionary<string, ISystemConfigInfo>();
            for (int index = 0; index < rootNode.ChildNodes.Count; index++)
            {
                XmlNode node = rootNode.ChildNodes.Item(index);
                // Every child node must carry both name and value attributes, or loading stops.
                // Comment nodes are skipped.
                if (node is XmlComment)
                {
                    continue;
                }
                if (node == null || node.Attributes == null || node.Attributes["name"] == null || node.Attributes["value"] == null)
                {
                    throw new GaiaException("GaiaSystemConfig Xml Format Error", GaiaError.PreCondition, GaiaLevel.High);
                }

                if (!node.Attributes["name"].Value.Equals("System.Edition"))
                {
                    // Dictionary.Add throws on a duplicate name, so two elements with the same
                    // name attribute make construction fail.
                    propertyList.Add(node.Attributes["name"].Value, new SystemConfigInfoImpl(node.Attributes["name"].Value, node.Attributes["value"].Value));
                }
                else
                {
                    propertyList.Add(node.Attributes["name"].Value, new GaiaSystemPermissionInfo(node.Attributes["name"].Value, node.Attributes["value"].Value));
                }
            }
            string basePath = AppDomain.CurrentDomain.BaseDirectory;
            string absPath = Directory.GetParent(basePath).Parent.FullName;
            // Added last, so a Gaia.AbsPath element in the file would make this Add throw. The
            // value is the parent of the application base directory: C:\app\bin\ gives C:\app,
            // since GetParent of a path ending in a separator returns that directory itself.
            propertyList.Add("Gaia.AbsPath", new GaiaSystemPermissionInfo("Gaia.AbsPath", absPath));
        }

        public ISystemConfigInfo GetValue(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                throw new GaiaException("Key can not be null.", GaiaError.Parameter, GaiaLevel.Middle);
            }

            ISystemConfigInfo result = null;

            // A missing key gives null rather than an exception, so a caller that chains a call on
            // the result gets a NullReferenceException for an absent key.
            if (!propertyList.TryGetValue(key, out result))
            {
                return null;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// The string type parameter which is the new value for the key is set to the key in the XML document.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The new value</param>
        public void SetValue(string key, string value)
        {
            // Empty values are rejected along with empty keys, so SetValue cannot clear a setting
            // to an empty string.
            if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(value))
            {
                throw new GaiaException(string.Empty, GaiaError.Parameter, GaiaLevel.Middle);
            }
            SetDatabaseValue(key, value);

        }

        /// <summary>
        /// The string type parameter which is the new value for the key is set to the XML document
        /// and to the cached property list.
        /// </summary>
        /// <param name="key">The key</param>
        /// <param name="value">The new value</param>
        private void SetDatabaseValue(string key, string value)
        {
            // The lock is static, so every instance serializes its read-modify-save of the shared
            // file, but the dictionary update reaches only this instance.
            lock (lockObj)
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                try
                {
                    document.Load(GetConfigFilePath());
                    XmlNode rootNode = document.SelectSingleNode("GaiaSystemConfig");
                    if (rootNode == null)
                    {
                        throw new GaiaException("GaiaSystemConfig Xml Format Error", GaiaError.PreCondition, GaiaLevel.High);
                    }

                    for (int index = 0; index < rootNode.ChildNodes.Count; index++)
                    {
                        XmlNode node = rootNode.ChildNodes.Item(index);
                        if (node is XmlComment)
                        {
                            continue;
                        }
                        if (node == null || node.Attributes == null || node.Attributes["name"] == null || node.Attributes["value"] == null)
                        {
                            throw new GaiaException("GaiaSystemConfig Xml Format Error", GaiaError.PreCondition, GaiaLevel.High);
                        }

                        if (node.Attributes["name"].Value.Equals(key))
                        {
                            (node as XmlElement).SetAttribute("value", value);
                            // The element and the cached entry change together, and System.Edition
                            // keeps its GaiaSystemPermissionInfo wrapper, as it does in the
                            // constructor.
                            propertyList[node.Attributes["name"].Value] = node.Attributes["name"].Value.Equals("System.Edition")
                                ? (ISystemConfigInfo)new GaiaSystemPermissionInfo(node.Attributes["name"].Value, value)
                                : new SystemConfigInfoImpl(node.Attributes["name"].Value, value);
                            // Returning from inside try still runs the finally block, so the
                            // edited document is saved.
                            return;
                        }
                    }

                    XmlElement newElement = document.CreateElement("Property");
                    newElement.SetAttribute("name", key);
                    newElement.SetAttribute("value", value);

                    // The cache entry is added before the element is appended. For a key that is
                    // cached but not in the file, such as Gaia.AbsPath, Add throws
                    // ArgumentException and the finally block saves the unchanged document.
                    propertyList.Add(key, new SystemConfigInfoImpl(key, value));

                    rootNode.AppendChild(newElement);
                }
                finally
                {
                    // Runs on every path, even when Load or a format check threw; an exception
                    // from Save replaces any exception already in flight.
                    document.Save(GetConfigFilePath());
                }
            }

        }

        private string GetConfigFilePath()
        {
            string basePath = AppDomain.CurrentDomain.BaseDirectory;
            string absPath = Directory.GetParent(basePath).Parent.FullName;
            string pathA = Path.Combine(absPath, "xml\\SystemConfig.xml");

            if (HttpContext.Current == null)
            {
                return pathA;
            }

            // Inside a web request, the copy under the site root is used only if it exists;
            // otherwise, and outside any request, the path under the parent of the base directory
            // is used.
            string pathB = Path.Combine(HttpContext.Current.Server.MapPath("/"), "xml\\SystemConfig.xml");
            if (!File.Exists(pathB))
            {
                return pathA;
            }
            else
            {
                return pathB;
            }
        }
    }
}
