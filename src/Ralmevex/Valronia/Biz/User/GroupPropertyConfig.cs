/*
 * Shares one lazily created settings object, tied to the file name GroupPropertyConfig.xml and the
 * root element GroupProperty, through GetInstance. ClearInstance drops it so the next GetInstance
 * builds a new one.
 */
using System;

namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// グループ設定、GroupPropertyConfig.xmlファイルの追加項目の設定
    /// </summary>
    public class GroupPropertyConfig : PropertyConfig
    {
        #region instantiation


        private static volatile GroupPropertyConfig instance;
        private static volatile object mainLock = new Object();

        private GroupPropertyConfig()
            : base("GroupPropertyConfig.xml")
        {
            // ルート要素名
            rootName = "GroupProperty";
        }

        /**
         * Factory to create PropertyConfig
         * @return PropertyConfig
         * @see PropertyConfig
         */

        public static PropertyConfig GetInstance()
        {

            //Read
            if (instance == null)
            {
                //Lock
                lock (mainLock)
                {
                    //Create new instance
                    if (instance == null)
                    {
                        // The check is repeated under mainLock so threads queued behind the first
                        // creator reuse its instance.
                        instance = new GroupPropertyConfig();
                    }
                }
            }
            return instance;
        }

        /**
         * Clear PropertyConfig
         */

        public static void ClearInstance()
        {

            // This reset takes no lock, so a GetInstance call running at the same time may still
            // return the old object.
            instance = null;
        }
        #endregion
    }
}
