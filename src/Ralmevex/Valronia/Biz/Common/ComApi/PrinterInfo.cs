/*
 * Holds one printer's identity and connection details as plain settable properties. These cover
 * hardware and network identifiers, maker and model names, SNMP system fields and read community,
 * a numeric type, a serial number, the connection way and a save flag. No property validates or
 * converts what it stores.
 */
using System;

namespace Ralmevex.Valronia.Biz.Common.ComApi
{
	/// <summary>
	/// 打印机信息
	/// </summary>
	public class PrinterInfo
	{
		#region 属性变量
		private string macAddress;
		private string manuName;
		private string modelName;
		private string nicName;
		private string port;
		private string shortPrinterName;
		private string sysContact;
		private string sysLocation;
		private string sysName;
		/// <summary>
		/// Unsigned type code, stored as given with no range check.
		/// </summary>
		private uint type;
		private string serialNumber;
		/// <summary>
		/// MIB OID string kept alongside the community string for SNMP queries; this class only
		/// stores it.
		/// </summary>
		private string backUpMacMIBOid;
		private string readSNMPCommunity;
		private string connectWay;
		/// <summary>
		/// Plain flag with no behaviour in this class; it starts false.
		/// </summary>
		private bool isSave;
		#endregion

		#region 属性
		public string MacAddress
		{
			get { return macAddress; }
			set { macAddress = value; }
		}

		public string ManuName
		{
			get { return manuName; }
			set { manuName = value; }
		}

		public string ModelName
		{
			get { return modelName; }
			set { modelName = value; }
		}

		public string NicName
		{
			get { return nicName; }
			set { nicName = value; }
		}

		public string Port
		{
			get { return port; }
			set { port = value; }
		}

		public string ShortPrinterName
		{
			get { return shortPrinterName; }
			set { shortPrinterName = value; }
		}

		public string SysContact
		{
			get { return sysContact; }
			set { sysContact = value; }
		}

		public string SysLocation
		{
			get { return sysLocation; }
			set { sysLocation = value; }
		}

		public string SysName
		{
			get { return sysName; }
			set { sysName = value; }
		}

		public uint Type
		{
			get { return type; }
			set { type = value; }
		}

		public string SerialNumber
		{
			get { return serialNumber; }
			set { serialNumber = value; }
		}

		public string BackUpMacMIBOid
		{
			get { return backUpMacMIBOid; }
			set { backUpMacMIBOid = value; }
		}

		public string ReadSNMPCommunity
		{
			get { return readSNMPCommunity; }
			set { readSNMPCommunity = value; }
		}

		public string ConnectWay
		{
			get { return connectWay; }
			set { connectWay = value; }
		}

		public bool IsSave
		{
			get { return isSave; }
			set { isSave = value; }
		}
		#endregion

		#region 构造函数
		/// <summary>
		/// Leaves every field at its default (strings null, Type 0, IsSave false); callers fill the
		/// properties after construction.
		/// </summary>
		public PrinterInfo()
		{
		}
		#endregion
	}
}
