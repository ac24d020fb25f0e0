/*
 * Keeps a single process-wide factory that builds one setting component by reflection from a type
 * name. GetBasicComponent must succeed first. After that, GetComponent returns the same object as
 * ISetting, and throws if nothing was built. ClearInstance drops the component so a later
 * GetBasicComponent can build a new one; SettingComponent calls it when its second release
 * finishes.
 */
using System;


using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Setting;

namespace Ralmevex.Valronia.Biz.Common.Setting
{
    public class SettingFactory : AbstractBasicComponentFactory
    {
        private static volatile SettingFactory settingFactory = null;
        private static volatile object mainLock = new object();
        private static volatile object instanceLock = new object();

        /// <summary>
        /// Null until GetBasicComponent succeeds, and null again after ClearInstance; GetComponent
        /// depends on it being set.
        /// </summary>
        private volatile SettingComponent settingInstance = null;

        private SettingFactory()
        {

        }

        /// <summary>
        /// GetInstanceメソッド
        /// </summary>
        public static new SettingFactory GetInstance()
        {
            if (null == settingFactory)
            {
                lock (mainLock)
                {
                    if (null == settingFactory)
                    {
                        settingFactory = new SettingFactory();
                    }
                }
            }
            return settingFactory;
        }

        /// <summary>
        /// GetComponentメソッド
        /// </summary>
        public ISetting GetComponent()
        {
            if (null == settingInstance)
            {
                throw new GaiaException("settingFactoryインスタンスを取得失敗", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }
            return settingInstance;

        }

        /// <summary>
        /// GetBasicComponentメソッド
        /// </summary>
        public IBasicComponentProcess GetBasicComponent(String concreteName)
        {

            // Building is one-shot: once a component exists, any further call is refused until
            // ClearInstance resets the field.
            if (null != settingInstance)
            {
                throw new GaiaException("事前条件が満たさない", GaiaError.ErrorCode_SystemError, GaiaLevel.Level_High);
            }

            if (string.IsNullOrEmpty(concreteName))
            {
                throw new GaiaException("入力したパラメータ値が不正", GaiaError.ErrorCode_InputParameterError, GaiaLevel.Level_High);

            }

            // Type.GetType resolves an assembly-qualified name, or a bare name only for types in
            // the calling assembly or the core library. An unresolved name gives null here rather
            // than an exception.
            Type t = Type.GetType(concreteName);
            if (null == t)
            {
                throw new GaiaException("typeを取得失敗", GaiaError.ErrorCode_UnknownType, GaiaLevel.Level_High);
            }

            if (null == settingInstance)
            {
                lock (instanceLock)
                {
                    if (null == settingInstance)
                    {
                        try
                        {
                            // The true argument lets Activator use a non-public parameterless
                            // constructor, and the cast requires the type to be SettingComponent
                            // or derive from it. Any failure, the cast included, becomes the same
                            // GaiaException, and the original exception is not kept.
                            settingInstance = (SettingComponent)Activator.CreateInstance(t, true);
                        }
                        catch
                        {
                            throw new GaiaException("settingインスタンスを取得失敗", GaiaError.ErrorCode_UnknownType, GaiaLevel.Level_High);
                        }
                    }
                }

            }
            return settingInstance;
        }

        /// <summary>
        /// ClearInstanceメソッド
        /// </summary>
        public void ClearInstance()
        {
            settingInstance = null;
        }
    }
}
