/*
 * Keeps one factory per process and, through it, one user-management component built by reflection
 * from a class name. GetComponent(string) must run first to build the component; after that,
 * GetComponent() returns the same object, and before that it throws. StopServer drops the
 * component so it can be built again.
 */
using System;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.Common.User
{
    public class UserFactory : AbstractComponentFactory
    {
        private static volatile UserFactory userFactory;
        private static volatile object mainLock = new object();
        private static volatile object instanceLock = new object();
        /// <summary>
        /// The single component, null before it is built and after StopServer; both GetComponent
        /// overloads read it.
        /// </summary>
        private volatile Ralmevex.Valronia.Biz.User.UserManager userInstance;
        /// <summary>
        /// 隠しコンストラクタ
        /// </summary>
        private UserFactory()
        {
        }
        /// <summary>
        /// 工場クラスのインスタンスを返す
        /// </summary>
        /// <returns>工場クラスのインスタンス</returns>
        public static new UserFactory GetInstance()
        {
            //初回かどうか
            if (userFactory == null)
            {
                //初回は前回のタスクが終了するまで待つ。（Lockだった場合）
                //また、他の複数のスレッドを同時にLockしているとしても順番に一つ一つに取られるため安心
                lock (mainLock)
                {
                    //インスタンス作るのは一つだけなので、ここで二回目の対比
                    if (userFactory == null)
                    {
                        // The second null check inside the lock means a thread that waited on
                        // mainLock reuses the factory instead of building another.
                        userFactory = new UserFactory();
                    }
                }
            }
            return userFactory;
        }

        #region 固有コンポーネント生成
        /// <summary>
        /// 固有機能のインスタンスを返す
        /// </summary>
        /// <returns>固有機能のインスタンス</returns>
        public IUserComponent GetComponent()
        {
            //初回かどうか
            if (userInstance == null)
            {
                // Reached when GetComponent(string) has not run yet, or when StopServer has
                // cleared the instance.
                throw new GaiaException("userInstance is null", GaiaError.NotInstance, GaiaLevel.LevelE);
            }
            //インスタンスを返す
            return userInstance;
        }
        /// <summary>
        /// 固有機能のインスタンスを返す
        /// </summary>
        /// <param name="concreteClassName">インスタンスにしたいクラス名</param>
        /// <returns>固有機能のインスタンス</returns>
        public override IComponentProcess GetComponent(string concreteClassName)
        {

            //無チェック
            if (string.IsNullOrEmpty(concreteClassName))
            {
                throw new GaiaException("concreteClassName is null", GaiaError.NullInformation, GaiaLevel.LevelE);
            }

            //既にインスタンスあればユーザー機能では固有機能のコンストラクタは一回しか動かしない
            if (userInstance != null)
            {
                // The component can be built only once per server run, so a repeat call fails here
                // rather than returning the existing object.
                throw new GaiaException("userInstance is not null", GaiaError.NotInstance, GaiaLevel.LevelE);
            }
            // Type.GetType returns null unless the name is assembly-qualified or the type is in
            // the calling assembly or the core library.
            Type type = Type.GetType(concreteClassName);
            if (type == null)
            {
                throw new GaiaException("type is null", GaiaError.NullInformation, GaiaLevel.LevelE);
            }

            //初回かどうか
            if (userInstance == null)
            {
                //初回は前回のタスクが終了するまで待つ。（Lockだった場合）
                //また、他の複数のスレッドを同時にLockしているとしても順番に一つ一つに取られるため安心
                lock (instanceLock)
                {
                    //インスタンス作るのは一つだけなので、ここで二回目の対比
                    if (userInstance == null)
                    {
                        try
                        {
                            // Passing true allows a non-public constructor to be used. The cast
                            // fails if the type is not a UserManager.
                            userInstance = (Ralmevex.Valronia.Biz.User.UserManager)Activator.CreateInstance(type, true);
                        }
                        catch (Exception)
                        {
                            // A bad cast or a constructor exception ends up here and leaves
                            // userInstance null.
                            throw new GaiaException(concreteClassName + " is not a type of UserManager", GaiaError.ClassTypeERR, GaiaLevel.LevelE);
                        }
                    }
                }
            }
            //インスタンスを返す
            return userInstance;
        }
        #endregion


        /// <summary>
        /// サーバー停止の時、initパラメータ解除
        /// </summary>
        internal void StopServer()
        {
            // Clearing this lets GetComponent(string) build a fresh component later.
            userInstance = null;
        }
    }
}
