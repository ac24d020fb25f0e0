/*
 * Loads properties and their validators from an XML file under the system's absolute path, holds
 * them in memory, and rewrites the whole file after fields are added or removed. The constructor
 * reads each child of the root as a property and builds validators by reflection. AddFields and
 * DelFields change the list under a lock on the instance and then write every property back
 * through CreateElement, the same shape the constructor reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// 属性配置文件
    /// </summary>
    public abstract class PropertyConfig
    {
        /// <summary>
        /// Full path, built once in the constructor and reused by every save.
        /// </summary>
        private string propertyConfigFile;
        private readonly List<IProperty> properties;

        protected string PropertyConfigFile
        {
            get { return propertyConfigFile; }
            set { propertyConfigFile = value; }
        }

        /// <summary>
        /// 顶层节点名
        /// </summary>
		protected string rootName;

        protected ISetting SettingComponent
        {
            // Fetches the setting component from the factory on each access.
            get { return SettingFactory.GetInstance().GetComponent(); }
        }

		/// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="file"> 配置文件名</param>
        protected PropertyConfig(string file)
        {
            //添加路径
            propertyConfigFile = Path.Combine(SettingComponent.GetSystemSetting("Gaia.AbsPath"), @"xml\User\MetaData\", file);
            // The list is created before the file checks, so a missing file or a missing root
            // leaves an empty list rather than null.
            properties = new List<IProperty>();
            if (!File.Exists(propertyConfigFile))
            {
                return;
            }
            XDocument doc = XDocument.Load(propertyConfigFile);

            XElement xrootElement = doc.Root;
            if (xrootElement == null)
            {
                return;
            }
            // Each child of the root becomes a property named by its name attribute, with a null
            // value; a child without that attribute throws when Value is read.
            var propertys = xrootElement.Elements().Select(p => new Property(p.Attribute("name").Value, null, GetPropertyValidators(p)));

            // Select is lazy, so this loop is what runs GetPropertyValidators, and bad validator
            // XML throws out of the constructor.
            foreach (var v in propertys)
            {
                properties.Add(v);
            }
        }

        public static PropertyConfig GetInstance()
        {
            return null;
        }

        /// <summary>
        /// 获得属性名的集合
        /// </summary>
        /// <returns></returns>
        public List<string> GetPropertyNames()
        {
            return properties.Select (p => p.PropertyName).ToList();
        }

        /// <summary>
        /// 获得所有的属性
        /// </summary>
        /// <returns></returns>
        public List<IProperty> GetPropertys()
        {
            lock(this ){
               // Callers get new Property objects carrying the current value and the same
               // validator list instance.
               return properties.Select(item => new Property(item.PropertyName, item.PropertyValue, item.GetValidators())).ToList<IProperty>();
            }
        }

        public void AddFields(IEnumerable<string> fields)
        {
            if(fields == null){
                return;
            }
                lock(this ){
            bool isSave = false;
            foreach (string field in fields)
            {
                // Names are compared lower-cased, so with "email" held, "Email" is skipped; a name
                // given twice is added once, because the second pass finds the first.
                if (!properties.Exists(p => p.PropertyName.ToLowerInvariant() == field.ToLowerInvariant()))
                {
                    // New properties have no validators, so they are written without a Validators
                    // element.
                    properties.Add(new Property(field, null, null));
                    isSave = true;
                }
            }
            // The file is left untouched when every name already existed.
            if (!isSave)
            {
                return;
            }

            XDocument xDocument;
            if (!File.Exists(propertyConfigFile))
            {
                // A new file gets an empty root element named by rootName.
                xDocument = new XDocument();
                var xRootElement = CreateElement(rootName, string.Empty);
                xDocument.Add(xRootElement);
            }
            else
            {
                FileInfo fileInfo = new FileInfo(propertyConfigFile);
                // Clears the read-only flag so Save can overwrite the file.
                fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                xDocument = XDocument.Load(propertyConfigFile);
                if(xDocument.Root != null){
	                xDocument.Root.RemoveNodes();
                }
            }
            XElement xRootElement1 = xDocument.Root;
            if (xRootElement1 != null)
            {
                // The root is emptied and refilled from the in-memory list, so the saved file
                // mirrors the list, including properties loaded at construction.
                xRootElement1.RemoveNodes();
                var xProperties = properties.Select(CreateElement);
                foreach (var xProperty in xProperties)
                {
                    xRootElement1.Add(xProperty);
                }
            }
            xDocument.Save(propertyConfigFile);
        }
        }

        public void DelFields(IEnumerable<string> fields)
        {
            if (fields == null)
            {
                return;
            }
            lock(this ){
            bool isSave = false;
            foreach (string field in fields)
            {
                // This lookup ignores case using the current culture.
                IProperty property =
                    properties.Find(p => String.Equals(p.PropertyName, field, StringComparison.CurrentCultureIgnoreCase));
                // Find returns null for an unknown name, and Remove(null) then leaves the list as
                // it is.
                properties.Remove(property);
                isSave = true;
            }

            // Only an empty fields sequence skips the save.
            if (!isSave)
            {
                return;
            }

            // Same rebuild as in AddFields: the whole root is rewritten from the current list.
            XDocument xDocument;
            if (!File.Exists(propertyConfigFile))
            {
                xDocument = new XDocument();
                var xRootElement = CreateElement(rootName, string.Empty);
                xDocument.Add(xRootElement);
            }
            else
            {
                FileInfo fileInfo = new FileInfo(propertyConfigFile);
                fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                xDocument = XDocument.Load(propertyConfigFile);
                if (xDocument.Root != null)
                {
                    xDocument.Root.RemoveNodes();
                }
            }
            XElement xRootElement1 = xDocument.Root;
            if (xRootElement1 != null)
            {
                xRootElement1.RemoveNodes();
                var xProperties = properties.Select(CreateElement);
                foreach (var xProperty in xProperties)
                {
                    xRootElement1.Add(xProperty);
                }
            }
            xDocument.Save(propertyConfigFile);
        }
        }


        #region 私有方法

        /// <summary>
        /// 获得属性节点的验证器
        /// </summary>
        /// <param name="xmlProperty"></param>
        /// <returns></returns>
        private List<IValidator> GetPropertyValidators(XElement xmlProperty)
        {
            // Validators sit two levels down: each child of the property holds Validator elements
            // whose text is the standard, whose class attribute names the executer type and whose
            // errorMessage attribute gives the message.
            List<IValidator> validators = new List<IValidator>();
            var xvalidators = xmlProperty.Elements().SelectMany(xmlValidators => xmlValidators.Elements());


            foreach (XElement xvalidator in xvalidators)
            {
                try
                {

                    Type t = Type.GetType(xvalidator.Attribute("class").Value);
                    if (t == null)
                    {
                        throw new GaiaException(
                            string.Format("get validator of {0} error ", xvalidator.Attribute("class").Value),
                            GaiaError.InvalidXml, GaiaLevel.Error);
                    }
                    // The named type must implement IExecuter and have a public parameterless
                    // constructor, or this throws.
                    IExecuter executer = (IExecuter)Activator.CreateInstance(t);
                    IValidator validator = new Validator(xvalidator.Value, xvalidator.Attribute("errorMessage").Value,
                                                         executer);
                    validators.Add(validator);
                }
                catch (Exception ex)
                {
                    // GaiaExceptions pass through as they are; any other failure, such as a
                    // missing attribute or a failed cast, is wrapped as InvalidXml.
                    if (ex is GaiaException)
                    {
                        throw;
                    }
                    throw new GaiaException("Get Validators error", ex, GaiaError.InvalidXml, GaiaLevel.Error);
                }
            }
            return validators;
        }

        private XElement CreateElement(string name, string text)
        {
            // A null text is written as an empty element.
            XElement xproperty = new XElement(name) { Value = text ?? string.Empty };
            return xproperty;
        }

        private XElement CreateElement(IProperty property)
        {
            // A Validators element is added only when the list is non-null, so properties added by
            // AddFields are written with a name alone.
            XElement xproperty = new XElement("Property");
            xproperty.SetAttributeValue("name", property.PropertyName);
            List<IValidator> validators = property.GetValidators();
            if (validators != null)
            {
                XElement xvalidators;
                XElement xvalidatorList = new XElement("Validators");
                foreach (IValidator validator in validators)
                {
                    xvalidators = CreateElement("Validator", validator.GetStandard());
                    // The class attribute is written from the validator's executer type, which is
                    // what loading reads.
                    xvalidators.SetAttributeValue("class", validator.GetExecuter().GetType().ToString());
                    // A null message is written as an empty attribute.
                    xvalidators.SetAttributeValue("errorMessage", validator.GetErrorMessage() ?? string.Empty);
                    xvalidatorList.Add(xvalidators);
                }
                xproperty.Add(xvalidatorList);
            }
            return xproperty;
        }

        #endregion
    }
}
