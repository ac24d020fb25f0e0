/*
 * Stores a fixed name/value pair and exposes it through ISystemConfigInfo. CompareTo only checks
 * whether two entries are equal: it returns 0 when both strings match the other entry's, and -1
 * otherwise.
 */
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.SystemMonitor
{
    public class GaiaSystemPermissionInfo : ISystemConfigInfo
    {

        #region インスタンス変数

        private readonly string name;
        private readonly string value;

        #endregion

        #region コンストラクタ定義

        public GaiaSystemPermissionInfo( string name, string value )
        {
            this.name = name;
            this.value = value;
        }

        #endregion

        #region ISystemConfigInfo実装
        
        /// <summary>
        /// This gives no ordering, only equal (0) or unequal (-1), and it never returns a positive
        /// value. A null obj fails the is test, so it returns -1.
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
                // The strings are compared with ordinal equality. For example, name "A" with value
                // "1" against "A" with "2" returns -1.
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
