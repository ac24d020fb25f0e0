/*
 * Sends PJL commands, optionally followed by a data payload, to a printer over a raw NetworkAPI
 * connection and collects its reply. Open must succeed before posting: it pings the address,
 * retries RawInit and RawOpen, allocates the unmanaged size and cancel cells and marks the entity
 * opened. Each post wraps the command between the header and trailer bytes, resets the reply
 * fields and runs PjlProcess. PjlProcess writes the bytes in as many passes as needed, then reads
 * 256-byte blocks until the reply looks complete. The post methods and PjlProcess share the
 * command, response, returnBytes, hasResponse and byteNeede fields, so one instance handles one
 * post at a time. Close or Dispose releases the connection and the memory.
 */
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Setting;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using System.Text;
using System.Collections.Generic;
using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Linq;

namespace Ralmevex.Valronia.Biz.ComApi
{
	internal class ComPjlEntity : IComPjlSender, IDisposable
	{
		#region 属性变量
		#region 系统参数key
		/// <summary>
		/// Setting keys read once in the constructor. The timeout is multiplied by 1000 before use,
		/// so it is in seconds, and the retry count gives retryNum + 1 attempts per native step.
		/// </summary>
		private const string PJLPORT = "ComApiPjlPort";
		private const string PJLTIMEOUT = "ComApiSnmpTimeOut";
		private const string PJLRETRYNUM = "ComApiSnmpRetry";
		#endregion

		#region 打印命令相关
		/// <summary>
		/// Status that every NetworkAPI call returns on success; any other value counts as a
		/// failure.
		/// </summary>
		private const int RESULTOK = 0;
		/// <summary>
		/// Capacity in bytes of each read buffer. A read that fills it completely means more data
		/// may follow.
		/// </summary>
		private const int BUFFERSIZE = 256;
		/// <summary>
		/// Form feed that marks a complete reply. PjlPostBytes compares the last received byte
		/// against it, and PjlPostMessage strips it from the text.
		/// </summary>
		private const string ENDSIGN = "\f";//文件末尾标志
		/// <summary>
		/// Sent by Echo, which then looks for ECHORESULT in the reply.
		/// </summary>
		private const string ECHOTEST = "@PJL ECHO Test\r\n";
		private const string ECHORESULT = "@PJL ECHO Test";
		/// <summary>
		/// Header and trailer are the same escape sequence and wrap every packet. PjlPostMessage
		/// also strips a trailing form feed followed by this sequence from replies.
		/// </summary>
		private const string PJL_HEADER = "\x1b%-12345X";
		private const string PJL_END = "\x1b%-12345X";
		private const string ENDSIGN_PJLEnd = "\f\x1b%-12345X";
		#endregion

		#region 内部属性变量
		/// <summary>
		/// pjl发送打开状态
		/// </summary>
		private const int OPENED = 1;
		private const int CLOSED = 0;
		/// <summary>
		/// Set to OPENED only by a successful Open and back to CLOSED by Dispose. While CLOSED,
		/// PjlProcess and Dispose only log.
		/// </summary>
		private int states = CLOSED;
		/// <summary>
		/// Unmanaged cell into which RawInit writes the connection handle; rawData holds the handle
		/// read back from it.
		/// </summary>
		private IntPtr pointerRawData = new IntPtr();
		private IntPtr rawData = new IntPtr();
		private string response = string.Empty;
		/// <summary>
		/// Raw reply bytes, filled by PjlProcess only while byteNeede is set. Each post replaces it
		/// with a new list.
		/// </summary>
		private List<byte> returnBytes = new List<byte>();
		private readonly string address;
		private List<byte> command = new List<byte>();
		private readonly int port;
		private readonly int timeOut;
		private readonly int retryNum;
		public int pjlNumber;
		private bool hasResponse;
		private bool byteNeede;
		private string logFileName = "ComApi_SendPJL";

