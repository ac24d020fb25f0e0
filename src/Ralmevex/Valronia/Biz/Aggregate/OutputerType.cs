/*
 * Maps a caller-supplied type name to a class name through an XML mapping file. GetReturnType
 * rejects an empty name and has GetXMlList load the /Typemapping/type nodes from the file on every
 * call. It returns the class attribute of the first node whose name attribute matches
 * case-insensitively, or an empty string when none match.
 */
namespace Ralmevex.Valronia.Biz.Aggregate
{
    using System;
    using System.IO;
    using System.Xml;
    using Ralmevex.Valronia.Biz.Common.Aggregate;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
    using Ralmevex.Valronia.Biz.Common.Session;
    using Ralmevex.Valronia.Biz.Common.User;
    using Ralmevex.Valronia.Biz.Common.Setting;

    /// <summary>
    /// Transform the type between caller and XML
    /// </summary>
    public class OutputerType
    {
        public string GetReturnType(string stringType)
        {
            string returnType = string.Empty;
            if (string.IsNullOrEmpty(stringType))
            {
                throw new GaiaException("stringType is null", GaiaError.Error, GaiaLevel.Critical);
            }

            XmlNodeList list = GetXMlList();
            foreach (XmlNode item in list)
            {
                // Both sides are upper-cased with the invariant culture, so "chart" matches a name
                // of "Chart"; every type node needs a name attribute.
                if (item.Attributes["name"].Value.ToUpperInvariant() == stringType.ToUpperInvariant())
                {
                    returnType = item.Attributes["class"].Value;
                    break;
                }
            }

            return returnType;
        }

        private XmlNodeList GetXMlList()
        {
            // The file is xml\Aggregate\OutputerType.xml under the absolute path from the system
            // settings, and it is read fresh on each lookup.
            string fileName = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"), "xml\\Aggregate\\OutputerType.xml");
            XmlDocument document = new XmlDocument();
            if (!File.Exists(fileName))
            {
                throw new GaiaException("The file of OutputerType is null", GaiaError.File, GaiaLevel.Critical); 
            }

            document.Load(fileName);

            return document.SelectNodes("/Typemapping/type");
        }
    }
}
