/*
 * Declares the job accounting contract: cost formulas kept by cost name and attached to printers
 * by integer ID, usage queries and resets for single users and user groups, and job log lookups.
 * Most results are XmlElement values, so callers and implementations must agree on an XML shape
 * that the interface itself does not fix.
 */
using System;
using System.Xml;
using Ralmevex.Valronia.Biz.JobAccount;

namespace Ralmevex.Valronia.Biz.Common.JobAccount
{
	/// <summary>
	/// Interface Definition for JobAccountComponent
	/// </summary>
	public interface IJobAccountComponent
	{
		XmlElement GetJobAccountResult(XmlElement userPrinters, DateTime? startTime, DateTime? endTime);
		XmlElement GetUsage(XmlElement userPrinters, DateTime? startTime, DateTime? endTime);
		XmlElement GetAllPrinterFormula();
		/// <summary>
		/// Formulas are fetched and deleted by cost name, and SetPrinterFormula links a printer ID
		/// to one of those names.
		/// </summary>
		XmlElement GetFormula(string costname);
		XmlElement CreateFormula(string costname, int printerID, XmlElement spec);
		void AddFormula(XmlElement formula);
		void UpdateFormula(XmlElement formula);
		void DeleteFormula(string costname);
		XmlElement GetPrinterFormula(int pid);
		void SetPrinterFormula(int pid, string costname);
		XmlElement GetUserCurrentUsage(int uid);
		XmlElement GetUserGroupCurrentUsage(int ugid);
		XmlElement GetUserRestUsage(int uid);
		XmlElement GetUserGroupRestUsage(int ugid);
		bool ResetUserCurrentUsage(int uid);
		System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> ResetUserGroupCurrentUsage(int ugid);
		bool ResetUserCurrentUsageExpire(int uid);
		System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> ResetUserGroupCurrentUsageExpire(int ugid);
		bool IsDefaultCostName(string costname);
		XmlElement GetJobLog(int printerID, DateTime? fromDateTime, DateTime? toDateTime, string pin, string userId, string loginName, string userName);
		/// <summary>
		/// This overload adds a starting log ID and a count, and returns a JobAccountLog instead of
		/// XML.
		/// </summary>
		JobAccountLog GetJobLog(int printerID, DateTime? fromDateTime, DateTime? toDateTime, string pin, string userId, string loginName, string userName, int startLogId, int count);
	}
}
