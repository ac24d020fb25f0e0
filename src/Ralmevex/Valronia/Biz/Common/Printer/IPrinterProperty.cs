using System;

namespace Ralmevex.Valronia.Biz.Common.Printer
{
    /// <summary>
    /// 属性键值
    /// </summary>
    public interface IPrinterProperty
    {
        /// <summary>
        /// 获取属性名
        /// </summary>
        /// <returns>属性名</returns>
        string GetName();

        /// <summary>
        /// 获取属性更新时间
        /// </summary>
        /// <returns>属性更新时间</returns>
        DateTime GetUpdateTime();


        /// <summary>
        /// 获取属性值
        /// </summary>
        /// <returns>属性值</returns>
        object GetValue();

        /// <summary>
        /// 设置属性值
        /// </summary>
        /// <param name="propertyValue">属性值</param>
        void SetValue(object propertyValue);

        /// <summary>
        /// Lets the caller set the update time apart from SetValue.
        /// </summary>
        void SetUpdateTime(DateTime time);
    }
}