		/// <summary>
		/// Unmanaged cells passed to every RawWrite and RawRead. The first carries the byte count
		/// to send and receives the count written; the second is a cancel flag set to zero before
		/// writing.
		/// </summary>
		private IntPtr pointerDataSize = new IntPtr(0);
		private IntPtr pointerCancel = new IntPtr(0);
		#endregion
		#endregion

		#region 构造函数
		/// <summary>
		/// int.Parse throws if any of the three settings is missing or not numeric, so the entity
		/// cannot be built without them.
		/// </summary>
		public ComPjlEntity(string address)
		{
			this.address = address;
			port = int.Parse(GetSystemInfo(PJLPORT));
			timeOut = int.Parse(GetSystemInfo(PJLTIMEOUT));
			retryNum = int.Parse(GetSystemInfo(PJLRETRYNUM));
			this.command = new List<byte>();
			this.response = "";
			pjlHeaderList = Encoding.Default.GetBytes(PJL_HEADER);
			pjlEndList = Encoding.Default.GetBytes(PJL_END);
			pjlNumber = 1;
		}
		#endregion

		#region 接口实现

		/// <summary>
		/// 检查通讯
		/// </summary>
		/// <returns></returns>
		public bool Echo()
		{
			// Succeeds only if the printer echoes the test text back; a null result from
			// PjlPostMessage returns false.
			string res = PjlPostMessage(ECHOTEST, true);
			return res != null && res.Contains(ECHORESULT);
		}

