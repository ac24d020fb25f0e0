/*
 * Holds one named printer property with its value, declared data type and time of last update,
 * serialized as a data contract through its private fields. The value starts as an empty string
 * and the type defaults to VarChar. SetValue stamps the update time with the local clock.
 */
using System;
using System.Runtime.Serialization;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.Printer
{
    [DataContract]
    public class PrinterProperty : IPrinterProperty
    {
        /// <summary>
        /// 属性名称
        /// </summary>
        [DataMember]
        private string name;

        /// <summary>
        /// 更新时间
        /// </summary>
        [DataMember]
        private DateTime updateTime;

        /// <summary>
        /// 属性值
        /// </summary>
        [DataMember]
        private object value;

        /// <summary>
        /// 属性值的数据类型
        /// </summary>
        [DataMember]
        private PrinterMetaType dataType;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="name">属性名称</param>
        public PrinterProperty(string name)
        {
            this.name = name;
            // Starting with an empty string means GetValue does not return null through these
            // constructors or SetValue.
            this.value = string.Empty;
            this.dataType = PrinterMetaType.VarChar;
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="name">属性名称</param>
        /// <param name="dType">属性的数据类型</param>
        public PrinterProperty(string name, PrinterMetaType dType)
        {
            this.name = name;
            this.value = string.Empty;
            this.dataType = dType;
        }

        #region IPrinterProperty 成员

        /// <summary>
        /// 属性名称
        /// </summary>
        public string GetName()
        {
            return this.name;
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime GetUpdateTime()
        {
            // This holds the default DateTime value until SetValue or SetUpdateTime runs.
            return this.updateTime;
        }

        /// <summary>
        /// 属性值
        /// </summary>
        public object GetValue()
        {
            return this.value;
        }

        /// <summary>
        /// 属性的数据类型
        /// </summary>
        public PrinterMetaType Type()
        {
            // Returns the declared type; SetValue does not check that a stored value matches it.
            return this.dataType;
        }

        #endregion

        #region GdPrinter内部方法

        /// <summary>
        /// 设置属性值
        /// </summary>
        /// <param name="propertyValue">属性值</param>
        public void SetValue(object propertyValue)
        {
            if (propertyValue == null)
            {
                // Null is stored as an empty string, so readers never see null.
                this.value = string.Empty;
            }
            else
            {
                this.value = propertyValue;
            }

            // DateTime.Now is local time, so the stamp follows the machine's time zone.
            this.updateTime = DateTime.Now;
        }

        /// <summary>
        /// 设置属性更新时间
        /// </summary>
        /// <param name="time">时间</param>
        public void SetUpdateTime(DateTime time)
        {
            // Lets a caller set a stored time without touching the value.
            this.updateTime = time;
        }

        #endregion
    }
}
