/*
 * Shares one lazily created settings object, tied to the file name UserPropertyConfig.xml and the
 * root element UserProperty, through GetInstance. ClearInstance drops it so the next GetInstance
 * builds a new one.
 */
using System;

namespace Ralmevex.Valronia.Biz.User
{
    /// <summary>
    /// ユーザー設定、UserPropertyConfig.xmlファイルの追加項目の設定
    /// </summary>
    public class UserPropertyConfig : PropertyConfig
    {
        #region instantiation


        private static volatile UserPropertyConfig instance;
        private static volatile object mainLock = new Object();

        private UserPropertyConfig(string rootName)
            : base("UserPropertyConfig.xml")
        {
            this.rootName = "UserProperty";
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
                        // creator do not build a second instance.
                        instance = new UserPropertyConfig("UserProperty");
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

            // This reset takes no lock, so a concurrent GetInstance may still hand out the
            // previous object.
            instance = null;
        }
        #endregion
    }
}
