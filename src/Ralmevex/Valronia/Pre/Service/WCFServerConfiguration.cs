/*
 * Holds one named configuration as a list of name/value property pairs. SetProperty appends a
 * pair, and GetProperty returns the value of the first pair whose name matches, or null when none
 * does.
 */
using System.Collections.Generic;
using System.Linq;

namespace Ralmevex.Valronia.Pre.Service
{
    public class PreProperty
    {
        private string name;
        private string valueData;

        /// <summary>
        /// 属性名を取出し、または、設定
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 属性値を取出し、または、設定
        /// </summary>
        public string Value
        {
            get { return valueData; }
            set { valueData = value; }
        }
    }

    /// <summary>
    /// WCF設定情報class
    /// </summary>
    public class PreServiceConfiguration
    {
        /// <summary>
        /// 設定名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// プロパティ一覧
        /// </summary>
        private readonly List<PreProperty> propertyList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PreServiceConfiguration()
        {
            // The list is created once and never replaced, so SetProperty can always append to it.
            propertyList = new List<PreProperty>();
        }

        /// <summary>
        /// 設定情報を取出し
        /// </summary>
        /// <param name="name">名前</param>
        /// <returns></returns>
        public string GetProperty(string name)
        {
            // Linear scan using string ==, which is ordinal and case-sensitive. FirstOrDefault
            // gives null when no name matches.
            return propertyList
                .Where(property => property.Name == name)
                .Select(property => property.Value)
                .FirstOrDefault();
        }

        /// <summary>
        /// 情報を設定<br />
        /// internalタグを付けたメソッドは、プログラム内部で呼びに行く方式で、プログラム外部してはいけない。
        /// </summary><param name="name">名称</param>
        /// <param name="value">値</param>
        internal void SetProperty(string name, string value)
        {
            // Appends without checking for an existing name. After SetProperty("a", "1") and
            // SetProperty("a", "2"), GetProperty("a") still returns "1".
            propertyList.Add(new PreProperty()
            {
                Name = name,
                Value = value
            });
        }
    }
}
