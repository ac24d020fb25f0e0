/*
 * Sends PJL commands to a printer over a USB port name or an IP address through the native
 * CommonAPI port functions, and returns the printer's text or byte reply. The constructor reads
 * port, timeout and retry settings. Open must succeed before any send, because PjlProcess does
 * nothing while the state is closed. Open initialises and opens the native port and allocates the
 * unmanaged blocks that PjlProcess reuses for every write and read. PjlPostMessage wraps each
 * command in PJL framing, runs PjlProcess synchronously and strips the reply's trailer. Close or
 * Dispose releases the port and every unmanaged block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;

namespace Ralmevex.Valronia.Biz.ComApi
{
    /// <summary>
    /// pjlコマンドを通信を実現するクラス
    /// </summary>
    class ComPjlEntityMulti : IComPjlSender, IDisposable
    {
        /// <summary>
        /// コネクションのタイムアウト時間
        /// </summary>
        private const string PJLTIMEOUT = "ComApiSnmpTimeOut";

        /// <summary>
        /// 一回PJLコミュニケーションのリトライ回数
        /// </summary>
        private const string PJLRETRYNUM = "ComApiSnmpRetry";

        /// <summary>
        /// Status code that every CommonAPI port call returns on success; each retry loop compares
        /// against it.
        /// </summary>
        private const int RESULTOK = 0;
        /// <summary>
        /// Capacity in bytes of the unmanaged read buffer. A read that fills all of it is taken to
        /// mean more reply data is waiting.
        /// </summary>
        private const int BUFFERSIZE = 256;
        /// <summary>
        /// Form feed that ends a PJL reply; PjlPostMessage strips it from the reply.
        /// </summary>
        private const string ENDSIGN = "\f";
        /// <summary>
        /// Echo probe: the printer repeats the text after ECHO, so Echo checks whether the reply
        /// contains Echoresult.
        /// </summary>
        private const string Echotest = "@PJL ECHO Test\r\n";
        private const string Echoresult = "@PJL ECHO Test";
        /// <summary>
        /// PJL Universal Exit Language sequence (9 characters), placed both before and after every
        /// command that is sent.
        /// </summary>
        private const string PjlHeader = "\x1B%-12345X";
        /// <summary>
        /// Form feed followed by the exit sequence, 10 characters in all. It is the second reply
        /// ending that PjlPostMessage accepts and trims.
        /// </summary>
        private const string ENDSIGN_PJLEnd = "\f\x1B%-12345X";

        /// <summary>
        /// Values of _states. OPENED is set only at the end of a successful Open, and CLOSED is set
        /// again by Dispose.
        /// </summary>
        private const int OPENED = 1;
        private const int CLOSED = 0;
        /// <summary>
        /// Unmanaged slot that PortInit fills with the native port handle. Open copies that handle
        /// into _portData.
        /// </summary>
        private IntPtr _pointerPortData;
        private IntPtr _portData;
        /// <summary>
        /// Unmanaged copy of the USB or network settings struct. It is passed to PortInit and freed
        /// in Open's finally block.
        /// </summary>
        private IntPtr _portMode;
        private readonly string _portName;
        /// <summary>
        /// Framed command that PjlProcess sends. It is set by PjlPostMessage just before each send.
        /// </summary>
        private string _command;
        /// <summary>
        /// These four blocks are allocated by Open (or ResetResponse) and reused by every
        /// PjlProcess call: the write length, the cancel flag, the read size in and out, and the
        /// 256-byte read buffer.
        /// </summary>
        private IntPtr _pointerDataSize;
        private IntPtr _pointerCancel;
        private IntPtr _pointerBufferSize;
        private IntPtr _pointerBuffer;
        private int _states = CLOSED;

        /// <summary>
        /// USB settings are kept in both a 32-bit and a 64-bit layout. Open marshals one of them
        /// depending on _isX64.
        /// </summary>
        private readonly USBPORTMODE_x86 _usbInfo32;

        private readonly USBPORTMODE_x64 _usbInfo64;
        private readonly NETPORTMODE_x86 _networkInfo32;
        private readonly NETPORTMODE_x86 _networkInfo64;
        private readonly int _timeOut;
        private readonly int _retryNum;
        /// <summary>
        /// Copied from PjlPostMessage's hasResponse argument; when false, PjlProcess returns right
        /// after the write.
        /// </summary>
        private bool _hasResponse;
        /// <summary>
        /// Set from Environment.Is64BitOperatingSystem, so it follows the bitness of the OS and not
        /// of the process.
        /// </summary>
        private readonly bool _isX64 = false;
        // PJLのレスポンス
        private string _response = string.Empty;
        private const string OSVERSION = "OSVersion";
        private const string X64 = "x64";

        public int pjlNumber = 0;

        /// <summary>
        /// Set to true by PjlProcess when the write fails after all retries, or when no reply is
        /// expected.
        /// </summary>
        private bool _overFlg = false;

        // PJLのレスポンス（バイト列）
        private List<byte> _returnBytes = new List<byte>();

        // バイト列の取得要否
        private bool _byteNeede = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="portName">[IN]接続先のIPアドレス</param>
        public ComPjlEntityMulti(string portName)
        {
            // pjlNumber starts at 1. Only SetPjlNumber and ResetResponse change it in this class.
            this.pjlNumber = 1;

            if (Environment.Is64BitOperatingSystem)
            {
                _isX64 = true;
            }

            _portName = portName;

            // Any port name that is not an IPv4 or IPv6 address is treated as a USB port name.
            if (!IPValidater.CheckIPV4(_portName) && !IPValidater.CheckIPV6(_portName))
            {
                // A missing setting or a parse failure for any USB value drops every USB field to
                // the fixed defaults below. Fields that were already parsed are overwritten too.
                try
                {
                    _usbInfo32.WriteTotalTimeout = uint.Parse(GetSystemInfo("WriteTotalTimeout"));

                    _usbInfo32.ReadTotalTimeout = uint.Parse(GetSystemInfo("ReadTotalTimeout"));

                    _usbInfo32.ReadDeviceId = uint.Parse(GetSystemInfo("ReadDeviceId"));

                    _usbInfo32.StatusCheck = uint.Parse(GetSystemInfo("StatusCheck"));

                    _usbInfo32.ReadDescriptor = uint.Parse(GetSystemInfo("ReadDescriptor"));

                    _usbInfo64.WriteTotalTimeout = ulong.Parse(GetSystemInfo("WriteTotalTimeout"));

                    _usbInfo64.ReadTotalTimeout = ulong.Parse(GetSystemInfo("ReadTotalTimeout"));

                    _usbInfo64.ReadDeviceId = ulong.Parse(GetSystemInfo("ReadDeviceId"));

                    _usbInfo64.StatusCheck = ulong.Parse(GetSystemInfo("StatusCheck"));

                    _usbInfo64.ReadDescriptor = ulong.Parse(GetSystemInfo("ReadDescriptor"));
                }
                catch (Exception)
                {
                    _usbInfo32.WriteTotalTimeout = 1;

                    _usbInfo32.ReadTotalTimeout = 5;

                    _usbInfo32.ReadDeviceId = 1;

                    _usbInfo32.StatusCheck = 1;

                    _usbInfo32.ReadDescriptor = 1;

                    _usbInfo64.WriteTotalTimeout = 1;

                    _usbInfo64.ReadTotalTimeout = 5;

                    _usbInfo64.ReadDeviceId = 1;

                    _usbInfo64.StatusCheck = 1;

                    _usbInfo64.ReadDescriptor = 1;
                }
            }
            else
            {
                // The network path has no fallback, so a missing or non-numeric setting makes the
                // constructor throw.
                _networkInfo32.PortNumber = ushort.Parse(GetSystemInfo("ComApiPjlPort"));

                _networkInfo32.Reserved = ushort.Parse(GetSystemInfo("Reserved"));

                _networkInfo32.Timeout = ushort.Parse(GetSystemInfo("Timeout"));

                _networkInfo64.PortNumber = ushort.Parse(GetSystemInfo("ComApiPjlPort"));

                _networkInfo64.Reserved = ushort.Parse(GetSystemInfo("Reserved"));

                _networkInfo64.Timeout = ushort.Parse(GetSystemInfo("Timeout"));
            }

            // _timeOut is in seconds and is multiplied by 1000 for PortRead. _retryNum is the
            // number of extra attempts: 2 gives 3 calls to each port function.
            _timeOut = int.Parse(GetSystemInfo(PJLTIMEOUT));

            _retryNum = int.Parse(GetSystemInfo(PJLRETRYNUM));

            _command = "";

            _response = "";
        }

        /// <summary>
        /// PJLの接続を確認する(一時コネクション)
        /// </summary>
        /// <returns>
        ///     True: 正常な応答がある
        ///     False: 正常な応答がない
        /// </returns>
        public bool Echo()
        {
            // Sends the probe over the already opened port. A closed port yields an empty reply,
            // so this returns false.
            string res = PjlPostMessage(Echotest);

            // res is null when the reply lacks a recognised trailer, and then the check fails.
            return res != null && res.Contains(Echoresult);
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="command">[IN]コマンド</param>
        /// <returns>
        /// 応答結果（Null：正常、String:異常時の情報）
        /// </returns>
        public List<byte> PjlPostBytes(string command)
        {
            // While _byteNeede is true, PjlProcess also copies every raw read chunk into
            // _returnBytes. The text result of the call is discarded here.
            _byteNeede = true;

            PjlPostMessage(command);

            _byteNeede = false;

            // PjlPostMessage replaces _returnBytes with a new list on each call, so the list
            // returned here holds only this command's bytes.
            return _returnBytes;
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="command">[IN]コマンド</param>
        /// <param name="hasResponse">[IN]応答有無</param>
        /// <returns>
        /// 応答結果（Null：正常、String:異常時の情報）
        /// </returns>
        public string PjlPostMessage(string command, bool hasResponse = true)
        {
            if (string.IsNullOrEmpty(command))
                throw new GaiaException("command is null",
                        GaiaError.INT_ILLEGALPARM,
                        GaiaLevel.CONST_INT_SYSERRORLEVELFATAL);

            // Example: "@PJL INFO ID\r\n" becomes ESC%-12345X@PJL INFO ID\r\nESC%-12345X.
            _command = PjlHeader + command + PjlHeader;

            _response = "";

            _hasResponse = hasResponse;

            // Reset before each send so byte replies from earlier commands do not carry over.
            _returnBytes = new List<byte>();

            #region 通信処理を呼び出し

            try
            {
                _overFlg = false;

                // Runs synchronously on the calling thread. Any exception from the native calls is
                // replaced by the GaiaException below.
                PjlProcess(new object());
            }
            catch
            {
                throw new GaiaException("PJL Thread Run failed",
                    GaiaError.INT_FORWARDERROR,
                    GaiaLevel.CONST_INT_SYSERRORLEVELMAJOR);
            }

            #endregion


            // 通信結果をチェックする
            if (string.IsNullOrEmpty(_response))
                return _response;

            int len = _response.Length;

            // Example: a 40-character reply ending in "\f" returns its first 39 characters. A
            // reply ending in form feed plus exit sequence loses its last 10 characters. Any other
            // ending turns the result into null.
            if (_response.Substring(len - 1, 1).Equals(ENDSIGN))
            {
                _response = _response.Substring(0, len - 1);
            }
            else if (len >= 10 && _response.Substring(len - 10, 10).Equals(ENDSIGN_PJLEnd))
            {
                _response = _response.Substring(0, len - 10);
            }
            else
            {
                _response = null;
            }

            return _response;
        }

        /// <summary>
        /// Clears the command and reply text and points the four write and read block fields at
        /// newly allocated unmanaged memory. pjlNumber is reset to 1.
        /// </summary>
        public void ResetResponse()
        {
            _command = string.Empty;

            _response = string.Empty;

            _pointerDataSize = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));

            _pointerCancel = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));

            _pointerBufferSize = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)));

            _pointerBuffer = Marshal.AllocHGlobal(BUFFERSIZE);

            this.pjlNumber = 1;
        }

        public void SetPjlNumber(int num)
        {
            this.pjlNumber = num;
        }
        
        /// <summary>
        /// Returns true at once if the port is already open. Otherwise it returns false when
        /// PortInit or PortOpen fails after all retries, and true after allocating the I/O blocks.
        /// </summary>
        public bool Open()
        {
            if (_states == OPENED)
                return true;

            #region ポートの設定を行う

            try
            {
                #region ポートモードの作成

                // The settings struct is chosen by port kind and OS bitness, then copied into
                // unmanaged memory for PortInit.
                if (!IPValidater.CheckIPV4(_portName) && !IPValidater.CheckIPV6(_portName))
                {
                    if (_isX64)
                    {
                        _portMode =
                            Marshal.AllocHGlobal(Marshal.SizeOf(_usbInfo64));

                        Marshal.StructureToPtr(_usbInfo64, _portMode, false);
                    }
                    else
                    {
                        _portMode =
                            Marshal.AllocHGlobal(Marshal.SizeOf(_usbInfo32));

                        Marshal.StructureToPtr(_usbInfo32, _portMode, false);
                    }
                }
                else
                {
                    if (_isX64)
                    {
                        _portMode =
                            Marshal.AllocHGlobal(Marshal.SizeOf(_usbInfo64));

                        Marshal.StructureToPtr(_networkInfo64, _portMode, false);
                    }
                    else
                    {
                        _portMode =
                            Marshal.AllocHGlobal(Marshal.SizeOf(_usbInfo32));

                        Marshal.StructureToPtr(_networkInfo32, _portMode, false);
                    }
                }

                #endregion

                #region 初期化

                // Room for one native pointer, which PortInit writes the port handle into.
                _pointerPortData = Marshal.AllocHGlobal(IntPtr.Size);

                int resultInt = -1;

                // With _retryNum = 2, PortInit is tried up to three times, with a 100 ms sleep
                // after each failure.
                for (int i = 0; i <= _retryNum; i++)
                {
                    // USB names use PortType.USB. Both IPv4 and IPv6 addresses are passed as
                    // PortType.IPv6.
                    if (!IPValidater.CheckIPV4(_portName) && !IPValidater.CheckIPV6(_portName))
                        resultInt = CommonAPI.PortInit((UInt32)PortType.USB, _portName, _portMode, _pointerPortData);
                    else
                        resultInt = CommonAPI.PortInit((UInt32)PortType.IPv6, _portName, _portMode, _pointerPortData);
                    if (resultInt == RESULTOK)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }

                // On failure only the handle slot is released, and the state stays closed.
                if (resultInt != RESULTOK)
                {
                    Marshal.DestroyStructure(_pointerPortData, typeof(IntPtr));

                    Marshal.FreeHGlobal(_pointerPortData);

                    _pointerPortData = IntPtr.Zero;

                    return false;
                }

                #endregion

                #region ポートオープン

                // Dereferences the slot to get the handle that PortOpen, PortWrite and PortRead
                // take.
                _portData = Marshal.ReadIntPtr(_pointerPortData);

                for (int i = 0; i <= _retryNum; i++)
                {
                    resultInt = CommonAPI.PortOpen(_portData);
                    if (resultInt == RESULTOK)
                    {
                        break;
                    }
                    Thread.Sleep(100);
                }

                // When PortOpen fails, the port is closed through the slot and both handle fields
                // are cleared, so Dispose has nothing left to release.
                if (resultInt != RESULTOK)
                {
                    CommonAPI.PortClose(_pointerPortData);

                    Marshal.DestroyStructure(_portData, typeof(IntPtr));

                    _portData = IntPtr.Zero;

                    Marshal.DestroyStructure(_pointerPortData, typeof(IntPtr));

                    Marshal.FreeHGlobal(_pointerPortData);

                    _pointerPortData = IntPtr.Zero;

                    return false;
                }

                #endregion
            }
            catch (Exception)
            {
                // Any exception during setup is replaced by a plain Exception, so its original
                // type and message are lost to the caller.
                throw new Exception("Open failed.");
            }
            finally
            {
                // Runs on both success and failure; the settings block is needed only during
                // PortInit.
                Marshal.FreeHGlobal(_portMode);

                _portMode = IntPtr.Zero;
            }

            #endregion

            #region 書き込みデータ作成

            // These blocks exist only from here until Dispose. PjlProcess writes into them on
            // every call.
            _pointerDataSize = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));

            _pointerCancel = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(UInt32)));

            _pointerBufferSize = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Int32)));

            _pointerBuffer = Marshal.AllocHGlobal(BUFFERSIZE);

            #endregion

            // The state is set last, so a failed Open leaves the object closed and PjlProcess
            // inert.
            _states = OPENED;

            return true;
        }

        /// <summary>
        /// Dispose already sets the state to CLOSED; calling Close twice is a no-op the second
        /// time.
        /// </summary>
        public void Close()
        {
            Dispose();

            this._states = CLOSED;
        }

        /// <summary>
        /// PJLの通信
        /// </summary>
        /// <param name="param">[IN]コマンド</param>
        private void PjlProcess(object param)
        {
            // When the port is not open this returns silently, and the caller sees an empty reply.
            if (_states != OPENED)
                return;

            #region 書き込みデータ作成

            // The length handed to PortWrite is the command's character count.
            UInt32 commandLen = (uint)_command.Length;

            byte[] commandByte = Encoding.Default.GetBytes(_command);

            UInt32 commandByteLen = (UInt32)commandByte.Length;

            Marshal.StructureToPtr(commandLen, _pointerDataSize, false);

            // Clears the cancel flag before each transfer; the same flag is passed to both
            // PortWrite and PortRead.
            Marshal.StructureToPtr(0, _pointerCancel, true);

            #endregion

            #region 書き込み

            int resultInt2 = -1;

            // The write gets the same number of attempts as Open's loops, 100 ms apart.
            for (int i = 0; i <= _retryNum; i++)
            {
                resultInt2 = CommonAPI.PortWrite(_portData, _command, _pointerDataSize, _pointerCancel);
                if (resultInt2 == RESULTOK)
                {
                    break;
                }
                Thread.Sleep(100);
            }

            if (resultInt2 != RESULTOK)
            {
                _overFlg = true;
                return;
            }

            #endregion

            // Fire-and-forget commands end here, leaving _response empty.
            if (!_hasResponse)
            {
                _overFlg = true;
                return;
            }
            #region 読み込みデータ作成

            // Tells PortRead the buffer capacity. After a read, the same slot holds the number of
            // bytes received.
            Marshal.StructureToPtr(BUFFERSIZE, _pointerBufferSize, false);

            #endregion

            #region 読み込み

            // Only the first read is retried. Later reads in the loop below are tried once, and a
            // failure ends the loop.
            for (int i = 0; i <= _retryNum; i++)
            {
                resultInt2 = CommonAPI.PortRead(_portData, _pointerBuffer, _pointerBufferSize, (UInt32)(_timeOut * 1000), _pointerCancel);
                if (resultInt2 == RESULTOK)
                {
                    break;
                }
                Thread.Sleep(100);
            }

            // Example: a 600-byte reply arrives as chunks of 256, 256 and 88; the 88-byte chunk is
            // shorter than the buffer and ends the loop. A reply that is an exact multiple of 256
            // needs one more read, which must fail or return fewer bytes.
            while (resultInt2 == RESULTOK)
            {
                int int32Val = (int)Marshal.PtrToStructure(_pointerBufferSize, typeof(Int32));

                byte[] byteArray = new byte[int32Val];

                Marshal.Copy(_pointerBuffer, byteArray, 0, int32Val);

                #region メモリを変換

                if (_byteNeede)
                {
                    foreach (var item in byteArray)
                    {
                        _returnBytes.Add(item);
                    }
                }

                // Each chunk is decoded on its own, so a multi-byte character split across two
                // chunks is decoded in two halves.
                _response += Encoding.Default.GetString(byteArray);

                #endregion

                if (int32Val < BUFFERSIZE)
                {
                    return;
                }

                //  すべてのデータを読み出すためにタイムアウト、リトライの区間ループ
                resultInt2 = CommonAPI.PortRead(_portData, _pointerBuffer, _pointerBufferSize, (UInt32)(_timeOut * 1000), _pointerCancel);
            }

            #endregion
        }

        /// <summary>
        /// Reads one named value from the shared settings component on every call, without caching.
        /// </summary>
        private static string GetSystemInfo(string infoName)
        {
            var comSetting = SettingFactory.GetInstance().GetComponent();

            return comSetting.GetSystemSetting(infoName);
        }

        /// <summary>
        /// Does nothing when the object is closed, so releases never run twice. The port is closed
        /// through the handle slot before that slot is freed.
        /// </summary>
        public void Dispose()
        {
            if (_states == CLOSED)
                return;

            CommonAPI.PortClose(_pointerPortData);

            Marshal.DestroyStructure(_pointerPortData, typeof(IntPtr));

            Marshal.FreeHGlobal(_pointerPortData);

            _pointerPortData = IntPtr.Zero;

            Marshal.DestroyStructure(_portData, typeof(IntPtr));

            _portData = IntPtr.Zero;

            Marshal.DestroyStructure(_pointerDataSize, typeof(UInt32));

            Marshal.FreeHGlobal(_pointerDataSize);

            _pointerDataSize = IntPtr.Zero;

            Marshal.DestroyStructure(_pointerCancel, typeof(UInt32));

            Marshal.FreeHGlobal(_pointerCancel);

            _pointerCancel = IntPtr.Zero;

            Marshal.DestroyStructure(_pointerBufferSize, typeof(Int32));

            Marshal.FreeHGlobal(_pointerBufferSize);

            _pointerBufferSize = IntPtr.Zero;

            // The read buffer holds raw bytes, so it is only freed.
            Marshal.FreeHGlobal(_pointerBuffer);

            _pointerBuffer = IntPtr.Zero;

            Marshal.FreeHGlobal(_portMode);

            _portMode = IntPtr.Zero;

            _states = CLOSED;
        }

        /// <summary>
        /// Returns true for any argument without contacting the device.
        /// </summary>
        public bool Ping(string ip)
        {
            return true;
        }
    }
}
