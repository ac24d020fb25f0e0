/*
 * Stores a fixed name/value pair as an ISystemConfigInfo. CompareTo only checks whether two
 * entries are equal: it returns 0 when both name and value match the other entry's, and -1
 * otherwise.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    public class SystemConfigInfoImpl : ISystemConfigInfo
    {
        #region インスタンス変数

        private readonly string name;
        private readonly string value;

        #endregion

        #region コンストラクタ定義

        public SystemConfigInfoImpl( string name, string value )
        {
            this.name = name;
            this.value = value;
        }

        #endregion

        #region ISystemConfigInfo実装
        
        /// <summary>
        /// The result is never positive, so sorting by it gives no meaningful order. A null obj or
        /// any non-ISystemConfigInfo object yields -1.
        /// </summary>
        public int CompareTo(object obj)
        {
            // 型の違うオブジェクト場合
            if (!(obj is ISystemConfigInfo))
            {
                return -1;
            }

            ISystemConfigInfo gaiaSystemInfo = obj as ISystemConfigInfo;
            // 型の違うオブジェクト場合
            if (gaiaSystemInfo == null)
            {
                return -1;
            }

            // 同一性チェック
            if (this.name != gaiaSystemInfo.GetSystemConfigName() || this.value != gaiaSystemInfo.GetSystemConfigValue())
            {
                // Ordinal string equality is used. For example, "X"/"1" against "X"/"1" returns 0,
                // and against "x"/"1" returns -1.
                return -1;
            }

            return 0;
        }

        public string GetSystemConfigName()
        {
            return this.name;
        }

        public string GetSystemConfigValue()
        {
            return this.value;
        }

        #endregion

    }
}
