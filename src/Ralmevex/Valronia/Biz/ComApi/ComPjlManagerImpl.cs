/*
 * Singleton entry point for sending PJL to a printer by port name. Each method checks its
 * arguments and then picks a sender by whether the port name is an IP address. USB names in the
 * PjlPostMessage overloads use a short-lived ComPjlEntityMulti. The byte methods and every IP path
 * use ComPjlEntity. Methods without a sender open a fresh entity, check it with Echo, send the
 * command and close it. Methods that take a sender use the caller's object as is for the IP path
 * and leave opening and closing to the caller.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.ComApi
{
    public class ComPjlManagerImpl : IComPjlManager
    {
        /// <summary>
        /// Guards creation of the single instance in GetInstance.
        /// </summary>
        private static readonly object instanceLock = new object();

        private static ComPjlManagerImpl instance;

        /// <summary>
        /// Constructor
        /// </summary>
        private ComPjlManagerImpl()
        {
        }

        /// <summary>
        /// Return ComPjlManager Instance
        /// </summary>
        /// <returns>ComPjlManager Instance</returns>
        public static ComPjlManagerImpl GetInstance()
        {
            // Double-checked locking: the unlocked test skips the lock once the instance exists,
            // and the second test stops two threads that both passed the first test from creating
            // two instances.
            if (instance == null)
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new ComPjlManagerImpl();
                    }
                }
            }

            return instance;
        }

        /// <summary>
        /// Release ComPjlManager Instance
        /// </summary>
        public static void Release()
        {
            // Only drops the reference; the next GetInstance call builds a new instance.
            instance = null;
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <param name="command">[IN]コマンド</param>
        /// <param name="hasResponse">[IN]応答有無</param>
        /// <returns>
        /// 応答結果（Null：正常、String:異常時の情報）
        /// </returns>
        public string PjlPostMessage(string portMode, string command, bool hasResponse = true)
        {
            // Passes null data, so only the command text is sent.
            return PjlPostMessage(portMode, command, null, hasResponse);
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="sender">[IN]PJL送信オブジェクト</param>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <param name="command">[IN]コマンド</param>
        /// <param name="hasResponse">[IN]応答有無</param>
        /// <returns>
        /// 応答結果（Null：正常、String:異常時の情報）
        /// </returns>
        public string PjlPostMessage(IComPjlSender sender, string portMode, string command, bool hasResponse = true)
        {
            return PjlPostMessage(sender, portMode, command, null, hasResponse);
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <param name="command">[IN]コマンド</param>
        /// <param name="data">[IN]バイナリデータ</param>
        /// <param name="hasResponse">[IN]応答有無</param>
        /// <returns>
        /// 応答結果（Null：正常、String:異常時の情報）
        /// </returns>
        public string PjlPostMessage(string portMode, string command, byte[] data, bool hasResponse = true)
        {
            // Both arguments are required; an empty string is rejected just like null.
            if (string.IsNullOrEmpty(portMode))
            {
                throw new GaiaException("PortMode is null",
                    GaiaError.INT_ILLEGALPARM,
                    GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }
            if (string.IsNullOrEmpty(command))
            {
                throw new GaiaException("command is null",
                    GaiaError.INT_ILLEGALPARM,
                    GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }

            // USB path: a new ComPjlEntityMulti is used for this one command. Its two-argument
            // PjlPostMessage has no data parameter, so data is not sent on this path.
            if (!IPValidater.CheckIPV4(portMode) && !IPValidater.CheckIPV6(portMode))
            {
                var entity = new ComPjlEntityMulti(portMode);

                // Open's result is not checked. If Open fails, the port stays closed, Echo gets an
                // empty reply and returns false, and this method returns string.Empty.
                entity.Open();

                bool isOpen = entity.Echo();

                if (!isOpen)
                {
                    entity.Close();
                    // string.Empty means the printer failed the echo check. A null result comes
                    // from the entity when the reply has no recognised trailer.
                    return string.Empty;
                }

                string ret = entity.PjlPostMessage(command, hasResponse);

                entity.Close();

                return ret;
            }
            // IP path: a ComPjlEntity is opened and checked the same way, and it receives the
            // binary data too.
            var entity2 = new ComPjlEntity(portMode);

            entity2.Open();

            bool isOpen2 = entity2.Echo();

            if (!isOpen2)
            {
                entity2.Close();
                return string.Empty;
            }

            string ret2 = entity2.PjlPostMessage(command, data, hasResponse);

            entity2.Close();

            return ret2;
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="sender">[IN]PJL送信オブジェクト</param>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <param name="command">[IN]コマンド</param>
        /// <param name="data">[IN]バイナリデータ</param>
        /// <param name="hasResponse">[IN]応答有無</param>
        /// <returns>
        /// 応答結果（Null：正常、String:異常時の情報）
        /// </returns>
        public string PjlPostMessage(IComPjlSender sender, string portMode, string command, byte[] data, bool hasResponse = true)
        {
            if (string.IsNullOrEmpty(portMode))
            {
                throw new GaiaException("PortMode is null",
                    GaiaError.INT_ILLEGALPARM,
                    GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }
            if (string.IsNullOrEmpty(command))
            {
                throw new GaiaException("command is null",
                    GaiaError.INT_ILLEGALPARM,
                    GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }

            // The USB path ignores sender and opens its own entity, just as the overload without a
            // sender does.
            if (!IPValidater.CheckIPV4(portMode) && !IPValidater.CheckIPV6(portMode))
            {
                var entity = new ComPjlEntityMulti(portMode);

                entity.Open();

                bool isOpen = entity.Echo();

                if (!isOpen)
                {
                    entity.Close();
                    return string.Empty;
                }

                string ret = entity.PjlPostMessage(command, hasResponse);

                entity.Close();

                return ret;
            }

            // For IP ports the caller's sender must be a ComPjlEntity, or the cast throws
            // InvalidCastException. The caller must already have opened it and remains responsible
            // for closing it, since no Open, Echo or Close is called here.
            var entity2 = (ComPjlEntity)sender;

            return entity2.PjlPostMessage(command, data, hasResponse);
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <param name="command">[IN]コマンド</param>
        /// <returns>
        /// 取得結果
        /// </returns>
        public List<byte> PjlPostBytes(string portMode, string command)
        {
            #region チェック処理

            // Validation matches PjlPostMessage; an empty portMode or command throws before any
            // port is touched.
            if (string.IsNullOrEmpty(portMode))
            {
                throw new GaiaException("portMode is null",
                            GaiaError.INT_ILLEGALPARM,
                            GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }
            if (string.IsNullOrEmpty(command))
            {
                throw new GaiaException("command is null",
                     GaiaError.INT_ILLEGALPARM,
                     GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }

            #endregion

            // Both branches create a ComPjlEntity, whatever the kind of port.
            if (!IPValidater.CheckIPV4(portMode) && !IPValidater.CheckIPV6(portMode))
            {
                var entity = new ComPjlEntity(portMode);

                entity.Open();

                bool isOpen = entity.Echo();

                if (!isOpen)
                {
                    entity.Close();
                    // A failed echo check gives null here, where PjlPostMessage gives
                    // string.Empty.
                    return null;
                }

                var ret = entity.PjlPostBytes(command);

                entity.Close();

                return ret;
            }

            var entity2 = new ComPjlEntity(portMode);

            entity2.Open();

            bool isOpen2 = entity2.Echo();

            if (!isOpen2)
            {
                entity2.Close();
                return null;
            }

            var ret2 = entity2.PjlPostBytes(command);

            entity2.Close();

            return ret2;
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="sender">[IN]PJL送信オブジェクト</param>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <param name="command">[IN]コマンド</param>
        /// <returns>
        /// 取得結果
        /// </returns>
        public List<byte> PjlPostBytes(IComPjlSender sender, string portMode, string command)
        {
            #region チェック処理

            if (string.IsNullOrEmpty(portMode))
            {
                throw new GaiaException("portMode is null",
                            GaiaError.INT_ILLEGALPARM,
                            GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }
            if (string.IsNullOrEmpty(command))
            {
                throw new GaiaException("command is null",
                     GaiaError.INT_ILLEGALPARM,
                     GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);
            }
            #endregion

            // Both branches cast the caller's sender to ComPjlEntity and send without opening or
            // closing it.
            if (!IPValidater.CheckIPV4(portMode) && !IPValidater.CheckIPV6(portMode))
            {

                return ((ComPjlEntity) sender).PjlPostBytes(command);
            }

            return ((ComPjlEntity) sender).PjlPostBytes(command);
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <param name="command">[IN]コマンド</param>
        /// <param name="data">[IN]バイナリデータ</param>
        /// <param name="hasResponse">[IN]応答有無</param>
        /// <returns>
        /// 取得結果
        /// </returns>
        public List<byte> PjlPostBytesEx(string portMode, string command, byte[] data, bool hasResponse = true)
        {
            // No argument checks run here; an empty portMode or command reaches ComPjlEntity
            // unchanged.
            var entity = new ComPjlEntity(portMode);

            entity.Open();

            bool isOpen = entity.Echo();

            if (!isOpen)
            {
                entity.Close();
                return null;
            }

            var ret = entity.PjlPostBytesEx(command, data, hasResponse);

            entity.Close();

            return ret;
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="sender">[IN]PJL送信オブジェクト</param>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <param name="command">[IN]コマンド</param>
        /// <param name="data">[IN]バイナリデータ</param>
        /// <param name="hasResponse">[IN]応答有無</param>
        /// <returns>
        /// 取得結果
        /// </returns>
        public List<byte> PjlPostBytesEx(IComPjlSender sender, string portMode, string command, byte[] data, bool hasResponse = true)
        {

            // Sends through the caller's object, which must be a ComPjlEntity; portMode is not
            // consulted.
            var entity = (ComPjlEntity) sender;

            return entity.PjlPostBytesEx(command, data, hasResponse);
        }

        /// <summary>
        /// ポートにより、PJL送信オブジェクトが生成する
        /// </summary>
        /// <param name="portMode">[IN]ポートモード</param>
        /// <returns>
        /// 処理結果（IComPjlSender:PJL送信を実現するクラス）
        /// </returns>
        public IComPjlSender GetPjlSender(string portMode)
        {
            // The message names an IP address, but USB port names are accepted too.
            if (string.IsNullOrEmpty(portMode))
                throw new GaiaException("IPAddress is null",
                        GaiaError.INT_ILLEGALPARM,
                        GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);

            // A non-IP name gets a ComPjlEntityMulti and an IP address gets a ComPjlEntity. Either
            // comes back unopened, so the caller must call Open before sending.
            if (!IPValidater.CheckIPV4(portMode) && !IPValidater.CheckIPV6(portMode))
            {
                return new ComPjlEntityMulti(portMode);
            }

            return new ComPjlEntity(portMode);
        }
    }
}
