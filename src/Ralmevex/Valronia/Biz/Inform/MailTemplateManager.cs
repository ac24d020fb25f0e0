/*
 * Keeps mail templates loaded from the XML files in the xml\Inform\MailTemplate folder under the
 * application's absolute path, as a lazily created singleton list. The constructor lists the *.xml
 * files and parses each with InitTemplate, leaving out files that fail to parse. GetMailTemplates
 * hands out that live list. SaveMailTemplate writes one file named after the template but does not
 * touch the in-memory list. Dispose empties the list and drops the instance, so the next
 * GetInstance reads the folder again.
 */
namespace Ralmevex.Valronia.Biz.Inform
{
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Linq;
    using System.Collections.Generic;
    using Ralmevex.Valronia.Biz.Common.Inform;
    using Ralmevex.Valronia.Biz.Common.SystemMonitor;
    using Ralmevex.Valronia.Biz.Common.Setting;
    using System.Linq;

    public class MailTemplateManager
    {
        /// <summary>
        /// Relative folder, combined with the "Gaia.AbsPath" system setting.
        /// </summary>
        private const string MAILTEMPLATEPATH = @"xml\Inform\MailTemplate";
        private static object lockObj = new object();
        private static MailTemplateManager instance = null;

        private List<IMailTemplate> templates = null;

        private MailTemplateManager()
        {
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            string directory = Path.Combine(setting.GetSystemSetting("Gaia.AbsPath"), MAILTEMPLATEPATH);
            // A missing folder makes Directory.GetFiles throw. The exception leaves the
            // constructor, and instance stays null, so the next GetInstance tries again.
            string[] files = Directory.GetFiles(directory, "*.xml");

            // load templates
            templates = new List<IMailTemplate>();
            IMailTemplate template;
            foreach (string file in files)
            {
                // InitTemplate throws rather than returning null when a listed file has vanished,
                // and that exception also escapes the constructor.
                template = InitTemplate(file);
                if (template != null)
                {
                    templates.Add(template);
                }
            }
        }

