/*
 * Declares the contract for a component whose operations exchange XmlElement values, string-keyed
 * dictionaries and integer ids, and a one-method callback interface for passing error codes back
 * by string. Implementers supply all behaviour; the contract fixes only signatures.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Ralmevex.Valronia.Biz.Common.AccessControl
{
	public interface IAccessControlComponent
	{
		XmlElement SetRestriction(XmlElement printersetting);
		XmlElement ResetRestriction(int pid);
		Boolean CompareRestriction(XmlElement printersetting);
		XmlElement GetRestriction(XmlElement printersetting);

		List<Dictionary<String, Object>> AccessControl(Dictionary<String, String> target);

		void Syncronize(XmlElement printersetting, Boolean bCheckLockCounter);
		XmlElement SyncronizeUser();

		/// <summary>
		/// Get and Set share the List&lt;Int32&gt; shape, so a list read here can be passed
		/// straight back to SetUserGroupLimitPriority.
		/// </summary>
		List<Int32> GetUserGroupLimitPriority();
		void SetUserGroupLimitPriority(List<Int32> priority);

		Dictionary<String, String> GetUserProperty(int uid);
		Dictionary<String, String>[] GetAllUserPropertys();
		void SetUserProperty(int uid, Dictionary<String, String> property);
		Dictionary<String, String> GetUserGroupProperty(int ugid);
		void SetUserGroupProperty(int ugid, Dictionary<String, String> property);

		void CreateCardTable(String attributeid);

		XmlElement CheckUserAttribute();

		Dictionary<Int32, String> TransmitCardTable(List<Int32> pidList);

		Dictionary<string, int> GetLogReasonableInterval(int pid);

		void SetJobAccountOffByForce(int pid);

		void MergePrinterRestrictionDatabase(int printerId, List<int> printerIdList);

		/// <summary>
		/// Each handler is registered under an action name string, and its type is the callback
		/// interface declared below.
		/// </summary>
		void RegistErrorEventHandler(string actionname, IAccessControlErrorEventHandler handler);

	}
	public interface  IAccessControlErrorEventHandler{
		void Send(String errorCode);
	}
}
