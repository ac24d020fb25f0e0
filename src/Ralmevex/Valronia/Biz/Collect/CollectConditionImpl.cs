/*
 * Holds one named collect condition: the constructor loads a template list of PropertyInfo groups
 * from the condition's XML file, and GetCollectConditionSetting hands out numbered settings. Each
 * setting is created on first request with its own deep copy of that template. Settings are kept
 * in a list and found again by their Index, so repeated requests for one index return the same
 * object. The template is only read when a new setting is made, so edits to it through
 * PropertyInfoIntanceList show up in settings created later but not in earlier ones.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.Collect;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;


namespace Ralmevex.Valronia.Biz.Collect
{
    public class CollectConditionImpl : ICollectCondition
    {
        /// <summary>
        /// the list store the propery info
        /// </summary>
        private List<PropertyInfo> propertyInfoIntanceList = new List<PropertyInfo>();

        /// <summary>
        /// the list store the ICollectConditionSetting instance
        /// </summary>
        private List<CollectConditionSettingImpl> collectConditionSettingList = new List<CollectConditionSettingImpl>();

        /// <summary>
        /// the collect name
        /// </summary>
        private string collectName = string.Empty;

        public CollectConditionImpl(string putCollectName)
        {
            try
            {
                this.collectName = putCollectName;
                //parse the xml
               CollectMetaParser collectMetaParser = new CollectMetaParser();
               // The file is looked up as xml\CollectComponent\Conditions\{name}.xml under the
               // Gaia.AbsPath setting, so a condition named Scan reads Conditions\Scan.xml.
               string filePath = Path.Combine(SettingFactory.GetInstance().GetComponent().GetSystemSetting("Gaia.AbsPath"),
                    String.Format("xml\\CollectComponent\\Conditions\\{0}.xml", putCollectName));

               //store the parsed xml in propertyInfoIntanceList
               this.propertyInfoIntanceList = collectMetaParser.GetXMLData(filePath);
            }
            catch (Exception e)
            {
                // Any failure in building the path or parsing, including a missing file, surfaces
                // as one fatal GaiaException with the cause attached, so no half-loaded object is
                // returned.
                GaiaException ex = new GaiaException("can't call the readXML fun", e, GaiaError.ERR_UNKNOWN_ERROR, GaiaLevel.LVL_FATAL);
                throw ex;
            }
        }
        #region ICollectCondition interface member

        /// <summary>
        /// Gets or sets the collect name
        /// </summary>
        public string CollectName
        {
            get { return this.collectName; }
            set { this.collectName = value; }
        }

        public List<PropertyInfo> PropertyInfoIntanceList
        {
            // Returns the template list itself, not a copy.
            get { return propertyInfoIntanceList;}
        }

        public List<CollectConditionSettingImpl> CollectConditionSettingList
        {
            get { return this.collectConditionSettingList; }
        }

        /// <summary>
        /// fetch the some ICollectCongdtionSetting instance according to index
        /// </summary>
        /// <param name="index">index is start with 1</param>
        /// <returns>ICollectConditionSetting instance</returns>
        public ICollectConditionSetting GetCollectConditionSetting(int index)
        {
            // whether the input arguments are legitmacy
            if (index <= 0)
            {
                throw new GaiaException(
                "the argument transmission error",
                GaiaError.ERR_INVALIDPARAM,
                GaiaLevel.LVL_ERROR);
            }

            // Linear search by Index; indexes need not be contiguous, so asking for 5 first
            // creates only that setting.
            foreach (CollectConditionSettingImpl collectConditionSetting in this.collectConditionSettingList)
            {
                if (collectConditionSetting.Index == index)
                {
                    return collectConditionSetting;
                }
            }

            CollectConditionSettingImpl value = new CollectConditionSettingImpl();
            value.Index = index;
            // Each new setting gets a deep copy, so changing its values leaves the template and
            // the other settings untouched.
            value.Conditon = (List<PropertyInfo>)Clone(this.propertyInfoIntanceList);
            this.collectConditionSettingList.Add(value);

            return value;
        }

        /// <summary>
        /// return the all ICollectCongdtionSetting instance
        /// </summary>
        /// <returns>the list of ICollectConditionSetting instance</returns>
        public List<CollectConditionSettingImpl> SearchCollectConditionSetting()
        {
            // This is the live list, so callers see and can change the stored settings.
            return this.collectConditionSettingList;
        }
        #endregion


        private object Clone(List<PropertyInfo> propertyInfoIntanceList)
        {
            List<PropertyInfo> result = new List<PropertyInfo>();
            foreach (var item in propertyInfoIntanceList)
            {
                PropertyInfo cloneItem = new PropertyInfo();
                List<Property> list= new List<Property>();
                // Only Name and Value are copied; both are strings, so copying the references is
                // enough to keep the copies independent.
                foreach(var pro in item.PropertyList)
                {
                    Property cloneProperty = new Property();
                    cloneProperty.Name = pro.Name;
                    cloneProperty.Value = pro.Value;
                    list.Add(cloneProperty);
                }
                cloneItem.Name = item.Name;
                cloneItem.PropertyList = list;
                result.Add(cloneItem);
            }
            return result;
        }
    }
}
