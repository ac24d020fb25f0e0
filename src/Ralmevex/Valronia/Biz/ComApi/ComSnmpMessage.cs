/*
 * Collects the MIB values returned for one address. A producer adds values with SetSnmpMessage and
 * ends the set with a null; GetSnmpMessage blocks until that null arrives and then returns the
 * list.
 */
using System.Collections.Generic;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.ComApi;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// データ受取クラス
    /// </summary>
    public class ComSnmpMessage
    {
        private List<MibInfo> _mibInfo;
        private string _address;

        //Ready
        private bool _ready = false;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public ComSnmpMessage(string address)
        {
            _address = address;
            _mibInfo = new List<MibInfo>();
        }

        /// <summary>
        /// Snmpメッセージ
        /// </summary>
        /// <param name="mib"></param>
        public void SetSnmpMessage(MibInfo mib)
        {
            // Once the set is ready, later values, including further nulls, are dropped without
            // taking the lock.
            if (_ready) return;
            //同期待ち
            lock (_syncLock)
            {
                if (mib == null)
                    _ready = true;
                else
                    _mibInfo.Add(mib);
            }
        }

        /// <summary>
        /// ゲット
        /// </summary>
        /// <returns></returns>
        public List<MibInfo> GetSnmpMessage()
        {
            // Polls every 100 ms with no time limit, so the caller waits forever if the closing
            // null never arrives.
            while (!_ready)
            {
                Thread.Sleep(100);
            }
            return _mibInfo;
        }

        /// <summary>
        /// Readyかどうかのチェック
        /// </summary>
        /// <returns></returns>
        public bool IsReady()
        {
            return _ready;
        }

        /// <summary>
        /// IP地址
        /// </summary>
        /// <returns></returns>
        public string GetAddress()
        {
            return _address;
        }

        /// <summary>
        /// Static, so adds from every message instance take turns on this one lock.
        /// </summary>
        private static volatile object _syncLock = new object();
    }
}