        public static MailTemplateManager GetInstance()
        {
            if (instance == null)
            {
                lock (lockObj)
                {
                    if (instance == null)
                    {
                        instance = new MailTemplateManager();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Clears the same list object that GetMailTemplates returned, so earlier callers see it
        /// emptied.
        /// </summary>
        public void Dispose()
        {
            if (templates != null)
            {
                templates.Clear();
            }
            instance = null;
        }

        /// <summary>
        /// Returns the list itself, not a copy; changes made by callers alter the singleton's
        /// contents.
        /// </summary>
        public List<IMailTemplate> GetMailTemplates()
        {
            return templates;
        }

        /// <summary>
        /// Writes &lt;TemplateName&gt;.xml, so a template named "Alert" goes to the Alert.xml file
        /// in the template folder. An existing file keeps its root element and attributes, and only
        /// the children are replaced. A new file gets a Template root with a name attribute.
        /// Children go in the order From, FromAddress, Title, Header, Footer, then Properties when
        /// it is non-null.
        /// </summary>
        public void SaveMailTemplate(IMailTemplate template)
        {
            ISetting setting = SettingFactory.GetInstance().GetComponent();
            string path = Path.Combine(setting.GetSystemSetting("Gaia.AbsPath"), MAILTEMPLATEPATH, string.Format("{0}.xml", template.TemplateName)); ;

            XDocument document;

            if (!File.Exists(path))
            {
                document = new XDocument();
                XElement root = this.CreateElement("Template", string.Empty);
                root.SetAttributeValue("name", template.TemplateName);
                document.Add(root);
            }
            else
            {
                document = this.LoadDocument(path);
                // remove all child elements
                document.Root.RemoveNodes();
            }

            XElement element = document.Root;

            element.Add(this.CreateElement("From", template.From));
            element.Add(this.CreateElement("FromAddress", template.FromAddress));
            element.Add(this.CreateElement("Title", template.Title));
            element.Add(this.CreateElement("Header", template.Header));
            element.Add(this.CreateElement("Footer", template.Footer));

            if (template.Properties != null)
            {
                XElement properties = this.CreateElement("Properties", string.Empty);
                XElement p;
                foreach (KeyValuePair<string, string> pair in template.Properties)
                {
                    p= new XElement("property");
                    p.SetAttributeValue("name", pair.Key);
                    p.SetAttributeValue("value", pair.Value);
                    properties.Add(p);
                }

                element.Add(properties);
            }

            // Failure to clear the read-only flag is ignored; the Save below then fails with its
            // own exception.
            FileInfo fileInfo = new FileInfo(path);
            if (fileInfo.IsReadOnly)
            {
                try
                {
                    fileInfo.IsReadOnly = false;
                }
                catch { }
            }
            document.Save(path);
        }

        private XElement CreateElement(string name, string text)
        {
            // Null text becomes an empty element instead of omitting it.
            return new XElement(name) { Value = text ?? string.Empty };
        }

        private XDocument LoadDocument(string file)
        {
            // DTDs are parsed but, with no resolver, no external resource is fetched.
            // Whitespace-only nodes are dropped.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null, IgnoreWhitespace = true };
            using (XmlReader reader = XmlReader.Create(file, settings))
            {
                return XDocument.Load(reader);
            }
        }

        /// <summary>
        /// Throws GaiaException for an empty path or a missing file. Any failure inside the try
        /// returns null, so the constructor skips the file; examples are malformed XML or a root
        /// without a name attribute. Element names match regardless of case, unknown elements are
        /// ignored, and a repeated element's last occurrence wins.
        /// </summary>
        private IMailTemplate InitTemplate(string file)
        {
            if (string.IsNullOrEmpty(file)) throw new GaiaException("filepath is null", GaiaError.INIT_ERROR, GaiaLevel.Error);
            if (!File.Exists(file)) throw new GaiaException("file not exists", GaiaError.INIT_ERROR, GaiaLevel.Error);

            MailTemplate mailTemplate = null;
            try
            {
                mailTemplate = new MailTemplate();
                XDocument document = this.LoadDocument(file);
                XElement root = document.Root;

                mailTemplate.TemplateName = root.Attribute("name").Value;

                foreach (XElement element in root.Elements())
                {
                    if (element.Name.ToString().ToLowerInvariant() == "from")
                    {
                        mailTemplate.From = element.Value;
                    }
                    else if (element.Name.ToString().ToLowerInvariant() == "fromaddress")
                    {
                        mailTemplate.FromAddress = element.Value;
                    }
                    else if (element.Name.ToString().ToLowerInvariant() == "title")
                    {
                        mailTemplate.Title = element.Value;
                    }
                    else if (element.Name.ToString().ToLowerInvariant() == "header")
                    {
                        mailTemplate.Header = element.Value;
                    }
                    else if (element.Name.ToString().ToLowerInvariant() == "footer")
                    {
                        mailTemplate.Footer = element.Value;
                    }
                    else if (element.Name.ToString().ToLowerInvariant() == "properties")
                    {
                        mailTemplate.Properties = this.GetMailProperties(element);
                    }
                }
            }
            catch
            {
                mailTemplate = null;
            }
            return mailTemplate;
        }
        
        /// <summary>
        /// Reads every child element, whatever its name. A child without both a name and a value
        /// attribute is skipped, and a repeated name keeps its last value.
        /// </summary>
        private Dictionary<string, string> GetMailProperties(XElement xmlElement)
        {
            Dictionary<string, string> pairs = new Dictionary<string, string>();

            foreach (var ele in xmlElement.Elements())
            {
                try
                {
                    pairs[ele.Attribute("name").Value] = ele.Attribute("value").Value;
                }
                catch
                { }
            }

            return pairs;
        }

    }
}