		/// <summary>
		/// 返回byte []
		/// </summary>
		/// <returns>返回null，则为失败</returns>
		public List<byte> PjlPostBytes(string com)
		{
			// Makes PjlProcess copy every received byte into returnBytes alongside the decoded
			// text.
			byteNeede = true;
			PjlPostMessage(com, true);
			// An empty reply, including one from an entity that was never opened, gives null here.
			if (returnBytes.Count == 0) return null;
			int length = returnBytes.Count;
			byteNeede = false;
			// The list is returned only when its last byte is the form feed; an unterminated reply
			// gives null.
			if (returnBytes[length -1].Equals((byte)ENDSIGN.ToCharArray()[0]))
			{
				return returnBytes;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 返回byte []
		/// </summary>
		/// <param name="com"></param>
		/// <param name="data"></param>
		/// <returns>返回null，则为失败</returns>
		public List<byte> PjlPostBytesEx(string com,byte[] data,bool hasRes)
		{
			// Same as PjlPostBytes, but data follows the command and the reply is optional. With
			// hasRes false nothing is read, returnBytes stays empty and the result is null.
			byteNeede = true;
			PjlPostMessage(com,data,hasRes);
			if (returnBytes.Count == 0) return null;
			int length = returnBytes.Count;
			byteNeede = false;
			if (returnBytes[length -1].Equals((byte)ENDSIGN.ToCharArray()[0]))
			{
				return returnBytes;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 发送pjl
		/// </summary>
		/// <param name="com"></param>
		/// <param name="hasRes">pjl命令是否有回应</param>
		/// <param name="data">caf文件打印data部分</param>
		/// <returns>失败时为null</returns>
		public string PjlPostMessage(string com,byte[] data,bool hasRes)
		{
			// Rebuilds the whole packet from header, command text in the default encoding,
			// optional data and trailer. PjlProcess sends this list and trims it as parts are
			// accepted.
			command = new List<byte>();
			command.AddRange(pjlHeaderList);
			command.AddRange(Encoding.Default.GetBytes(com));
			if (data != null)
			{
				command.AddRange(data);
			}
			command.AddRange(pjlEndList);
			// Resets the reply state so nothing from an earlier post carries into this one.
			response = "";
			hasResponse = hasRes;
			returnBytes = new List<byte>();
			try
			{
				PjlProcess();
			}
			catch (Exception ex)
			{
				// Any exception from the native calls is rethrown as a GaiaException with a
				// network send/receive error code. Failure codes without an exception only leave
				// response empty.
				throw new GaiaException("PJL Thread Run failed--->" + ex.Message, GaiaError.NETWORK_SEND_REACVDATA_ERROR, GaiaLevel.CRITERIA);
			}
			// An empty reply (entity not opened, write failed, or first read failed) is returned
			// as an empty string, not null.
			if (string.IsNullOrEmpty(response)) return response;
			int length = response.Length;
			// Trims the terminator: "abc\f" becomes "abc", and "abc\f" followed by the trailer
			// loses those ten characters. A reply ending in neither gives null.
			if (response.Substring(length - 1, 1).Equals(ENDSIGN))
			{
				response = response.Substring(0,length -1);
			}
			else if (length > PJL_END.Length && response.Substring(length - PJL_END.Length - 1, PJL_END.Length + 1).Equals(ENDSIGN + PJL_END))
			{
				response = response.Substring(0, length - PJL_END.Length - 1);
			}
			else
			{
				response = null;
			}
			return response;
		}

		/// <summary>
		/// 发送pjl
		/// </summary>
		/// <param name="com"></param>
		/// <param name="hasRes">是否需要回应</param>
		/// <returns>失败时为null</returns>
		public string PjlPostMessage(string com, bool hasRes = true)
		{
			return PjlPostMessage(com, null, hasRes);
		}

		/// <summary>
		/// 发送caf文件
		/// </summary>
		/// <param name="com"></param>
		/// <param name="bytes">caf文件的文件部分</param>
		/// <param name="hasRes">是否需要回应</param>
		/// <returns></returns>
		public string PjlPostMessageEx(string com, byte[] bytes, bool hasRes = true)
		{
			return PjlPostMessage(com, bytes, hasRes);
		}

		/// <summary>
		/// 清空返回数据
		/// </summary>
		public void ResetResponse()
		{
			try
			{
				// Clears the command and reply state, restores the marker count to 1 and allocates
				// new size and cancel cells. Any exception is logged, not thrown.
				command = new List<byte>();
				response = string.Empty;
				pjlNumber = 1;
				pointerDataSize = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
				pointerCancel = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
			}
			catch (Exception e)
			{
				ISystemMonitor monitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
				monitor.WriteLog(address, logFileName, "ComPjlEntity.ResetResponse", "ResetResponse Error: " + e.Message);
			}
		}

		/// <summary>
		/// SetPjlNumber:设置pjl回应数量
		/// </summary>
		/// <param name="num">1~3</param>
		public void SetPjlNumber(int num)
		{
			// The value is stored without a range check. PjlProcess keeps reading until the reply
			// holds at least this many "@PJL" markers.
			this.pjlNumber = num;
		}
		#endregion

		#region 公开方法
		/// <summary>
		/// Open:打开网络连接
		/// </summary>
		/// <returns>是否成功:成功返回true,失败返回false</returns>
		public bool Open()
		{
			// Calling Open on an opened entity only logs and returns true. An address that does
			// not answer a ping fails before any native call.
			ISystemMonitor monitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
			monitor.WriteLog(address, logFileName, "ComPjlEntity.Open", "Started");
			// 检查是否已经开启
			if (states == OPENED)
			{
				monitor.WriteLog(address, logFileName, "ComPjlEntity.Open", "Already opend");
				return true;
			}
			// 检查PING是否有响应
			if (!Ping(address))
			{
				monitor.WriteLog(address, logFileName, "ping(" + address + ")", "error");
				return false;
			}
			// RawInit
			pointerRawData = Marshal.AllocHGlobal(IntPtr.Size);
			// Each native step is tried up to retryNum + 1 times, with a 100 ms pause after each
			// failure. With retryNum 2 that is three attempts and up to 300 ms of pauses.
			int result = -1;
			for (int i = 0; i <= retryNum; i++)
			{
				result = NetworkAPI.RawInit(address, (ushort)port, pointerRawData);
				if (result == RESULTOK)
				{
					break;
				}
				Thread.Sleep(100);
			}
			if (result != RESULTOK)
			{
				// 释放目标RawData内存空间
				Marshal.DestroyStructure(pointerRawData, typeof(IntPtr));
				// 释放内存空间
				Marshal.FreeHGlobal(pointerRawData);
				pointerRawData = IntPtr.Zero;
				monitor.WriteLog(address, logFileName, "ComPjlEntity.Open", "RawInit error ret = " + result);
				return false;
			}

			// RawInit has written the connection handle into pointerRawData. The handle is read
			// out here and passed to every later call.
			rawData = Marshal.ReadIntPtr(pointerRawData);

			// RawOpen
			for (int i = 0; i <= retryNum; i++)
			{
				result = NetworkAPI.RawOpen(rawData);
				if (result == RESULTOK)
				{
					break;
				}
				Thread.Sleep(100);
			}

			if (result != RESULTOK)
			{
				//关闭
				NetworkAPI.RawClose(pointerRawData);
				// 释放目标RawData内存空间
				Marshal.DestroyStructure(rawData, typeof(IntPtr));
				rawData = IntPtr.Zero;
				// 释放内存空间
				Marshal.DestroyStructure(pointerRawData, typeof(IntPtr));
				Marshal.FreeHGlobal(pointerRawData);
				pointerRawData = IntPtr.Zero;
				monitor.WriteLog(address, logFileName, "ComPjlEntity.Open", "RawOpen error ret = " + result);
				return false;
			}
			// These cells are allocated only after both native steps succeed. A failed Open leaves
			// states CLOSED.
			pointerDataSize = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
			pointerCancel = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
			states = OPENED;
			monitor.WriteLog(address, logFileName, "ComPjlEntity.Open", "Finished");
			return true;
		}

		/// <summary>
		/// Close:关闭网络链接
		/// </summary>
		public void Close()
		{
			// Dispose returns early when the entity is already closed, so repeated Close calls
			// only log.
			Dispose();
			states = CLOSED;
		}
		#endregion

		#region 内部方法
		/// <summary>
		/// 发送PJL
		/// </summary>
		private void PjlProcess()
		{
			ISystemMonitor monitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
			monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "Started");
			// Without Open the call returns with response still empty, and PjlPostMessage passes
			// that on as an empty string.
			if (states != OPENED)
			{
				monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "Hasn't opend");
				return;
			}
			int result = -1;
			// RawWrite
			Marshal.StructureToPtr(0, pointerCancel, true);
			bool retry = true;
			
			do 
			{
				// Each pass sends what remains of command, and RawWrite puts the count actually
				// sent into pointerDataSize. Example: if 256 bytes of a 300-byte packet are taken,
				// those 256 are removed and the next pass sends 44.
				byte[] bytes = command.ToArray();
				monitor.WriteLog(address,logFileName, "ComPjlEntity.PjlProcess PJLCommandString====>"  , Encoding.Default.GetString(bytes));
				uint dataSize = (uint)bytes.Length;
				Marshal.StructureToPtr(dataSize, pointerDataSize, false);
				// A pass fails only after retryNum + 1 failed RawWrite calls. The method then
				// returns without reading any reply.
				for (int i = 0; i <= retryNum; i++)
				{
					monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "RawWrite retry(" + i + ")");
					result = NetworkAPI.RawWrite(rawData, command.ToArray(), pointerDataSize, pointerCancel);
					if (result == RESULTOK)
					{
						object lengthObj = Marshal.PtrToStructure(pointerDataSize, typeof(uint));
						if ((uint)lengthObj < (uint)bytes.Length)
						{
							command.RemoveRange(0, int.Parse(lengthObj.ToString()));
						}
						else
						{
							retry = false;
						}
						break;
					}
					Thread.Sleep(100);
				}

				if (result != RESULTOK)
				{
					monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "RawWrite error ret = " + result);
					return;
				}
			} while(retry);

			// When no reply is wanted, a fixed placeholder ending in a form feed is stored, so
			// PjlPostMessage trims it and returns non-null text.
			if (!hasResponse)
			{
				monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "Donnot need response");
				response = "@PJL Temp Response\r\n\f";
				return;
			}

			monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "RawWrite succeed");

			IntPtr data = IntPtr.Zero;
			IntPtr dataLength = IntPtr.Zero;
			// Each attempt gets a fresh 256-byte buffer and length cell. The cell starts at
			// BUFFERSIZE as the capacity and is read back as the received byte count. Each read
			// waits up to timeOut seconds.
			for (int i = 0; i <= retryNum; i++)
			{
				data = Marshal.AllocHGlobal(BUFFERSIZE);
				dataLength = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
				Marshal.StructureToPtr(BUFFERSIZE, dataLength, false);
				result = NetworkAPI.RawRead(rawData, data, dataLength, (uint)(timeOut * 1000), pointerCancel);
				monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "RawRead retry(" + i + ")");
				if (result == RESULTOK)
				{
					break;
				}
				Marshal.DestroyStructure(dataLength, typeof(uint));
				Marshal.FreeHGlobal(dataLength);
				Marshal.FreeHGlobal(data);
				Thread.Sleep(100);
			}

			if (result != RESULTOK)
			{
				monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "RawRead error ret = " + result);
			}

			// Accumulates blocks until one read is shorter than the buffer, ends in byte 12 (the
			// form feed) and leaves at least pjlNumber "@PJL" markers in response. Otherwise it
			// reads again, and it stops as soon as a read fails. Example: with pjlNumber 2, a
			// short block "@PJL A\r\n\f" counts 1, so another read follows.
			while (result == RESULTOK)
			{
				// 获得Data读取内存空间的字符串长度
				int length = (int)Marshal.PtrToStructure(dataLength, typeof(int));

				// 拷贝Data读取内存空间String至字符串
				byte[] bytes = new byte[length];
				Marshal.Copy(data, bytes, 0, length);
				monitor.WriteLogByte(address, logFileName, "ComPjlEntity.PjlProcess RawRead Byte", bytes);
				if (byteNeede)
				{
					foreach (var b in bytes)
					{
						returnBytes.Add(b);
					}
				}
				// Each block is decoded with the default encoding and appended, so the marker
				// count below sees the whole reply so far.
				response += Encoding.Default.GetString(bytes);
				int pjlNumberCur = GetResponsePjlNumber(response);

				// 当全部读取完成或者读取异常时退出
				if (length < BUFFERSIZE)
				{
					if (bytes.Last() == 12)
					{
						if (pjlNumberCur >= pjlNumber)
						{
							// Resets the required count, so the next post waits for one marker
							// unless SetPjlNumber is called again.
							pjlNumber = 1;
							Marshal.DestroyStructure(dataLength, typeof(uint));
							Marshal.FreeHGlobal(dataLength);
							Marshal.FreeHGlobal(data);
							break;
						}
					}
				}
				
				Marshal.DestroyStructure(dataLength, typeof(uint));
				Marshal.FreeHGlobal(dataLength);
				Marshal.FreeHGlobal(data);
				data = Marshal.AllocHGlobal(BUFFERSIZE);
				dataLength = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(uint)));
				Marshal.StructureToPtr(BUFFERSIZE, dataLength, false);
				result = NetworkAPI.RawRead(rawData, data, dataLength, (uint)(timeOut*1000), pointerCancel);
			} // while end
			monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "Response = " + response);
			monitor.WriteLog(address, logFileName, "ComPjlEntity.PjlProcess", "Finished");
		}

		/// <summary>
		/// GetSystemInfo:获得CONFIG文件里面的参数
		/// </summary>
		/// <param name="infoName">要获得的参数名称</param>
		/// <returns>相应参数的值</returns>
		private string GetSystemInfo(string infoName)
		{
			// Reads a setting by key from the shared setting component.
			return SettingFactory.GetInstance().GetComponent().GetSystemSetting(infoName);
		}
		#endregion

		#region IDisposable 成员

		public void Dispose()
		{
			ISystemMonitor monitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
			monitor.WriteLog(address, logFileName, "ComPjlEntity.Dispose", "Started");
			// A closed entity holds no connection or cells, so a second Dispose only logs.
			if (states == CLOSED)
			{
				monitor.WriteLog(address, logFileName, "ComPjlEntity.Dispose", "Already closed");
				return;
			}

			// 关闭网络链接
			NetworkAPI.RawClose(pointerRawData);

			// 释放网络资源内存空间
			Marshal.DestroyStructure(pointerRawData, typeof(IntPtr));

			// 释放内存空间
			Marshal.FreeHGlobal(pointerRawData);
			pointerRawData = IntPtr.Zero;

			// 释放目标RawData内存空间
			Marshal.DestroyStructure(rawData, typeof(IntPtr));
			rawData = IntPtr.Zero;

			// The size and cancel cells allocated in Open are freed last. After this, Open must
			// run again before any post.
			Marshal.DestroyStructure(pointerDataSize, typeof(uint));
			Marshal.FreeHGlobal(pointerDataSize);
			pointerDataSize = IntPtr.Zero;

			Marshal.DestroyStructure(pointerCancel, typeof(uint));
			Marshal.FreeHGlobal(pointerCancel);
			pointerCancel = IntPtr.Zero;
			states = CLOSED;
			monitor.WriteLog(address, logFileName, "ComPjlEntity.Dispose", "Finished");
		}

		#endregion

		/// <summary>
		/// 获取pjl的回应数量
		/// </summary>
		/// <param name="pjlResponse"></param>
		/// <returns></returns>
		public int GetResponsePjlNumber(string pjlResponse)
		{
			// Counts "@PJL" markers by how much shorter the text gets with them removed, divided
			// by the marker length 4. Example: "@PJL A\r\n@PJL B" shrinks by 8, giving 2. The
			// match is case-sensitive.
			return (pjlResponse.Length - pjlResponse.Replace("@PJL", string.Empty).Length)/4;
		}

		/// <summary>PING方法</summary>
		///	<param name="ip">打印机的IP地址</param>
		///	<returns>TRUE:连接成功，FALSE:连接失败</returns>
		public bool Ping(string ip)
		{
			ISystemMonitor monitor = SystemMonitorFactory.GetInstance().GetSystemMonitorComponent().GetSystemMonitor();
			monitor.WriteLog(address, logFileName, "ComPjlEntity.Ping", "ping(" + ip + ")");
			Ping aPing = new Ping();
			bool bReturn = false;
			try
			{
				// Uses the same seconds setting, converted to milliseconds. A non-success status
				// and an exception both give false.
				PingReply pingReply = aPing.Send(ip, timeOut*1000);
				if (pingReply != null)
				{
					if (pingReply.Status == IPStatus.Success)
					{
						bReturn = true;
					}

					bReturn = (pingReply.Status == IPStatus.Success);
				}
			}
			catch (Exception e)
			{
				monitor.WriteLog(address, logFileName, "ComPjlEntity.Ping", "Exception = " + e.Message);
				bReturn = false;
			}
			finally
			{
				aPing.Dispose();
			}
			if (!bReturn)
			{
				// A failed ping is recorded against the address in the setting component; success
				// records nothing here.
				SettingFactory.GetInstance().GetComponent().SetPingStatus(address, false);
			}
			monitor.WriteLog(address, logFileName, "ComPjlEntity.Ping", bReturn ? "Successed" : "error");
			return bReturn;
		}

		private static volatile object fileLock = new object();

		#region 私有变量

		//pjl文件头
		private readonly byte[] pjlHeaderList;

		//pjl文件尾
		private readonly byte[] pjlEndList;
		#endregion
	}
}
