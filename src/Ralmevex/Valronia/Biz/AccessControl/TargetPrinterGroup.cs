/*
 * Keeps one printer group's access-control settings in step with a requested spec or with the
 * current user directory. SetRestriction stores simple group properties from Spec. When the spec
 * has restrictions it runs RegisterUserProc, which turns each spec category into AccessRestriction
 * attribute dictionaries and reads the stored ones through GetUserRestrictionFromDB. Both lists go
 * to XmlUtility's check methods, which fill AccessRestrictionList, and each category is then
 * written back through SaveUser or SaveUserGroup. SyncronizeUser follows the same compare-and-save
 * path, but builds its wanted list from stored entries refreshed against given users and groups.
 * OpenApiMode, taken from the group's first printer, decides which categories and fields take
 * part, and Result collects a per-entry outcome element.
 */
using System.Collections.Generic;
using System.Xml;
using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.Common.User;
using System.Globalization;
using Ralmevex.Valronia.Biz.Common.Printer;

namespace Ralmevex.Valronia.Biz.AccessControl
{
	/// <summary>
	/// One instance serves one printer group id and keeps state between calls.
	/// AccessRestrictionList is filled by the XmlUtility check calls and read by the save methods.
	/// Result is replaced at the start of SetRestriction and SyncronizeUser. The printer list is
	/// cached after its first non-empty load.
	/// </summary>
	public class TargetPrinterGroup
	{
		#region define local member variables

		/// <summary>
		/// Key for every stored setting of this group. It is formatted with the invariant culture
		/// for database calls, so group 12 is always written as the digits 12 whatever the current
		/// locale.
		/// </summary>
		private int printerGroupID;
		/// <summary>
		/// Restrictions to be applied, each a dictionary of attribute names to string values. It is
		/// handed to XmlUtility's CheckUpdateUserRestriction and CheckUpdateRestriction. SaveUser
		/// and SaveUserGroup then walk it, pick entries by their category attribute and add a
		/// result attribute to each picked entry.
		/// </summary>
		private List<AccessRestriction> accessRestrictionList = new List<AccessRestriction>();
		/// <summary>
		/// Requested settings. SetRestriction reads this element without a null check, so it must
		/// be set before that call.
		/// </summary>
		private XmlElement spec;
		/// <summary>
		/// Outcome element of the last SetRestriction or SyncronizeUser call; the save methods
		/// append one operation element per processed entry to it.
		/// </summary>
		private XmlElement result;
		/// <summary>
		/// Read only where it is forwarded to CheckUpdateUserRestriction; the constructor starts it
		/// at false.
		/// </summary>
		private bool updatePrintPolicyFlag;
		#endregion
		/// <summary>
		/// Cache filled by GetPrinters. It stays empty when loading fails, and then the next
		/// GetPrinters call queries the printer component again.
		/// </summary>
		private List<TargetPrinter> targetPrinters = new List<TargetPrinter>();

		/// <summary>
		/// Builds the group view and fixes OpenApiMode from the first printer, so the whole group
		/// is treated as having one mode. With no printers, or when loading them fails, the mode is
		/// the empty string, which equals none of the mode constants. In that case only the
		/// branches not tied to a mode run, such as the basic user and user-group handling and the
		/// application, document and host lists.
		/// </summary>
		public TargetPrinterGroup(int id)
		{
			this.printerGroupID = id;
			this.updatePrintPolicyFlag = false; 
			// The second GetPrinters call returns the list the first call cached, because the list
			// is not empty inside this branch, so the printer component is not queried twice.
			if (this.GetPrinters().Count != 0)
			{
                OpenApiMode = this.GetPrinters()[0].OpenApiMode;
			}
			else
			{
                OpenApiMode = string.Empty;
			}
		}
		~TargetPrinterGroup()
		{
		}
		
		#region define properties
		public int PrinterGroupID
		{
			get { return this.printerGroupID; }
		}
		public List<AccessRestriction> AccessRestrictionList
		{
			get { return this.accessRestrictionList; }
		}
        /// <summary>
        /// Its value matters only when it is forwarded to CheckUpdateUserRestriction, so it must be
        /// set before SetRestriction or SyncronizeUser to have any effect.
        /// </summary>
        public bool UpdatePrintPolicyFlag
        {
            get { return this.updatePrintPolicyFlag; }
            set { this.updatePrintPolicyFlag = value; }
        }
		/// <summary>
		/// SetRestriction searches the descendants of this element by tag name, so a property or
		/// restrictions element nested at any depth is found.
		/// </summary>
		public XmlElement Spec
		{
			get { return this.spec; }
			set { this.spec = value; }
		}
		public XmlElement Result
		{
			get { return this.result; }
			set { this.result = value; }
		}
		/// <summary>
		/// The code compares this value with STR_XML_STANDARD, STR_XML_LEGACY and
		/// STR_XML_NONSUPPORT using C# string equality, which is ordinal, so a value that differs
		/// only in case matches none of them.
		/// </summary>
		public string OpenApiMode
		{
			get;
			set;
		}
		#endregion
		#region define public methods
		/// <summary>
		/// Builds a new permissions element from a role's permission children. With a supported
		/// list, the output follows that list. Each supported id takes a deep copy of the role's
		/// permission with the same id, or a new permission with text STR_XML_ALLOW when the role
		/// has none, and role permissions with unsupported ids are dropped. For example, supported
		/// ids p1 and p2 with a role holding only p1 give p1 as the role wrote it plus p2 allowed.
		/// With a null list, every permission child of the role is copied in order.
		/// </summary>
		public XmlElement FilterSupportedPermission(XmlElement xeRoleSpec, XmlElement xeSupportedPermissions)
		{
			// The result belongs to a fresh document and is never attached to it, so callers read
			// OuterXml or use ImportNode to move it elsewhere.
			XmlDocument xdoc = new XmlDocument();
			XmlElement xePermissions = xdoc.CreateElement(Resources.STR_XML_PERMISSIONS);
			if (xeSupportedPermissions != null)
			{
				// A foreach over ChildNodes typed as XmlElement casts every child, so a text or
				// comment child throws InvalidCastException. Both inputs must hold only element
				// children, and the same holds for every such loop in this class.
				foreach (XmlElement xeSupportedPermission in xeSupportedPermissions.ChildNodes)
				{
					bool found = false;
					// Only the first role permission with a matching id is taken; later duplicates
					// in the role are ignored.
					foreach (XmlElement xePermission in xeRoleSpec.ChildNodes)
					{
						if (xePermission.Name == Resources.STR_XML_PERMISSION && xeSupportedPermission.GetAttribute(Resources.STR_XML_ID) == xePermission.GetAttribute(Resources.STR_XML_ID)){
							xePermissions.AppendChild((XmlElement)xdoc.ImportNode(xePermission, true));
							found = true;
							break;
						}
					}
					if (!found) {
						XmlElement xePermission = xdoc.CreateElement(Resources.STR_XML_PERMISSION);
						xePermission.SetAttribute(Resources.STR_XML_ID, xeSupportedPermission.GetAttribute(Resources.STR_XML_ID));
						xePermission.InnerText = Resources.STR_XML_ALLOW;
						xePermissions.AppendChild(xePermission);
					}
				}
			}
			else
			{
				foreach (XmlElement xePermission in xeRoleSpec.ChildNodes)
				{
					if (xePermission.Name == Resources.STR_XML_PERMISSION)
					{
						xePermissions.AppendChild((XmlElement)xdoc.ImportNode(xePermission, true));
						continue;
					}
				}
			}
			return xePermissions;
		}

		/// <summary>
		/// Writes every AccessRestrictionList entry of the given category back to this group's
		/// stored settings under rootNode, after deciding each entry's outcome. An entry fails when
		/// any of the listed per-operation result attributes equals STR_XML_FAILED, and succeeds
		/// otherwise. Each entry gets a result attribute. When xdacresult and xeResult are both
		/// given, an operation element reporting the process and the outcome is appended to
		/// xeResult. SetXmlData is called with an empty root element when no entry of the category
		/// exists.
		/// </summary>
		public void SaveUser(string category, string rootNode,  XmlDocument xdacresult, XmlElement xeResult, List<AccessRestriction> arDBList)
		{
			XmlDocument xdoc = new XmlDocument();
			XmlElement xd = xdoc.CreateElement(rootNode);

			foreach (AccessRestriction acrestriction in this.AccessRestrictionList)
			{
				// Entries of other categories are left for the SaveUser call that names them;
				// RegisterUserProc makes one call per category.
				if (acrestriction.Attributes[Resources.STR_XML_CATEGORY] != category)
				{
					continue;
				}
				string result = Resources.STR_XML_SUCCEEDED;
                // Example: an entry whose attributes include the name-modify result key set to
                // STR_XML_FAILED ends as STR_XML_FAILED. An entry carrying none of these keys,
                // such as an unchanged one, ends as STR_XML_SUCCEEDED. Result keys not named in
                // this list never affect the outcome.
                if ((acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_PIN_ADD) && acrestriction.Attributes[Resources.STR_XML_RESULT_PIN_ADD] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_PIN_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_PIN_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_PIN_DELETE) && acrestriction.Attributes[Resources.STR_XML_RESULT_PIN_DELETE] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAME_ADD) && acrestriction.Attributes[Resources.STR_XML_RESULT_NAME_ADD] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAME_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_NAME_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAME_DELETE) && acrestriction.Attributes[Resources.STR_XML_RESULT_NAME_DELETE] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAMEPIN_ADD) && acrestriction.Attributes[Resources.STR_XML_RESULT_NAMEPIN_ADD] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAMEPIN_DELETE) && acrestriction.Attributes[Resources.STR_XML_RESULT_NAMEPIN_DELETE] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAMEPASSWORD_ADD) && acrestriction.Attributes[Resources.STR_XML_RESULT_NAMEPASSWORD_ADD] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE) && acrestriction.Attributes[Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_ROLE_DELETE) && acrestriction.Attributes[Resources.STR_XML_RESULT_ROLE_DELETE] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_ROLE_ADD) && acrestriction.Attributes[Resources.STR_XML_RESULT_ROLE_ADD] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_ROLE_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_ROLE_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_DISPLAYNAME_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_DISPLAYNAME_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_MAILADDRESS_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_MAILADDRESS_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_LANGUAGE_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_LANGUAGE_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_GROUP_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_GROUP_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_CARDINFO_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_CARDINFO_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_ASSIGNEDPIN_MODIFY) && acrestriction.Attributes[Resources.STR_XML_RESULT_ASSIGNEDPIN_MODIFY] == Resources.STR_XML_FAILED)
                    || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_RULES_DELETE) && acrestriction.Attributes[Resources.STR_XML_RESULT_RULES_DELETE] == Resources.STR_XML_FAILED) || (acrestriction.Attributes.ContainsKey(Resources.STR_XML_RESULT_RULES_ADD) && acrestriction.Attributes[Resources.STR_XML_RESULT_RULES_ADD] == Resources.STR_XML_FAILED))
				{
					result = Resources.STR_XML_FAILED;
				}
				// The result attribute is added rather than assigned, so each entry is expected to
				// reach this point once.
				acrestriction.Attributes.Add(Resources.STR_XML_RESULT, result);

				// The operation is created in xdacresult and appended to xeResult. xdacresult must
				// therefore be the document that owns xeResult, because System.Xml throws when
				// AppendChild receives a node from another document.
				if (xdacresult != null && xeResult != null)
				{
					// set operation result
					XmlElement operation = xdacresult.CreateElement(category);
					// The id is optional because the LDAP auth setup entry built in
					// RegisterUserProc has none; its operation element then carries only the
					// result.
					if (acrestriction.Attributes.ContainsKey(Resources.STR_XML_ID))
					{
						operation.SetAttribute(Resources.STR_XML_ID, acrestriction.Attributes[Resources.STR_XML_ID]);
					}
					XmlElement xeProcessResult = xdacresult.CreateElement(Resources.STR_XML_RESULT);
					// The process attribute is read without a check, so every entry reaching this
					// point needs one, although none of the spec parsing in this class adds it by
					// name.
					xeProcessResult.SetAttribute(Resources.STR_XML_PROCESS, acrestriction.Attributes[Resources.STR_XML_PROCESS]);
					xeProcessResult.InnerText = result;
					operation.AppendChild(xeProcessResult);
					xeResult.AppendChild(operation);
				}

				// A successful add, modify or no-op entry is written from its own attributes,
				// converted back to XML for the current mode. An entry with any other process,
				// such as a successful delete, is not written and so is absent from the new stored
				// element.
				if (result == Resources.STR_XML_SUCCEEDED)
				{
					if (acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD
						|| acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY
						|| acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_NOP)
					{
						//get restriction from spec.
						XmlElement xeUser = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(acrestriction.Attributes, this.OpenApiMode);
						if (xeUser != null)
						{
							xd.AppendChild((XmlElement)xdoc.ImportNode(xeUser, true));
						}
					}
				}
				else
				{
					// When a modify or delete fails, the stored copy from arDBList is written
					// instead, so the previous setting stays. A failed add has no stored copy to
					// fall back on and is not written.
					if (acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY
					    || acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
					{
						//get restriction from DB and add it. 
						foreach (AccessRestriction arDB in arDBList)
						{
							// A stored entry matches by category plus either the same id or no id
							// at all. The id-less case covers the single LDAP auth setup entry, so
							// its failed change keeps the stored copy. Only the first match is
							// used, and when its conversion returns null nothing is written for
							// this entry.
							if (arDB.Attributes[Resources.STR_XML_CATEGORY] == category
							    && (!arDB.Attributes.ContainsKey(Resources.STR_XML_ID)
							        || arDB.Attributes[Resources.STR_XML_ID] == acrestriction.Attributes[Resources.STR_XML_ID]))
							{
								XmlElement xeUser = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arDB.Attributes, this.OpenApiMode);
								if (xeUser == null)
								{
									break;
								}
								xd.AppendChild((XmlElement)xdoc.ImportNode(xeUser, true));
								break;
							}
						}
					}
				}
			}

			// Stores the element under the printer-group settings key, the invariant-culture group
			// id and rootNode, for example group 7 and the users root; the per-entry outcomes
			// remain in Result.
			DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), rootNode, xd);
		}
		
		/// <summary>
		/// Replaces SaveUser for user groups when the mode is not standard. Every user-group entry
		/// is marked STR_XML_SUCCEEDED without looking at per-operation result attributes. Add,
		/// modify and no-op entries are therefore written from their own attributes, and delete
		/// entries are left out of the stored user-groups element.
		/// </summary>
		public void SaveUserGroup(XmlDocument xdacresult, XmlElement xeResult, List<AccessRestriction> arDBList)
		{
			XmlDocument xdoc = new XmlDocument();
			XmlElement xd = xdoc.CreateElement(Resources.STR_XML_USERGROUPS);

			foreach (AccessRestriction acrestriction in this.AccessRestrictionList)
			{
				if (acrestriction.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USERGROUP)
				{
					continue;
				}
				string result = Resources.STR_XML_SUCCEEDED;
				acrestriction.Attributes.Add(Resources.STR_XML_RESULT, result);


				if (xdacresult != null && xeResult != null)
				{
					// set operation result
					XmlElement operation = xdacresult.CreateElement(Resources.STR_XML_USERGROUP);
					// Unlike SaveUser, this reads the id unconditionally, so each user-group entry
					// must carry one.
					operation.SetAttribute(Resources.STR_XML_ID, acrestriction.Attributes[Resources.STR_XML_ID]);
					XmlElement xeProcessResult = xdacresult.CreateElement(Resources.STR_XML_RESULT);
					xeProcessResult.SetAttribute(Resources.STR_XML_PROCESS, acrestriction.Attributes[Resources.STR_XML_PROCESS]);
					xeProcessResult.InnerText = result;
					operation.AppendChild(xeProcessResult);
					xeResult.AppendChild(operation);
				}

				if (result == Resources.STR_XML_SUCCEEDED)
				{
					if (acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_ADD
					    || acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY
					    || acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_NOP)
					{
						//get restriction from spec.
						XmlElement xeUserGroup = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(acrestriction.Attributes, this.OpenApiMode);
						if (xeUserGroup != null)
						{
							xd.AppendChild((XmlElement)xdoc.ImportNode(xeUserGroup, true));
						}
					}
				}
				else
				{
					if (acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_MODIFY
					    || acrestriction.Attributes[Resources.STR_XML_PROCESS] == Resources.STR_XML_DELETE)
					{
						//get restriction from DB and add it. 
						foreach (AccessRestriction arDB in arDBList)
						{
							if (arDB.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP && arDB.Attributes[Resources.STR_XML_ID] == acrestriction.Attributes[Resources.STR_XML_ID])
							{
								XmlElement xeUser = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arDB.Attributes, this.OpenApiMode);
								if (xeUser == null)
								{
									break;
								}
								xd.AppendChild((XmlElement)xdoc.ImportNode(xeUser, true));
								break;
							}
						}
					}
				}
			}

			// As in SaveUser, the user-groups element is stored even when no user-group entry was
			// written.
			DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERGROUPS, xd);
		}
		
		/// <summary>
		/// Reads the stored element named parent for this group and appends one restriction per
		/// descendant element named child to arDBList, for example one per application under the
		/// applications element. Each restriction gets its category, its id and every name/value
		/// pair from ConvertXmlElementToAclRegistration. Elements with an empty id or no children
		/// are skipped, and nothing is added when no stored element exists.
		/// </summary>
		public void GetCapmRestrictionFromDBAndAdd(string parent, string child, List<AccessRestriction> arDBList)
		{
			XmlElement xeUsers = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), parent);
			if (xeUsers != null)
			{
				// GetElementsByTagName matches descendants at any depth, so a child element nested
				// deeper under the same name is picked up too.
				XmlNodeList xnUsers = xeUsers.GetElementsByTagName(child);
				if (xnUsers != null)
				{
					for (int i = 0; i < xnUsers.Count; i++)
					{
						AccessRestriction acres = new AccessRestriction();
						XmlElement xeUser = (XmlElement)xnUsers.Item(i);

						acres.Attributes.Add(Resources.STR_XML_CATEGORY, child);
						string id_str = xeUser.GetAttribute(Resources.STR_XML_ID);
						if (id_str == null || id_str == string.Empty)
						{
							continue;
						}
						acres.Attributes.Add(Resources.STR_XML_ID, id_str);

						if (xeUser.ChildNodes == null || xeUser.ChildNodes.Count == 0)
						{
							continue;
						}

						List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUser, null);
						foreach (AclRegistration acReg in aclregs)
						{
							acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
						}
						arDBList.Add(acres);
					}
				}
			}
		}
		
		/// <summary>
		/// Spec-side counterpart of GetCapmRestrictionFromDBAndAdd: it searches the given spec
		/// element for descendants named category and builds the same kind of restriction for each.
		/// Here an invalid element is skipped, whereas most spec parsing in RegisterUserProc
		/// returns on the first invalid entry.
		/// </summary>
		public void GetCapmRestrictionFromSpecAndAdd(string category, XmlElement xeSpec, List<AccessRestriction> arSpecList)
		{
			// An absent tag gives an empty node list, so the loop runs zero times and nothing is
			// added.
			XmlNodeList xnUsers = xeSpec.GetElementsByTagName(category);
			if (xnUsers != null)
			{
				for (int i = 0; i < xnUsers.Count; i++)
				{
					AccessRestriction acres = new AccessRestriction();
					XmlElement xeUser = (XmlElement)xnUsers.Item(i);

					acres.Attributes.Add(Resources.STR_XML_CATEGORY, category);
					string id_str = xeUser.GetAttribute(Resources.STR_XML_ID);
					if (id_str == null || id_str == string.Empty)
					{
						continue;
					}
					acres.Attributes.Add(Resources.STR_XML_ID, id_str);

					if (xeUser.ChildNodes == null || xeUser.ChildNodes.Count == 0)
					{
						continue;
					}

					List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUser, null);
					foreach (AclRegistration acReg in aclregs)
					{
						acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
					}
					arSpecList.Add(acres);
				}
			}
		}
		
		/// <summary>
		/// Turns the restriction parts of a spec into AccessRestriction entries, compares them with
		/// the stored entries and saves each category. Parsing order matters. Roles come first
		/// because users, local users and both group kinds keep only assigned roles that are
		/// already parsed. Local users come before user groups and local groups because local-user
		/// members are kept only when already parsed. Most invalid spec entries end the whole
		/// method, so nothing is compared or saved. With a null spec, the spec list stays empty and
		/// the check and save steps still run.
		/// </summary>
		public void RegisterUserProc(XmlDocument xdacresult, XmlElement xeResult, XmlElement xeSpec)
		{
			// The stored entries are read first because the guest-role fallback, local users and
			// local groups copy fields from them, and the save steps fall back to them when an
			// operation fails.
			List<AccessRestriction> arListFromDB = GetUserRestrictionFromDB();
			List<AccessRestriction> arListFromSpec = new List<AccessRestriction>();

			if (xeSpec != null)
			{
				// Roles exist only in standard mode. Legacy and nonsupport specs carry pins,
				// logins, name pins and name passwords instead, which are parsed further down.
				if (this.OpenApiMode == Resources.STR_XML_STANDARD)
				{
					XmlNodeList xnRoles = xeSpec.GetElementsByTagName(Resources.STR_XML_ROLE);
					if (xnRoles != null)
					{
						bool isExistGuestRole = false;
						for (int i = 0; i < xnRoles.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeUser = (XmlElement)xnRoles.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_ROLE);
							string id_str = xeUser.GetAttribute(Resources.STR_XML_ID);
							// An empty id, or a role without children, ends the whole method
							// rather than skipping this one role.
							if (id_str == null || id_str == string.Empty)
							{
								return;
							}
							if (id_str == Resources.STR_XML_GUESTROLE)
							{
								isExistGuestRole = true;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeUser.ChildNodes == null || xeUser.ChildNodes.Count == 0)
							{
								return;
							}

							// Passing null copies every permission child of the role, and the
							// permissions are kept as one serialized OuterXml string attribute.
							XmlElement xeSupportedPermissions = this.FilterSupportedPermission(xeUser, null);
							if (xeSupportedPermissions != null && xeSupportedPermissions.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_PERMISSIONS, xeSupportedPermissions.OuterXml);
							}

							// Only the description is taken here; permissions were taken above and
							// other children are ignored.
							foreach (XmlElement xeElement in xeUser.ChildNodes)
							{
								if (xeElement.Name == Resources.STR_XML_DESCRIPTION)
								{
									acres.Attributes.Add(Resources.STR_XML_DESCRIPTION, xeElement.InnerText);
								}
							}
							arListFromSpec.Add(acres);
						}
						// Add Guest Role to arListFromSpec
						if (isExistGuestRole == false)
						{
							// When the spec leaves out the guest role, the stored guest role is
							// cloned into the spec list, so the comparison still finds it there.
							// Cloning keeps later changes to the spec entry away from the stored
							// one. Any exception during the search is swallowed, and the guest
							// role is then not added.
							try
							{
								AccessRestriction arDB = arListFromDB.Find(
									delegate(AccessRestriction arParam)
									{
										return arParam.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
											&& arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE
											&& arParam.Attributes.ContainsKey(Resources.STR_XML_ID)
											&& arParam.Attributes[Resources.STR_XML_ID] == Resources.STR_XML_GUESTROLE;
									});
								if (arDB != null)
								{
									arListFromSpec.Add((AccessRestriction)arDB.Clone());
								}
							}
							catch
							{}
						}
					}
				}


				// Users are parsed in every mode. In legacy and nonsupport modes all of the
				// element's registrations are copied; in standard mode the fields come from the
				// user directory and user settings instead.
				XmlNodeList xnUser = xeSpec.GetElementsByTagName(Resources.STR_XML_USER);
				if (xnUser != null)
				{
					for (int i = 0; i < xnUser.Count; i++)
					{
						AccessRestriction acres = new AccessRestriction();
						XmlElement xeUser = (XmlElement)xnUser.Item(i);

						acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
						// The id is parsed as a numeric user id with the invariant culture. The id
						// equal to STR_XML_ZERO is handled specially: its pin is STR_XML_ZERO, its
						// name is STR_XML_OTHERLOGINNAMES, and it gets no password and no
						// directory lookups.
						string id_str = xeUser.GetAttribute(Resources.STR_XML_ID);
						if (id_str == null || id_str == string.Empty)
						{
							return;
						}
						acres.Attributes.Add(Resources.STR_XML_ID, id_str);

						if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
						{
							List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUser, null);
							foreach (AclRegistration acReg in aclregs)
							{
								acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
							}
						}

						XmlDocument xdoc = new XmlDocument();
						XmlElement xdAssignedRoles = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
						bool isKindNode = false;
						// An assigned role is kept only when a role with the same id is already in
						// the spec list, which includes a guest role added above; roles a user
						// names but the spec does not define are dropped.
						foreach (XmlElement xeUserAttribute in xeUser.ChildNodes)
						{
							if (xeUserAttribute.Name == Resources.STR_XML_KIND)
							{
								acres.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
								isKindNode = true;
							}
							if (this.OpenApiMode == Resources.STR_XML_STANDARD)
							{
								if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
								{
									if (arListFromSpec.Exists(delegate(AccessRestriction ar) { return ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE && ar.Attributes.ContainsKey(Resources.STR_XML_ID) && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID); }))
									{
										xdAssignedRoles.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
									}
								}
							}
						}
						// Without a kind child, the kind defaults by id: STR_XML_KIND_UNREGISTERED
						// for the STR_XML_ZERO id and STR_XML_KIND_PREFERRED for any other id.
						if (!isKindNode)
						{
							if (id_str == Resources.STR_XML_ZERO)
							{
								acres.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_UNREGISTERED);
							} else {
								acres.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_PREFERRED);
							}
						}
						// A user left with no valid assigned role gets one with id
						// STR_XML_DEFAULTROLE, so every user entry carries an assigned-roles
						// attribute. This happens in every mode, not only in standard mode.
						if (xdAssignedRoles.ChildNodes.Count == 0)
						{
							XmlElement xdAssignedRole = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
							xdAssignedRole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
							xdAssignedRoles.AppendChild(xdAssignedRole);
						}
						if (xdAssignedRoles.ChildNodes.Count != 0)
						{
							acres.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles.OuterXml);
						}
						// Directory-backed fields are filled only for a real user in standard
						// mode. The card id comes from the CARDINFO2 user setting, the directory
						// email property is stored under the email-address key, and the language
						// comes from the language-code setting. A failed directory lookup ends the
						// whole method.
						if (id_str != Resources.STR_XML_ZERO && this.OpenApiMode == Resources.STR_XML_STANDARD)
						{

							string cardId4k = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, id_str,
							                                                               Resources.STR_XML_CARDINFO2);
							if (cardId4k != null)
							{
								acres.Attributes.Add(Resources.STR_XML_CARDID, cardId4k);
							}
							
							Dictionary<string, string> pmpDict;
							try
							{
								pmpDict = UserFactory.GetInstance().GetComponent().GetUser(int.Parse(id_str, System.Globalization.CultureInfo.InvariantCulture)).GetPropertys();
							}
							catch
							{
								return;
							}
							if (pmpDict != null && pmpDict.ContainsKey(Resources.STR_XML_DISPLAYNAME))
							{
								acres.Attributes.Add(Resources.STR_XML_DISPLAYNAME, pmpDict[Resources.STR_XML_DISPLAYNAME]);
							}
							if (pmpDict != null && pmpDict.ContainsKey(Resources.STR_XML_EMAIL))
							{
								acres.Attributes.Add(Resources.STR_XML_EMAILADDRESS, pmpDict[Resources.STR_XML_EMAIL]);
							}

							string lang = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, id_str, Resources.STR_XML_LANGUAGECODE);
							if (lang != null)
							{
								acres.Attributes.Add(Resources.STR_XML_LANGUAGE, lang);
							}
						}

						// The pin comes from the PIN2 user setting. A missing or empty pin ends
						// the whole method, so one user without a stored pin stops the entire
						// registration.
						string userPassword;
						if (id_str == Resources.STR_XML_ZERO)
						{
							userPassword = Resources.STR_XML_ZERO;
						} else {
							userPassword = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, id_str, Resources.STR_XML_PIN2);
						}
						if (userPassword == null || userPassword == string.Empty)
						{
							return;
						}
						acres.Attributes.Add(Resources.STR_XML_PIN, userPassword);
						
						string userName;
						if (id_str == Resources.STR_XML_ZERO)
						{
							userName = Resources.STR_XML_OTHERLOGINNAMES;
						} else {
							// This parse and lookup are outside any try block, so a non-numeric id
							// or a failing directory call throws out of RegisterUserProc instead
							// of returning.
							userName = UserFactory.GetInstance().GetComponent().GetUser(int.Parse(id_str, System.Globalization.CultureInfo.InvariantCulture)).GetUserName();
						}
						if (userName == null || userName == string.Empty)
						{
							return;
						}
						acres.Attributes.Add(Resources.STR_XML_NAME, userName);
						
						if (id_str != Resources.STR_XML_ZERO)
						{
							// The login password comes from XmlUtility.GetUserPassword. Null ends
							// the method, while an empty string is accepted and stored.
							string userPasswordLogin = XmlUtility.GetInstance().GetUserPassword(int.Parse(id_str, System.Globalization.CultureInfo.InvariantCulture), userName);
							if (userPasswordLogin == null)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_PASSWORD, userPasswordLogin);
						}
						
						arListFromSpec.Add(acres);
					}
				}

				// Local users exist only in standard mode. Their pin comes from the spec's
				// assigned pin rather than from user settings, and their kind defaults to
				// STR_XML_KIND_PREFERRED with no special STR_XML_ZERO case.
				if (this.OpenApiMode == Resources.STR_XML_STANDARD)
				{
					XmlNodeList xnLocalUser = xeSpec.GetElementsByTagName(Resources.STR_XML_LOCALUSER);
					if (xnLocalUser != null)
					{
						for (int i = 0; i < xnLocalUser.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeUser = (XmlElement)xnLocalUser.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOCALUSER);
							string id_str = xeUser.GetAttribute(Resources.STR_XML_ID);
							// An empty id ends the method, but unlike a user, a local user without
							// children is accepted.
							if (id_str == null || id_str == string.Empty)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							XmlDocument xdoc = new XmlDocument();
							XmlElement xdAssignedRoles = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
							bool isKindNode = false;
							foreach (XmlElement xeUserAttribute in xeUser.ChildNodes)
							{
								if (xeUserAttribute.Name == Resources.STR_XML_KIND)
								{
									acres.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
									isKindNode = true;
								}
								
								if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
								{
									if (arListFromSpec.Exists(delegate(AccessRestriction ar) { return ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE && ar.Attributes.ContainsKey(Resources.STR_XML_ID) && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID); }))
									{
										xdAssignedRoles.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
									}
								}
								if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDPIN)
								{
									acres.Attributes.Add(Resources.STR_XML_PIN, xeUserAttribute.InnerText);
								}
							}
							if (!isKindNode)
							{
								acres.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_PREFERRED);
							}
							if (xdAssignedRoles.ChildNodes.Count == 0)
							{
								XmlElement xdAssignedRole = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
								xdAssignedRole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
								xdAssignedRoles.AppendChild(xdAssignedRole);
							}
							if (xdAssignedRoles.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles.OuterXml);
							}
							
							// The spec does not carry card id, display name, email address or
							// language for local users, so these are copied from the stored local
							// user with the same id; a local user that is not yet stored gets none
							// of them.
							foreach(AccessRestriction arDB in arListFromDB)
							{
								if(arDB.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOCALUSER)
								{
									continue;
								}
								if(arDB.Attributes[Resources.STR_XML_ID] != acres.Attributes[Resources.STR_XML_ID])
								{
									continue;
								}
								if(arDB.Attributes.ContainsKey(Resources.STR_XML_CARDID))
								{
									acres.Attributes.Add(Resources.STR_XML_CARDID,arDB.Attributes[Resources.STR_XML_CARDID]);
								}
								if(arDB.Attributes.ContainsKey(Resources.STR_XML_DISPLAYNAME))
								{
									acres.Attributes.Add(Resources.STR_XML_DISPLAYNAME,arDB.Attributes[Resources.STR_XML_DISPLAYNAME]);
								}
								if(arDB.Attributes.ContainsKey(Resources.STR_XML_EMAILADDRESS))
								{
									acres.Attributes.Add(Resources.STR_XML_EMAILADDRESS,arDB.Attributes[Resources.STR_XML_EMAILADDRESS]);
								}
								if(arDB.Attributes.ContainsKey(Resources.STR_XML_LANGUAGE))
								{
									acres.Attributes.Add(Resources.STR_XML_LANGUAGE,arDB.Attributes[Resources.STR_XML_LANGUAGE]);
								}
							}
							
							arListFromSpec.Add(acres);
						}
					}
				}


				// User groups are parsed in every mode, and the tag search covers the whole spec
				// subtree.
				XmlNodeList xnLocalGroup = xeSpec.GetElementsByTagName(Resources.STR_XML_USERGROUP);
				if (xnLocalGroup != null)
				{
					for (int i = 0; i < xnLocalGroup.Count; i++)
					{
						AccessRestriction acres = new AccessRestriction();
						XmlElement xeUsergroup = (XmlElement)xnLocalGroup.Item(i);

						acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USERGROUP);
						string id_str = xeUsergroup.GetAttribute(Resources.STR_XML_ID);
						if (id_str == null || id_str == string.Empty)
						{
							return;
						}
						acres.Attributes.Add(Resources.STR_XML_ID, id_str);

						if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
						{
							List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUsergroup, null);
							foreach (AclRegistration acReg in aclregs)
							{
								acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
							}
						}
						
						// In standard mode, the name and description come from the directory group
						// with the parsed id. A missing group or empty name ends the method, and a
						// missing description becomes an empty string, so the description key is
						// always present.
						if (this.OpenApiMode == Resources.STR_XML_STANDARD)
						{
							IUserGroup iUserGroup;
							try
							{
								iUserGroup = UserFactory.GetInstance().GetComponent().GetGroup(int.Parse(id_str, System.Globalization.CultureInfo.InvariantCulture));
							}
							catch
							{
								return;
							}
							if (null == iUserGroup)
							{
								return;
							}
							string userGroupName = iUserGroup.GetGroupName();
							if (userGroupName == null || userGroupName == string.Empty)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_NAME, userGroupName);
							Dictionary<string, string> pmpDict = iUserGroup.GetPropertys();
							if (pmpDict == null || !pmpDict.ContainsKey(Resources.STR_XML_DESCRIPTION))
							{
								acres.Attributes.Add(Resources.STR_XML_DESCRIPTION, string.Empty);
							} else {
								acres.Attributes.Add(Resources.STR_XML_DESCRIPTION, pmpDict[Resources.STR_XML_DESCRIPTION]);
							}
						}

						XmlDocument xdoc = new XmlDocument();
						XmlElement xdAssignedRoles = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
						XmlElement xdLocalMembers = xdoc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
						XmlElement xdMembers = xdoc.CreateElement(Resources.STR_XML_USERMEMBERS);
						bool isKindNode = false;
						// A local user member is kept only when a local user with that id was
						// parsed above. User members are not read from the spec here, because they
						// are rebuilt from the directory below.
						foreach (XmlElement xeUsergroupAttribute in xeUsergroup.ChildNodes)
						{
							if (xeUsergroupAttribute.Name == Resources.STR_XML_KIND)
							{
								acres.Attributes.Add(Resources.STR_XML_KIND, xeUsergroupAttribute.InnerText);
								isKindNode = true;
							}
							if (this.OpenApiMode == Resources.STR_XML_STANDARD)
							{
								if (xeUsergroupAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
								{
									if (arListFromSpec.Exists(delegate(AccessRestriction ar) { return ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE && ar.Attributes.ContainsKey(Resources.STR_XML_ID) && ar.Attributes[Resources.STR_XML_ID] == xeUsergroupAttribute.GetAttribute(Resources.STR_XML_ID); }))
									{
										xdAssignedRoles.AppendChild((XmlElement)xdoc.ImportNode(xeUsergroupAttribute, true));
									}
								}
								if (xeUsergroupAttribute.Name == Resources.STR_XML_LOCALUSERMEMBER)
								{
									if (arListFromSpec.Exists(delegate(AccessRestriction ar) { return ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER && ar.Attributes.ContainsKey(Resources.STR_XML_ID) && ar.Attributes[Resources.STR_XML_ID] == xeUsergroupAttribute.GetAttribute(Resources.STR_XML_ID); }))
									{
										xdLocalMembers.AppendChild((XmlElement)xdoc.ImportNode(xeUsergroupAttribute, true));
									}
								}
							}
						}
						// The group kind defaults to STR_XML_KIND_GROUP. Unlike a user, a group
						// with no valid role gets no default role and no assigned-roles attribute.
						if (!isKindNode)
						{
							acres.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_GROUP);
						}
						if (xdAssignedRoles.ChildNodes.Count != 0)
						{
							acres.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles.OuterXml);
						}
						if (xdLocalMembers.ChildNodes.Count != 0)
						{
							acres.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, xdLocalMembers.OuterXml);
						}

						// The directory group is looked up again in every mode, so a legacy or
						// nonsupport spec that names a group the directory cannot return also ends
						// the method.
						IUserGroup iGroup;
						try
						{
							iGroup = UserFactory.GetInstance().GetComponent().GetGroup(int.Parse(id_str, System.Globalization.CultureInfo.InvariantCulture));
						}
						catch
						{
							return;
						}
						if (null == iGroup)
						{
							return;
						}
						List<IUser> lUserlist;
						try
						{
							// GetUserNoReserved gives the group's users. Members named STR_ADMIN,
							// STR_EVATICADMIN or STR_MPSADMIN are skipped and never become members
							// or user entries.
							lUserlist = iGroup.GetUserNoReserved();
						}
						catch
						{
							return;
						}
						
						if (null != lUserlist)
						{
							foreach (IUser user in lUserlist)
							{
								if (user.GetUserName() == Resources.STR_ADMIN)
								{
									continue;
								}
								if (user.GetUserName() == Resources.STR_EVATICADMIN)
								{
									continue;
								}
								if (user.GetUserName() == Resources.STR_MPSADMIN)
								{
									continue;
								}

								// The member element's id is the user name, while user entries are
								// keyed by numeric user id; the two are linked below through
								// GetUserID.
								XmlElement xdMember = xdoc.CreateElement(Resources.STR_XML_USERMEMBER);
								xdMember.SetAttribute(Resources.STR_XML_ID, user.GetUserName());
								xdMembers.AppendChild(xdMember);

								int uid = user.GetUserID();

								AccessRestriction arUser;
								try
								{
									// Finds the user entry with this numeric id that was already
									// built from the spec or by an earlier group. Any exception
									// during the search is caught and counts as not found.
									arUser = arListFromSpec.Find(
													delegate(AccessRestriction arParam)
													{
														return arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER
																&& arParam.Attributes[Resources.STR_XML_ID] == uid.ToString(CultureInfo.InvariantCulture);
													}
												);
								}
								catch
								{
									arUser = null;
								}
								// A member without its own user entry gets one built here, so
								// membership alone enrolls the user. It takes pin, name and
								// password the same way a spec user does, and takes its kind,
								// assigned roles and, in legacy modes, its registrations from the
								// group element. For example, a group with two non-reserved
								// members, one of them listed as a spec user, yields one new user
								// entry. A missing pin, name or password ends the whole method.
								if (arUser == null)
								{
									string uidStr = uid.ToString(CultureInfo.InvariantCulture);
									arUser = new AccessRestriction();
									arUser.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
									arUser.Attributes.Add(Resources.STR_XML_ID, uidStr);

									if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
									{
										List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUsergroup, null);
										foreach (AclRegistration acReg in aclregs)
										{
											arUser.Attributes.Add(acReg.GetName(), acReg.GetValue());
										}
									}

									XmlDocument xdoc3 = new XmlDocument();
									XmlElement xdAssignedRoles3 = xdoc3.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
									string userPassword;
									if (uidStr == Resources.STR_XML_ZERO)
									{
										userPassword = Resources.STR_XML_ZERO;
									} else {
										userPassword = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, uidStr, Resources.STR_XML_PIN2);
									}
									if (userPassword == null || userPassword == string.Empty)
									{
										return;
									}
									arUser.Attributes.Add(Resources.STR_XML_PIN, userPassword);

									string userName;
									if (uidStr == Resources.STR_XML_ZERO)
									{
										userName = Resources.STR_XML_OTHERLOGINNAMES;
									} else {
										// As for spec users, a failing directory lookup here is
										// not caught.
										userName = UserFactory.GetInstance().GetComponent().GetUser(uid).GetUserName();
									}
									if (userName == null || userName == string.Empty)
									{
										return;
									}
									arUser.Attributes.Add(Resources.STR_XML_NAME, userName);
									
									if (uidStr != Resources.STR_XML_ZERO)
									{
										string userPasswordLogin = XmlUtility.GetInstance().GetUserPassword(uid, userName);
										if (userPasswordLogin == null)
										{
											return;
										}
										arUser.Attributes.Add(Resources.STR_XML_PASSWORD, userPasswordLogin);
									}

									bool isKindNode2 = false;
									// The group's own children decide the new user's kind and
									// roles, so a group with kind child K gives kind K to every
									// member created for it.
									foreach (XmlElement xeUserAttribute in xeUsergroup.ChildNodes)
									{
										if (xeUserAttribute.Name == Resources.STR_XML_KIND)
										{
											arUser.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
											isKindNode2 = true;
										}
										if (this.OpenApiMode == Resources.STR_XML_STANDARD)
										{
											if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
											{
												if (arListFromSpec.Exists(delegate(AccessRestriction ar) { return ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE && ar.Attributes.ContainsKey(Resources.STR_XML_ID) && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID); }))
												{
													xdAssignedRoles3.AppendChild((XmlElement)xdoc3.ImportNode(xeUserAttribute, true));
												}
											}
										}
									}
									// Kind defaults to STR_XML_KIND_BELONGED for users enrolled
									// only through a group.
									if (!isKindNode2)
									{
										arUser.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_BELONGED);
									}
									// As for spec users, a default role is added when none of the
									// group's roles pass the filter.
									if (xdAssignedRoles3.ChildNodes.Count == 0)
									{
										XmlElement xdAssignedRole = xdoc3.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
										xdAssignedRole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
										xdAssignedRoles3.AppendChild(xdAssignedRole);
									}
									if (xdAssignedRoles3.ChildNodes.Count != 0)
									{
										arUser.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles3.OuterXml);
									}
									if (uidStr != Resources.STR_XML_ZERO && this.OpenApiMode == Resources.STR_XML_STANDARD)
									{
										string cardId4k = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, uidStr, Resources.STR_XML_CARDINFO2);
										if (cardId4k != null)
										{
											arUser.Attributes.Add(Resources.STR_XML_CARDID, cardId4k);
										}
										
										Dictionary<string, string> pmpDict;
										try
										{
											pmpDict = UserFactory.GetInstance().GetComponent().GetUser(uid).GetPropertys();
										}
										catch
										{
											return;
										}
										if (pmpDict != null && pmpDict.ContainsKey(Resources.STR_XML_DISPLAYNAME))
										{
											arUser.Attributes.Add(Resources.STR_XML_DISPLAYNAME, pmpDict[Resources.STR_XML_DISPLAYNAME]);
										}
										if (pmpDict != null && pmpDict.ContainsKey(Resources.STR_XML_EMAIL))
										{
											arUser.Attributes.Add(Resources.STR_XML_EMAILADDRESS, pmpDict[Resources.STR_XML_EMAIL]);
										}
									
										string lang = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, uidStr, Resources.STR_XML_LANGUAGECODE);
										if (lang != null)
										{
											arUser.Attributes.Add(Resources.STR_XML_LANGUAGE, lang);
										}
									}
									arListFromSpec.Add(arUser);
								} else {
									// A member that already has a user entry keeps its own fields.
									// In legacy and nonsupport modes the group's registrations are
									// merged in, overwriting values of the same name and adding
									// the rest, so for a user in several groups the last group
									// parsed wins.
									if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
									{
										List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUsergroup, null);
										foreach (AclRegistration acReg in aclregs)
										{
											if (arUser.Attributes.ContainsKey(acReg.GetName()))
											{
												arUser.Attributes[acReg.GetName()] = acReg.GetValue();
											} else {
												arUser.Attributes.Add(acReg.GetName(), acReg.GetValue());
											}
										}
									}
								}
							}
						}

						// User members are stored as one serialized element; a group whose users
						// all have reserved names gets no members attribute.
						if (xdMembers.ChildNodes.Count != 0)
						{
							acres.Attributes.Add(Resources.STR_XML_USERMEMBERS, xdMembers.OuterXml);
						}

						// The group is added after its newly built member users, so those users
						// come before it in the spec list.
						arListFromSpec.Add(acres);
					}
				}


				// Local groups exist only in standard mode and must follow users and local users,
				// because both kinds of member are kept only when already parsed.
				if (this.OpenApiMode == Resources.STR_XML_STANDARD)
				{
					XmlNodeList xnLocalUserGroup = xeSpec.GetElementsByTagName(Resources.STR_XML_LOCALGROUP);
					if (xnLocalUserGroup != null)
					{
						for (int i = 0; i < xnLocalUserGroup.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeLocalGroup = (XmlElement)xnLocalUserGroup.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOCALGROUP);
							string id_str = xeLocalGroup.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							XmlDocument xdoc = new XmlDocument();
							XmlElement xdAssignedRoles = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
							XmlElement xdMembers = xdoc.CreateElement(Resources.STR_XML_USERMEMBERS);
							XmlElement xdLocalMembers = xdoc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
							bool isKindNode = false;
							foreach (XmlElement xeLocalGroupAttribute in xeLocalGroup.ChildNodes)
							{
								if (xeLocalGroupAttribute.Name == Resources.STR_XML_KIND)
								{
									acres.Attributes.Add(Resources.STR_XML_KIND, xeLocalGroupAttribute.InnerText);
									isKindNode = true;
								}
								if (xeLocalGroupAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
								{
									if (arListFromSpec.Exists(delegate(AccessRestriction ar) { return ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE && ar.Attributes.ContainsKey(Resources.STR_XML_ID) && ar.Attributes[Resources.STR_XML_ID] == xeLocalGroupAttribute.GetAttribute(Resources.STR_XML_ID); }))
									{
										xdAssignedRoles.AppendChild((XmlElement)xdoc.ImportNode(xeLocalGroupAttribute, true));
									}
								}
								// User members are matched by comparing the member's id attribute
								// with user entry ids, which are numeric user ids.
								if (xeLocalGroupAttribute.Name == Resources.STR_XML_USERMEMBER)
								{
									if (arListFromSpec.Exists(delegate(AccessRestriction ar) { return ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER && ar.Attributes.ContainsKey(Resources.STR_XML_ID) && ar.Attributes[Resources.STR_XML_ID] == xeLocalGroupAttribute.GetAttribute(Resources.STR_XML_ID); }))
									{
										xdMembers.AppendChild((XmlElement)xdoc.ImportNode(xeLocalGroupAttribute, true));
									}
								}
								// Local user members carrying one of the three reserved admin
								// names are dropped before the lookup.
								if (xeLocalGroupAttribute.Name == Resources.STR_XML_LOCALUSERMEMBER
									&& xeLocalGroupAttribute.GetAttribute(Resources.STR_XML_ID) != Resources.STR_ADMIN
									&& xeLocalGroupAttribute.GetAttribute(Resources.STR_XML_ID) != Resources.STR_EVATICADMIN
									&& xeLocalGroupAttribute.GetAttribute(Resources.STR_XML_ID) != Resources.STR_MPSADMIN)
								{
									if (arListFromSpec.Exists(delegate(AccessRestriction ar) { return ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER && ar.Attributes.ContainsKey(Resources.STR_XML_ID) && ar.Attributes[Resources.STR_XML_ID] == xeLocalGroupAttribute.GetAttribute(Resources.STR_XML_ID); }))
									{
										xdLocalMembers.AppendChild((XmlElement)xdoc.ImportNode(xeLocalGroupAttribute, true));
									}
								}
							}
							if (!isKindNode)
							{
								acres.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_GROUP);
							}
							if (xdAssignedRoles.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles.OuterXml);
							}
							if (xdMembers.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_USERMEMBERS, xdMembers.OuterXml);
							}
							if (xdLocalMembers.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, xdLocalMembers.OuterXml);
							}

							// The spec's description is not read for local groups. It is copied
							// from the stored local group with the same id, so a new local group
							// has none.
							foreach (AccessRestriction arDB in arListFromDB)
							{
								if (arDB.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOCALGROUP)
								{
									continue;
								}
								if (arDB.Attributes[Resources.STR_XML_ID] != acres.Attributes[Resources.STR_XML_ID])
								{
									continue;
								}
								if (arDB.Attributes.ContainsKey(Resources.STR_XML_DESCRIPTION))
								{
									acres.Attributes.Add(Resources.STR_XML_DESCRIPTION, arDB.Attributes[Resources.STR_XML_DESCRIPTION]);
								}
							}

							arListFromSpec.Add(acres);
						}
					}
				}


				// Only the first LDAP auth setup element in the spec is used. Its known children
				// become attributes, and every rule child is gathered into one rules element. The
				// entry carries no id, and its rules attribute is always present, holding an empty
				// rules element when the spec has no rule.
				if (this.OpenApiMode == Resources.STR_XML_STANDARD)
				{
					XmlNodeList xnLdapAuthSetup = xeSpec.GetElementsByTagName(Resources.STR_XML_LDAPAUTHSETUP);
					if (xnLdapAuthSetup != null && xnLdapAuthSetup.Count > 0)
					{
						AccessRestriction arLdapAuthSetup = new AccessRestriction();
						arLdapAuthSetup.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LDAPAUTHSETUP);

						XmlDocument xdRules = new XmlDocument();
						XmlElement xdRulesElement = xdRules.CreateElement(Resources.STR_XML_RULES);
						XmlElement xeLdapAuthSetup = (XmlElement)xnLdapAuthSetup.Item(0);
						foreach (XmlElement xeElement in xeLdapAuthSetup.ChildNodes)
						{
							if (xeElement.Name == Resources.STR_XML_DISPLAYNAME)
							{
								arLdapAuthSetup.Attributes.Add(Resources.STR_XML_DISPLAYNAME, xeElement.InnerText);
							}
							else if (xeElement.Name == Resources.STR_XML_MAILADDRESS)
							{
								arLdapAuthSetup.Attributes.Add(Resources.STR_XML_MAILADDRESS, xeElement.InnerText);
							}
							else if (xeElement.Name == Resources.STR_XML_LANGUAGE)
							{
								arLdapAuthSetup.Attributes.Add(Resources.STR_XML_LANGUAGE, xeElement.InnerText);
							}
							else if (xeElement.Name == Resources.STR_XML_GROUP)
							{
								arLdapAuthSetup.Attributes.Add(Resources.STR_XML_GROUP, xeElement.InnerText);
							}
							else if (xeElement.Name == Resources.STR_XML_CARDINFO)
							{
								arLdapAuthSetup.Attributes.Add(Resources.STR_XML_CARDINFO, xeElement.InnerText);
							}
							else if (xeElement.Name == Resources.STR_XML_ASSIGNEDPIN)
							{
								arLdapAuthSetup.Attributes.Add(Resources.STR_XML_ASSIGNEDPIN, xeElement.InnerText);
							}
							else if (xeElement.Name == Resources.STR_XML_CACHEINFO)
							{
								arLdapAuthSetup.Attributes.Add(Resources.STR_XML_CACHEINFO, xeElement.InnerText);
							}
							else if (xeElement.Name == Resources.STR_XML_CACHEPERIOD)
							{
								arLdapAuthSetup.Attributes.Add(Resources.STR_XML_CACHEPERIOD, xeElement.InnerText);
							}
							else if (xeElement.Name == Resources.STR_XML_RULE)
							{
								xdRulesElement.AppendChild((XmlElement)xdRules.ImportNode(xeElement, true));
							}
						}
						arLdapAuthSetup.Attributes.Add(Resources.STR_XML_RULES, xdRulesElement.OuterXml);

						arListFromSpec.Add(arLdapAuthSetup);
					}
				}
				
				// Pins, logins, name pins and name passwords exist only in legacy and nonsupport
				// modes. Pins and logins need child elements, while name pins and name passwords
				// take their value from the element text, stored as pin and password. An empty id,
				// or missing children or text, ends the method.
				if(this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
				{
					XmlNodeList xnPin = xeSpec.GetElementsByTagName(Resources.STR_XML_PIN);
					if (xnPin != null)
					{
						for (int i = 0; i < xnPin.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xePin = (XmlElement)xnPin.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_PIN);
							string id_str = xePin.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xePin.ChildNodes == null || xePin.ChildNodes.Count == 0)
							{
								return;
							}

							List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xePin, null);
							foreach (AclRegistration acReg in aclregs)
							{
								acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
							}
							arListFromSpec.Add(acres);
						}
					}
				}
				
				if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
				{
					XmlNodeList xnLogin = xeSpec.GetElementsByTagName(Resources.STR_XML_LOGIN);
					if (xnLogin != null)
					{
						for (int i = 0; i < xnLogin.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeLogin = (XmlElement)xnLogin.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOGIN);
							string id_str = xeLogin.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeLogin.ChildNodes == null || xeLogin.ChildNodes.Count == 0)
							{
								return;
							}

							List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeLogin, null);
							foreach (AclRegistration acReg in aclregs)
							{
								acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
							}
							arListFromSpec.Add(acres);
						}
					}
				}
				
				if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
				{
					XmlNodeList xnNamePin = xeSpec.GetElementsByTagName(Resources.STR_XML_NAMEPIN);
					if (xnNamePin != null)
					{
						for (int i = 0; i < xnNamePin.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeNamePin = (XmlElement)xnNamePin.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_NAMEPIN);
							string id_str = xeNamePin.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeNamePin.InnerText == null || xeNamePin.InnerText == string.Empty)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_PIN, xeNamePin.InnerText);

							arListFromSpec.Add(acres);
						}
					}
				}
				
				if(this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
				{
					XmlNodeList xnNamePassword = xeSpec.GetElementsByTagName(Resources.STR_XML_NAMEPASSWORD);
					if (xnNamePassword != null)
					{
						for (int i = 0; i < xnNamePassword.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeNamePassword = (XmlElement)xnNamePassword.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_NAMEPASSWORD);
							string id_str = xeNamePassword.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								return;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeNamePassword.InnerText == null || xeNamePassword.InnerText == string.Empty)
							{
								return;
							}
							// The spec password is kept as plain text. GetUserRestrictionFromDB
							// passes the stored one through DecryptedData, so both lists hold
							// comparable values.
							acres.Attributes.Add(Resources.STR_XML_PASSWORD, xeNamePassword.InnerText);

							arListFromSpec.Add(acres);
						}
					}
				}
				
				// Applications, documents and hosts are read in every mode, and an invalid element
				// in these categories is skipped rather than ending the method.
				this.GetCapmRestrictionFromSpecAndAdd(Resources.STR_XML_APPLICATION, xeSpec, arListFromSpec);
				this.GetCapmRestrictionFromSpecAndAdd(Resources.STR_XML_DOCUMENT, xeSpec, arListFromSpec);
				this.GetCapmRestrictionFromSpecAndAdd(Resources.STR_XML_HOST, xeSpec, arListFromSpec);
			}

			// Check whether the restrictions which should be updated exist or not. 
			XmlUtility.GetInstance().CheckUpdateUserRestriction(arListFromSpec, arListFromDB, this.AccessRestrictionList, this.UpdatePrintPolicyFlag, this.OpenApiMode);
			// Application, document and host entries are compared per category by a separate
			// check. Both checks receive AccessRestrictionList, which the SaveUser calls below
			// then read.
			XmlUtility.GetInstance().CheckUpdateRestriction(Resources.STR_XML_APPLICATION, arListFromSpec, arListFromDB, this.AccessRestrictionList);
			XmlUtility.GetInstance().CheckUpdateRestriction(Resources.STR_XML_DOCUMENT, arListFromSpec, arListFromDB, this.AccessRestrictionList);
			XmlUtility.GetInstance().CheckUpdateRestriction(Resources.STR_XML_HOST, arListFromSpec, arListFromDB, this.AccessRestrictionList);

			// save result and spec to database
			if (this.OpenApiMode == Resources.STR_XML_STANDARD)
			{
				// Each save writes one category's stored element. In standard mode that covers
				// roles, local users, local groups, user groups and the LDAP auth setup; otherwise
				// user groups go through SaveUserGroup. Pins, logins, name pins and name passwords
				// are saved in every mode, so in standard mode SetXmlData is still called for them
				// with whatever entries the list holds.
				this.SaveUser(Resources.STR_XML_ROLE, Resources.STR_XML_ROLES, xdacresult, xeResult, arListFromDB);
				this.SaveUser(Resources.STR_XML_LOCALUSER, Resources.STR_XML_LOCALUSERS, xdacresult, xeResult, arListFromDB);
				this.SaveUser(Resources.STR_XML_LOCALGROUP, Resources.STR_XML_LOCALGROUPS, xdacresult, xeResult, arListFromDB);
			}
			this.SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, xdacresult, xeResult, arListFromDB);

			if (this.OpenApiMode == Resources.STR_XML_STANDARD)
			{
				this.SaveUser(Resources.STR_XML_USERGROUP, Resources.STR_XML_USERGROUPS, xdacresult, xeResult, arListFromDB);
			} else {
				this.SaveUserGroup(xdacresult, xeResult, arListFromDB);
			}

			if (this.OpenApiMode == Resources.STR_XML_STANDARD)
			{
				// The LDAP auth setup uses the same name for its category and its root element.
				this.SaveUser(Resources.STR_XML_LDAPAUTHSETUP, Resources.STR_XML_LDAPAUTHSETUP, xdacresult, xeResult, arListFromDB);
			}
			
			this.SaveUser(Resources.STR_XML_PIN, Resources.STR_XML_PINS, xdacresult, xeResult, arListFromDB);
			
            this.SaveUser(Resources.STR_XML_LOGIN, Resources.STR_XML_LOGINS, xdacresult, xeResult, arListFromDB);
			
			this.SaveUser(Resources.STR_XML_NAMEPIN, Resources.STR_XML_NAMEPINS, xdacresult, xeResult, arListFromDB);
			
			this.SaveUser(Resources.STR_XML_NAMEPASSWORD, Resources.STR_XML_NAMEPASSWORDS, xdacresult, xeResult, arListFromDB);
			
			this.SaveUser(Resources.STR_XML_APPLICATION, Resources.STR_XML_APPLICATIONS, xdacresult, xeResult, arListFromDB);

			this.SaveUser(Resources.STR_XML_DOCUMENT, Resources.STR_XML_DOCUMENTS, xdacresult, xeResult, arListFromDB);

			this.SaveUser(Resources.STR_XML_HOST, Resources.STR_XML_HOSTS, xdacresult, xeResult, arListFromDB);
		}
		
		/// <summary>
		/// Reads this group's stored settings into restriction entries shaped like those
		/// RegisterUserProc builds from a spec, so the two lists can be compared key by key.
		/// OpenApiMode decides which categories and fields are read, mirroring the spec parsing.
		/// Users, user groups and the application, document and host lists are read in every mode.
		/// A stored entry with an empty id or no children is skipped, never fatal, and the method
		/// never returns null.
		/// </summary>
		public List<AccessRestriction> GetUserRestrictionFromDB()
		{
			List<AccessRestriction> arList = new List<AccessRestriction>();

			if (this.OpenApiMode == Resources.STR_XML_STANDARD)
			{
				// Standard-mode categories are read with GetXmlDataForStandardMode and the others
				// with GetXmlData.
				XmlElement xeRoles = DatabaseAccessor.GetInstance().GetXmlDataForStandardMode(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_ROLES);
				if (xeRoles != null)
				{
					XmlNodeList xnRoles = xeRoles.GetElementsByTagName(Resources.STR_XML_ROLE);
					if (xnRoles != null)
					{
						for (int i = 0; i < xnRoles.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeRole = (XmlElement)xnRoles.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_ROLE);
							string id_str = xeRole.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeRole.ChildNodes == null || xeRole.ChildNodes.Count == 0)
							{
								continue;
							}

							// Permissions are collected in stored order and kept as one serialized
							// string, the same form the spec side builds.
							XmlDocument xdoc = new XmlDocument();
							XmlElement xePermissions = xdoc.CreateElement(Resources.STR_XML_PERMISSIONS);
							foreach (XmlElement xeRoleElement in xeRole.ChildNodes)
							{
								if (xeRoleElement.Name == Resources.STR_XML_DESCRIPTION)
								{
									acres.Attributes.Add(Resources.STR_XML_DESCRIPTION, xeRoleElement.InnerText);
								}
								if (xeRoleElement.Name == Resources.STR_XML_PERMISSION)
								{
									xePermissions.AppendChild((XmlElement)xdoc.ImportNode(xeRoleElement, true));
								}
							}
							if (xePermissions.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_PERMISSIONS, xePermissions.OuterXml);
							}
							arList.Add(acres);
						}
					}
				}
			}
			
			// The bare block only scopes the reads below; users are read in every mode.
			XmlElement xeUser;
			{
				xeUser = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERS);
				if (xeUser != null)
				{
					XmlNodeList xnUsers = xeUser.GetElementsByTagName(Resources.STR_XML_USER);
					if (xnUsers != null)
					{
						for (int i = 0; i < xnUsers.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeUserObj = (XmlElement)xnUsers.Item(i);
							
							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
							string id_str = xeUserObj.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeUserObj.ChildNodes == null || xeUserObj.ChildNodes.Count == 0)
							{
								continue;
							}

							if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
							{
								List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUserObj, null);
								foreach (AclRegistration acReg in aclregs)
								{
									acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
								}
							}

							XmlDocument xdoc = new XmlDocument();
							XmlElement xdAssignedRoles = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
							foreach (XmlElement xeUserAttribute in xeUserObj.ChildNodes)
							{
								if (xeUserAttribute.Name == Resources.STR_XML_KIND)
								{
									acres.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_PIN)
								{
									acres.Attributes.Add(Resources.STR_XML_PIN, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_NAME)
								{
									acres.Attributes.Add(Resources.STR_XML_NAME, xeUserAttribute.InnerText);
								}
								// Stored passwords go through DecryptedData, so they compare with
								// the plain password the spec side gets from GetUserPassword.
								if (xeUserAttribute.Name == Resources.STR_XML_PASSWORD)
								{
									acres.Attributes.Add(Resources.STR_XML_PASSWORD, XmlUtility.GetInstance().DecryptedData(xeUserAttribute.InnerText));
								}
								// Card id, display name, email address, language and assigned
								// roles are read only in standard mode, and no default role is
								// added on this side.
								if (this.OpenApiMode == Resources.STR_XML_STANDARD)
								{
									if (xeUserAttribute.Name == Resources.STR_XML_CARDID)
									{
										acres.Attributes.Add(Resources.STR_XML_CARDID, xeUserAttribute.InnerText);
									}
									if (xeUserAttribute.Name == Resources.STR_XML_DISPLAYNAME)
									{
										acres.Attributes.Add(Resources.STR_XML_DISPLAYNAME, xeUserAttribute.InnerText);
									}
									if (xeUserAttribute.Name == Resources.STR_XML_EMAILADDRESS)
									{
										acres.Attributes.Add(Resources.STR_XML_EMAILADDRESS, xeUserAttribute.InnerText);
									}
									if (xeUserAttribute.Name == Resources.STR_XML_LANGUAGE)
									{
										acres.Attributes.Add(Resources.STR_XML_LANGUAGE, xeUserAttribute.InnerText);
									}
									if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE){
										xdAssignedRoles.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
									}
								}
							}
							if (xdAssignedRoles.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles.OuterXml);
							}
							arList.Add(acres);
						}
					}
				}
			}

			if (this.OpenApiMode == Resources.STR_XML_STANDARD)
			{
				XmlElement xeLocalUser = DatabaseAccessor.GetInstance().GetXmlDataForStandardMode(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LOCALUSERS);
				if (xeLocalUser != null)
				{
					XmlNodeList xnLocalUser = xeLocalUser.GetElementsByTagName(Resources.STR_XML_LOCALUSER);
					if (xnLocalUser != null)
					{
						for (int i = 0; i < xnLocalUser.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeUserObj = (XmlElement)xnLocalUser.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOCALUSER);
							string id_str = xeUserObj.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeUserObj.ChildNodes == null || xeUserObj.ChildNodes.Count == 0)
							{
								continue;
							}

							XmlDocument xdoc = new XmlDocument();
							XmlElement xdAssignedRoles = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
							foreach (XmlElement xeUserAttribute in xeUserObj.ChildNodes)
							{
								if (xeUserAttribute.Name == Resources.STR_XML_KIND)
								{
									acres.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
								}
								// The stored assigned pin is kept under both the assigned-pin key
								// and the pin key; the spec side stores a local user's assigned
								// pin under the pin key.
								if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDPIN)
								{
									acres.Attributes.Add(Resources.STR_XML_ASSIGNEDPIN, xeUserAttribute.InnerText);
									acres.Attributes.Add(Resources.STR_XML_PIN, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_PASSWORD)
								{
									acres.Attributes.Add(Resources.STR_XML_PASSWORD, XmlUtility.GetInstance().DecryptedData(xeUserAttribute.InnerText));
								}
								if (xeUserAttribute.Name == Resources.STR_XML_CARDID)
								{
									acres.Attributes.Add(Resources.STR_XML_CARDID, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_DISPLAYNAME)
								{
									acres.Attributes.Add(Resources.STR_XML_DISPLAYNAME, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_EMAILADDRESS)
								{
									acres.Attributes.Add(Resources.STR_XML_EMAILADDRESS, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_LANGUAGE)
								{
									acres.Attributes.Add(Resources.STR_XML_LANGUAGE, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE){
									xdAssignedRoles.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
								}
							}
							if (xdAssignedRoles.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles.OuterXml);
							}
							arList.Add(acres);
						}
					}
				}
			}

			XmlElement xeUsergroup;
			{
				List<XmlElement> xelMembers = new List<XmlElement>();

				xeUsergroup = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_USERGROUPS);
				if (xeUsergroup != null)
				{
					XmlNodeList xnUsers = xeUsergroup.GetElementsByTagName(Resources.STR_XML_USERGROUP);
					if (xnUsers != null)
					{
						for (int i = 0; i < xnUsers.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeUserObj = (XmlElement)xnUsers.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USERGROUP);
							string id_str = xeUserObj.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeUserObj.ChildNodes == null || xeUserObj.ChildNodes.Count == 0)
							{
								continue;
							}

							if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
							{
								List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUserObj, null);
								foreach (AclRegistration acReg in aclregs)
								{
									acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
								}
							}

							XmlDocument xdoc = new XmlDocument();
							XmlElement xdAssignedRoles = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
							XmlElement xdLocalMembers = xdoc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
							XmlElement xdMembers = xdoc.CreateElement(Resources.STR_XML_USERMEMBERS);
							foreach (XmlElement xeUserAttribute in xeUserObj.ChildNodes)
							{
								if (xeUserAttribute.Name == Resources.STR_XML_KIND)
								{
									acres.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
								}
								// A user group's name, description, roles and both member lists
								// are read only in standard mode.
								if (this.OpenApiMode == Resources.STR_XML_STANDARD)
								{
									if (xeUserAttribute.Name == Resources.STR_XML_NAME)
									{
										acres.Attributes.Add(Resources.STR_XML_NAME, xeUserAttribute.InnerText);
									}
									if (xeUserAttribute.Name == Resources.STR_XML_DESCRIPTION)
									{
										acres.Attributes.Add(Resources.STR_XML_DESCRIPTION, xeUserAttribute.InnerText);
									}
									if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
									{
										xdAssignedRoles.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
									}
									if (xeUserAttribute.Name == Resources.STR_XML_LOCALUSERMEMBER)
									{
										xdLocalMembers.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
									}
									if (xeUserAttribute.Name == Resources.STR_XML_USERMEMBER)
									{
										xdMembers.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
									}
								}
							}
							if (xdAssignedRoles.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles.OuterXml);
							}
							if (xdLocalMembers.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, xdLocalMembers.OuterXml);
							}
							if (xdMembers.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_USERMEMBERS, xdMembers.OuterXml);
							}

							arList.Add(acres);
						}
					}
				}
			}

			if (this.OpenApiMode == Resources.STR_XML_STANDARD)
			{
				XmlElement xeLocalusergroup = DatabaseAccessor.GetInstance().GetXmlDataForStandardMode(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LOCALGROUPS);
				if (xeLocalusergroup != null)
				{
					XmlNodeList xnLocalUsers = xeLocalusergroup.GetElementsByTagName(Resources.STR_XML_LOCALGROUP);
					if (xnLocalUsers != null)
					{
						for (int i = 0; i < xnLocalUsers.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeUserObj = (XmlElement)xnLocalUsers.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOCALGROUP);
							string id_str = xeUserObj.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeUserObj.ChildNodes == null || xeUserObj.ChildNodes.Count == 0)
							{
								continue;
							}

							XmlDocument xdoc = new XmlDocument();
							XmlElement xdAssignedRoles = xdoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
							XmlElement xdUserMembers = xdoc.CreateElement(Resources.STR_XML_USERMEMBERS);
							XmlElement xdLocalMembers = xdoc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
							foreach (XmlElement xeUserAttribute in xeUserObj.ChildNodes)
							{
								if (xeUserAttribute.Name == Resources.STR_XML_KIND)
								{
									acres.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_DESCRIPTION)
								{
									acres.Attributes.Add(Resources.STR_XML_DESCRIPTION, xeUserAttribute.InnerText);
								}
								if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
								{
									xdAssignedRoles.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
								}
								if (xeUserAttribute.Name == Resources.STR_XML_USERMEMBER)
								{
									xdUserMembers.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
								}
								if (xeUserAttribute.Name == Resources.STR_XML_LOCALUSERMEMBER)
								{
									xdLocalMembers.AppendChild((XmlElement)xdoc.ImportNode(xeUserAttribute, true));
								}
							}
							if (xdAssignedRoles.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xdAssignedRoles.OuterXml);
							}
							if (xdUserMembers.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_USERMEMBERS, xdUserMembers.OuterXml);
							}
							if (xdLocalMembers.ChildNodes.Count != 0)
							{
								acres.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, xdLocalMembers.OuterXml);
							}

							arList.Add(acres);
						}
					}
				}
			}
			
			if (this.OpenApiMode == Resources.STR_XML_STANDARD)
			{
				// The stored LDAP auth setup is read two levels deep: fields and rules come from
				// the children of each child of the returned element, whereas the spec side reads
				// the setup element's own children. The resulting entry has no id and always has a
				// rules attribute.
				XmlElement xeLdapAuthSetup = DatabaseAccessor.GetInstance().GetXmlDataForStandardMode(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LDAPAUTHSETUP);
				if(xeLdapAuthSetup != null)
				{
					AccessRestriction acres = new AccessRestriction();

					acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LDAPAUTHSETUP);

					XmlDocument xdoc = new XmlDocument();
					XmlElement xdRulesElement = xdoc.CreateElement(Resources.STR_XML_RULES);
					foreach (XmlElement xeLdapAuthSetupAttribute in xeLdapAuthSetup.ChildNodes)
					{
						foreach(XmlElement xeElement in xeLdapAuthSetupAttribute.ChildNodes)
						{
							if(xeElement.Name == Resources.STR_XML_DISPLAYNAME)
							{
								acres.Attributes.Add(Resources.STR_XML_DISPLAYNAME, xeElement.InnerText);
							}
							if(xeElement.Name == Resources.STR_XML_MAILADDRESS)
							{
								acres.Attributes.Add(Resources.STR_XML_MAILADDRESS, xeElement.InnerText);
							}
							if(xeElement.Name == Resources.STR_XML_LANGUAGE)
							{
								acres.Attributes.Add(Resources.STR_XML_LANGUAGE, xeElement.InnerText);
							}
							if(xeElement.Name == Resources.STR_XML_GROUP)
							{
								acres.Attributes.Add(Resources.STR_XML_GROUP, xeElement.InnerText);
							}
							if(xeElement.Name == Resources.STR_XML_CARDINFO)
							{
								acres.Attributes.Add(Resources.STR_XML_CARDINFO, xeElement.InnerText);
							}
							if(xeElement.Name == Resources.STR_XML_ASSIGNEDPIN)
							{
								acres.Attributes.Add(Resources.STR_XML_ASSIGNEDPIN, xeElement.InnerText);
							}
							if(xeElement.Name == Resources.STR_XML_CACHEINFO)
							{
								acres.Attributes.Add(Resources.STR_XML_CACHEINFO, xeElement.InnerText);
							}
							if(xeElement.Name == Resources.STR_XML_CACHEPERIOD)
							{
								acres.Attributes.Add(Resources.STR_XML_CACHEPERIOD, xeElement.InnerText);
							}
							if(xeElement.Name == Resources.STR_XML_RULE){
								xdRulesElement.AppendChild((XmlElement)xdoc.ImportNode(xeElement, true));
							}
						}
					}
					acres.Attributes.Add(Resources.STR_XML_RULES, xdRulesElement.OuterXml);

					arList.Add(acres);
				}
			}
			
			// Pins, logins, name pins and name passwords are read only in legacy and nonsupport
			// modes. Name pins and name passwords need non-empty element text, and the stored name
			// password is decrypted.
			if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
			{
				XmlElement xePin = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_PINS);
				if (xePin != null)
				{
					XmlNodeList xnPins = xePin.GetElementsByTagName(Resources.STR_XML_PIN);
					if (xnPins != null)
					{
						for (int i = 0; i < xnPins.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xePinObj = (XmlElement)xnPins.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_PIN);
							string id_str = xePinObj.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xePinObj.ChildNodes == null || xePinObj.ChildNodes.Count == 0)
							{
								continue;
							}

							List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xePinObj, null);
							foreach (AclRegistration acReg in aclregs)
							{
								acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
							}
							arList.Add(acres);
						}
					}
				}
			}

			if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
			{
				XmlElement xeLogin = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LOGINS);
				if (xeLogin != null)
				{
					XmlNodeList xnLogins = xeLogin.GetElementsByTagName(Resources.STR_XML_LOGIN);
					if (xnLogins != null)
					{
						for (int i = 0; i < xnLogins.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeObj = (XmlElement)xnLogins.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOGIN);
							string id_str = xeObj.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeObj.ChildNodes == null || xeObj.ChildNodes.Count == 0)
							{
								continue;
							}

							List<AclRegistration> aclregs = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeObj, null);
							foreach (AclRegistration acReg in aclregs)
							{
								acres.Attributes.Add(acReg.GetName(), acReg.GetValue());
							}
							arList.Add(acres);
						}
					}
				}
			}

			if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
			{
				XmlElement xeNamePin = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_NAMEPINS);
				if (xeNamePin != null)
				{
					XmlNodeList xnNamePins = xeNamePin.GetElementsByTagName(Resources.STR_XML_NAMEPIN);
					if (xnNamePins != null)
					{
						for (int i = 0; i < xnNamePins.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeUserObj = (XmlElement)xnNamePins.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_NAMEPIN);
							string id_str = xeUserObj.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);
							
							if (xeUserObj.InnerText == null || xeUserObj.InnerText == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_PIN, xeUserObj.InnerText);
							arList.Add(acres);
						}
					}
				}
			}

			if (this.OpenApiMode == Resources.STR_XML_NONSUPPORT || this.OpenApiMode == Resources.STR_XML_LEGACY)
			{
				XmlElement xeNamePassword = DatabaseAccessor.GetInstance().GetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, this.PrinterGroupID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_NAMEPASSWORDS);
				if (xeNamePassword != null)
				{
					XmlNodeList xnNamePassword = xeNamePassword.GetElementsByTagName(Resources.STR_XML_NAMEPASSWORD);
					if (xnNamePassword != null)
					{
						for (int i = 0; i < xnNamePassword.Count; i++)
						{
							AccessRestriction acres = new AccessRestriction();
							XmlElement xeUserObj = (XmlElement)xnNamePassword.Item(i);

							acres.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_NAMEPASSWORD);
							string id_str = xeUserObj.GetAttribute(Resources.STR_XML_ID);
							if (id_str == null || id_str == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_ID, id_str);

							if (xeUserObj.InnerText == null || xeUserObj.InnerText == string.Empty)
							{
								continue;
							}
							acres.Attributes.Add(Resources.STR_XML_PASSWORD, XmlUtility.GetInstance().DecryptedData(xeUserObj.InnerText));
							
							arList.Add(acres);
						}
					}
				}
			}
			
			// Applications, documents and hosts come last and are read the same way in every mode.
			this.GetCapmRestrictionFromDBAndAdd(Resources.STR_XML_APPLICATIONS, Resources.STR_XML_APPLICATION, arList);
			this.GetCapmRestrictionFromDBAndAdd(Resources.STR_XML_DOCUMENTS, Resources.STR_XML_DOCUMENT, arList);
			this.GetCapmRestrictionFromDBAndAdd(Resources.STR_XML_HOSTS, Resources.STR_XML_HOST, arList);

			return arList;
		}

		/// <summary>
		/// Applies Spec to this group and returns an outcome element tagged with the group id.
		/// Simple properties are copied from the first matching element in Spec to the group's
		/// stored settings, and which properties are copied depends on OpenApiMode. Restrictions
		/// are registered only when Spec has a restrictions element at some depth. Result is
		/// replaced on every call, so outcomes from an earlier call are not kept.
		/// </summary>
		public XmlElement SetRestriction(AccessControlComponent accomponent)
		{
			// xdoc owns Result and is passed to RegisterUserProc, so the operation elements
			// created there can be appended to Result.
			XmlDocument xdoc = new XmlDocument();
			this.Result = xdoc.CreateElement(Resources.STR_XML_PRINTERGROUP);
			this.Result.SetAttribute(Resources.STR_XML_ID, this.PrinterGroupID.ToString());

			// A property is stored only when Spec has an element of that name; when it is missing,
			// the stored value is left as it was.
			this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_ACCESSCONTROLMODE);
			this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_PANELACCESSCONTROL);

			// The panel auth method, print policy, transmit card table and card second-auth
			// settings are saved only when the mode is not standard, which includes the empty mode
			// of a group without printers.
			if(!(this.OpenApiMode == Resources.STR_XML_STANDARD))
			{
				this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_PANELAUTHMETHOD);
				this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_PRINTPOLICY);
			}
			this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_PRINTCONTROL);

			if(!(this.OpenApiMode == Resources.STR_XML_STANDARD))
			{
				this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_TRANSMITCARDTABLE);
				this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_CARDSECONDAUTHABLE);
			}

			this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_JOBACCOUNTMODE);

			this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_LOGFULLMODE);

			// The guest-enable setting is saved in standard and legacy modes, but not in
			// nonsupport mode or the empty mode.
			if (this.OpenApiMode == Resources.STR_XML_STANDARD || this.OpenApiMode == Resources.STR_XML_LEGACY)
			{
				this.SavePrinterGroupProperty(this.Spec, this.PrinterGroupID, Resources.STR_XML_GUESTENABLE);
			}

			// The restrictions element only triggers registration. RegisterUserProc searches all
			// of Spec, so category elements outside it are read as well.
			XmlNodeList xnRestrictions = this.Spec.GetElementsByTagName(Resources.STR_XML_RESTRICTIONS);
			if (xnRestrictions != null && xnRestrictions.Count != 0)
			{
				this.RegisterUserProc(xdoc, this.Result, this.Spec);
			}
			return this.Result;
		}
		
		/// <summary>
		/// Returns the group's printers, loading them once from the printer component and caching
		/// them. Any failure or null along the way returns the list as it is, empty and uncached,
		/// so the next call tries again, and null printers in the loaded list are skipped. The
		/// cached list itself is returned, so a caller that changes it changes what later calls
		/// see.
		/// </summary>
		public List<TargetPrinter> GetPrinters()
		{
			if (this.targetPrinters.Count == 0)
			{
				IPrinterGroup ipg;
				try
				{
					ipg = PrinterFactory.GetInstance().GetComponent().GetPrinterGroup(this.PrinterGroupID);
				}
				catch
				{
					return this.targetPrinters;
				}
				if (null == ipg)
				{
					return this.targetPrinters;
				}
				List<IPrinter> lps;
				try
				{
					lps = ipg.GetPrinters();
				}
				catch
				{
					return this.targetPrinters;
				}
				
				if (null == lps)
				{
					return this.targetPrinters;
				}
				foreach (IPrinter ip in lps)
				{
					if (null != ip)
					{
						// Each printer is wrapped together with its own printer id.
						TargetPrinter tp = new TargetPrinter(ip.GetPrinterID(), ip);
						this.targetPrinters.Add(tp);
					}
				}
			}
			return this.targetPrinters;
		}

		/// <summary>
		/// Refreshes the stored user and user-group entries from the given directory users and
		/// groups, saves them and returns the outcome element. The wanted list is built from clones
		/// of the stored entries in three passes: users still present, then user groups with their
		/// current members, then every other category unchanged. That list is compared with the
		/// stored one, and only users and user groups are saved. A stored entry missing from the
		/// given lists is left out, and a null users list skips the first pass entirely.
		/// </summary>
		public XmlElement SyncronizeUser(List<IUser> users, List<IUserGroup> usergroups, AccessControlComponent accomponent)
		{
			XmlDocument xdoc = new XmlDocument();
			this.Result = xdoc.CreateElement(Resources.STR_XML_PRINTERGROUP);
			this.Result.SetAttribute(Resources.STR_XML_ID, this.PrinterGroupID.ToString());
			
			List<AccessRestriction> arList = this.GetUserRestrictionFromDB();
			if (arList == null)
			{
				return null;
			}

			List<AccessRestriction> alarList = new List<AccessRestriction>();
			foreach (AccessRestriction arDB in arList)
			{
				// First pass: each stored user is cloned, so the stored list stays as read and the
				// comparison can see old and new values side by side.
				if (arDB.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && arDB.Attributes.ContainsKey(Resources.STR_XML_ID) && arDB.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER)
				{
					AccessRestriction arcopy = (AccessRestriction)arDB.Clone();
					if (users != null)
					{
						// The STR_XML_ZERO entry is carried over unchanged. Any other user needs a
						// directory user with the same numeric id, or it is left out.
						if (arcopy.Attributes[Resources.STR_XML_ID] != Resources.STR_XML_ZERO)
						{
							IUser user;
							try
							{
								user = users.Find(
									delegate(IUser uParam)
									{
										return uParam.GetUserID().ToString(CultureInfo.InvariantCulture) == arcopy.Attributes[Resources.STR_XML_ID];
									}
								);
							}
							catch
							{
								user = null;
							}
							if (null != user)
							{
								AccessRestriction arSpec;
								try
								{
									arSpec = alarList.Find(
										delegate(AccessRestriction arParam)
										{
											return arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER &&
												   arParam.Attributes[Resources.STR_XML_ID] == user.GetUserID().ToString(CultureInfo.InvariantCulture);
										}
									);
								}
								catch
								{
									arSpec = null;
								}
								// Only users not yet in the wanted list whose kind is absent or
								// STR_XML_KIND_PREFERRED are refreshed here. Users of other kinds,
								// such as those enrolled through a group, are handled in the group
								// pass and are dropped when no given group lists them.
								if (arSpec == null && (!arcopy.Attributes.ContainsKey(Resources.STR_XML_KIND) || arcopy.Attributes[Resources.STR_XML_KIND] == Resources.STR_XML_KIND_PREFERRED))
								{
									string user_name = user.GetUserName();
									// The refresh needs a non-empty name, pin and login password,
									// checked in that order, and failing any of them leaves the
									// user out. For example, a user whose PIN2 setting is empty
									// gets no entry in the wanted list.
									if (user_name != null && user_name != string.Empty)
									{
										if (arcopy.Attributes.ContainsKey(Resources.STR_XML_NAME))
										{
											if (arcopy.Attributes[Resources.STR_XML_NAME] != user_name)
											{
												arcopy.Attributes[Resources.STR_XML_NAME] = user_name;
											}
										}
										else
										{
											arcopy.Attributes.Add(Resources.STR_XML_NAME, user_name);
										}
										
										string user_pin = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_PIN2);
										if ( user_pin != null && user_pin != string.Empty )
										{
											if (arcopy.Attributes.ContainsKey(Resources.STR_XML_PIN))
											{
												if (arcopy.Attributes[Resources.STR_XML_PIN] != user_pin)
												{
													arcopy.Attributes[Resources.STR_XML_PIN] = user_pin;
												}
											}
											else
											{
												arcopy.Attributes.Add(Resources.STR_XML_PIN, user_pin);
											}
											
											string userPasswordLogin = XmlUtility.GetInstance().GetUserPassword(user.GetUserID(), user_name);
											if (userPasswordLogin != null && userPasswordLogin != string.Empty)
											{
												if (arcopy.Attributes.ContainsKey(Resources.STR_XML_PASSWORD))
												{
													if (arcopy.Attributes[Resources.STR_XML_PASSWORD] != userPasswordLogin)
													{
														arcopy.Attributes[Resources.STR_XML_PASSWORD] = userPasswordLogin;
													}
												}
												else
												{
													arcopy.Attributes.Add(Resources.STR_XML_PASSWORD, userPasswordLogin);
												}
												
												string user_cardinfo = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_CARDINFO2);
												// Card id and language are optional: a null value
												// from the settings leaves the cloned value as it
												// was.
												if (user_cardinfo != null)
												{
													if (arcopy.Attributes.ContainsKey(Resources.STR_XML_CARDID))
													{
														if (arcopy.Attributes[Resources.STR_XML_CARDID] != user_cardinfo)
														{
															arcopy.Attributes[Resources.STR_XML_CARDID] = user_cardinfo;
														}
													}
													else
													{
														arcopy.Attributes.Add(Resources.STR_XML_CARDID, user_cardinfo);
													}
												}
												
												Dictionary<string, string> pmpDict;
												try
												{
													pmpDict = UserFactory.GetInstance().GetComponent().GetUser(user.GetUserID()).GetPropertys();
												}
												catch
												{
													// A failing properties lookup jumps to the next
													// stored entry, which drops this user from the
													// wanted list.
													continue;
												}
												
												if (pmpDict != null && pmpDict.ContainsKey(Resources.STR_XML_DISPLAYNAME))
												{
													if (arcopy.Attributes.ContainsKey(Resources.STR_XML_DISPLAYNAME))
													{
														if (arcopy.Attributes[Resources.STR_XML_DISPLAYNAME] != pmpDict[Resources.STR_XML_DISPLAYNAME])
														{
															arcopy.Attributes[Resources.STR_XML_DISPLAYNAME] = pmpDict[Resources.STR_XML_DISPLAYNAME];
														}
													}
													else
													{
														arcopy.Attributes.Add(Resources.STR_XML_DISPLAYNAME, pmpDict[Resources.STR_XML_DISPLAYNAME]);
													}
												}
												
												if (pmpDict != null && pmpDict.ContainsKey(Resources.STR_XML_EMAIL))
												{
													if (arcopy.Attributes.ContainsKey(Resources.STR_XML_EMAILADDRESS))
													{
														if (arcopy.Attributes[Resources.STR_XML_EMAILADDRESS] != pmpDict[Resources.STR_XML_EMAIL])
														{
															arcopy.Attributes[Resources.STR_XML_EMAILADDRESS] = pmpDict[Resources.STR_XML_EMAIL];
														}
													}
													else
													{
														arcopy.Attributes.Add(Resources.STR_XML_EMAILADDRESS, pmpDict[Resources.STR_XML_EMAIL]);
													}
												}

												string lang = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, user.GetUserID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_LANGUAGECODE);
												if (lang != null)
												{
													if (arcopy.Attributes.ContainsKey(Resources.STR_XML_LANGUAGE))
													{
														if (arcopy.Attributes[Resources.STR_XML_LANGUAGE] != lang)
														{
															arcopy.Attributes[Resources.STR_XML_LANGUAGE] = lang;
														}
													} else {
														arcopy.Attributes.Add(Resources.STR_XML_LANGUAGE, lang);
													}
												}

												// The user joins the wanted list only after every
												// step above has succeeded.
												alarList.Add(arcopy);
											}
										}
									}
								}
							}
						} else {
							alarList.Add(arcopy);
						}
					}
				}
			}

			// Second pass: each stored user group found in usergroups is cloned, its description
			// refreshed and its members rebuilt; a group not found is left out.
			foreach (AccessRestriction arDB in arList)
			{
				if (arDB.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) && arDB.Attributes.ContainsKey(Resources.STR_XML_ID) && arDB.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USERGROUP)
				{
					AccessRestriction arcopy = (AccessRestriction)arDB.Clone();
					XmlDocument xdMembers = new XmlDocument();
					XmlElement xeMembers = xdMembers.CreateElement(Resources.STR_XML_USERMEMBERS);

					if (usergroups != null)
					{
						IUserGroup usergroup;
						try
						{
							usergroup = usergroups.Find(
								delegate(IUserGroup ugParam)
								{
									return ugParam.GetGroupID().ToString(CultureInfo.InvariantCulture) == arcopy.Attributes[Resources.STR_XML_ID];
								}
							);
						}
						catch
						{
							usergroup = null;
						}
						if (null != usergroup)
						{
							Dictionary<string, string> pmpDict = usergroup.GetPropertys();
							if (pmpDict != null && pmpDict.ContainsKey(Resources.STR_XML_DESCRIPTION)) {
								if (arcopy.Attributes.ContainsKey(Resources.STR_XML_DESCRIPTION))
								{
									if (arcopy.Attributes[Resources.STR_XML_DESCRIPTION] != pmpDict[Resources.STR_XML_DESCRIPTION])
									{
										arcopy.Attributes[Resources.STR_XML_DESCRIPTION] = pmpDict[Resources.STR_XML_DESCRIPTION];
									}
								} else {
									arcopy.Attributes.Add(Resources.STR_XML_DESCRIPTION, pmpDict[Resources.STR_XML_DESCRIPTION]);
								}
							}

							List<IUser> lUserlist;
							try
							{
								lUserlist = usergroup.GetUserNoReserved();
							}
							catch
							{
								lUserlist = null;
							}
							
							if (null != lUserlist)
							{
								// Reserved admin names are skipped; every other member is listed
								// by user name in the new members element.
								foreach (IUser userInUserGroup in lUserlist)
								{
									if (userInUserGroup.GetUserName() == Resources.STR_ADMIN)
									{
										continue;
									}
									if (userInUserGroup.GetUserName() == Resources.STR_EVATICADMIN)
									{
										continue;
									}
									if (userInUserGroup.GetUserName() == Resources.STR_MPSADMIN)
									{
										continue;
									}

									XmlElement xeMember = xdMembers.CreateElement(Resources.STR_XML_USERMEMBER);
									xeMember.SetAttribute(Resources.STR_XML_ID, userInUserGroup.GetUserName());
									xeMembers.AppendChild(xeMember);

									AccessRestriction arDBUserObj;
									try
									{
										// The existing entry is looked up in the wanted list, not
										// the stored list, so a user refreshed in the first pass
										// or added by an earlier group counts as present.
										arDBUserObj = alarList.Find(
											delegate(AccessRestriction arParam)
											{
												return arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER
														&& arParam.Attributes[Resources.STR_XML_ID] == userInUserGroup.GetUserID().ToString(CultureInfo.InvariantCulture);
											}
										);
									}
									catch
									{
										arDBUserObj = null;
									}

									AccessRestriction arSpecUser = null;
									// A member without a wanted entry starts from its stored user
									// entry when one exists, otherwise from a clone of the group
									// entry, and its category and id are then forced to the
									// user's. For example, a member with id 42 and no stored entry
									// starts from the group's attributes, so the group's other
									// keys carry over to the new user.
									if (arDBUserObj == null)
									{
										// Add
										// Check whether there is User restriction in arList.
										foreach (AccessRestriction arTemp in arList)
										{
											if (arTemp.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
												&& arTemp.Attributes.ContainsKey(Resources.STR_XML_ID)
												&& arTemp.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER
												&& arTemp.Attributes[Resources.STR_XML_ID] == userInUserGroup.GetUserID().ToString(CultureInfo.InvariantCulture))
											{
												arSpecUser = (AccessRestriction)arTemp.Clone();
												break;
											}
										}
										if (arSpecUser == null)
										{
											arSpecUser = (AccessRestriction)arcopy.Clone();
										}
										if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_CATEGORY))
										{
											arSpecUser.Attributes[Resources.STR_XML_CATEGORY] = Resources.STR_XML_USER;
										} else {
											arSpecUser.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
										}
										{
											string userId = userInUserGroup.GetUserID().ToString(CultureInfo.InvariantCulture);
											if (userId != null && userId != string.Empty)
											{
												if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_ID))
												{
													arSpecUser.Attributes[Resources.STR_XML_ID] = userId;
												} else {
													arSpecUser.Attributes.Add(Resources.STR_XML_ID, userId);
												}
												// Pin, name and login password must all be
												// non-empty. A missing pin or name drops the member
												// silently, and an empty password or a failing
												// properties lookup moves on to the next member. The
												// member stays in the group's members element in
												// every case.
												string userPin = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, userInUserGroup.GetUserID().ToString(CultureInfo.InvariantCulture), Resources.STR_XML_PIN2);
												if (userPin != null && userPin != string.Empty)
												{
													if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_PIN))
													{
														arSpecUser.Attributes[Resources.STR_XML_PIN] = userPin;
													} else {
														arSpecUser.Attributes.Add(Resources.STR_XML_PIN, userPin);
													}
													string userName = userInUserGroup.GetUserName();
													if (userName != null && userName != string.Empty)
													{
														if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_NAME))
														{
															arSpecUser.Attributes[Resources.STR_XML_NAME] = userName;
														} else {
															arSpecUser.Attributes.Add(Resources.STR_XML_NAME, userName);
														}

														string userPassword = XmlUtility.GetInstance().GetUserPassword(int.Parse(userId, System.Globalization.CultureInfo.InvariantCulture), userName);
														if (userPassword == null || userPassword == string.Empty)
														{
															continue;
														}

														if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_PASSWORD))
														{
															arSpecUser.Attributes[Resources.STR_XML_PASSWORD] = userPassword;
														} else {
															arSpecUser.Attributes.Add(Resources.STR_XML_PASSWORD, userPassword);
														}
														
														string userCardId = DatabaseAccessor.GetInstance().GetStringData(
															Resources.STR_XML_USERSETTING,
															userId,
															Resources.STR_XML_CARDINFO2);
														if (userCardId != null)
														{
															if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_CARDID))
															{
																arSpecUser.Attributes[Resources.STR_XML_CARDID] = userCardId;
															} else {
																arSpecUser.Attributes.Add(Resources.STR_XML_CARDID, userCardId);
															}
														}

														Dictionary<string, string> pmpDict2;
														try
														{
															pmpDict2 = UserFactory.GetInstance().GetComponent().GetUser(
																int.Parse(userId, System.Globalization.CultureInfo.InvariantCulture)).GetPropertys();
														}
														catch
														{
															continue;
														}
														
														if (pmpDict2 != null && pmpDict2.ContainsKey(Resources.STR_XML_DISPLAYNAME))
														{
															if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_DISPLAYNAME))
															{
																arSpecUser.Attributes[Resources.STR_XML_DISPLAYNAME] = pmpDict2[Resources.STR_XML_DISPLAYNAME];
															} else {
																arSpecUser.Attributes.Add(Resources.STR_XML_DISPLAYNAME, pmpDict2[Resources.STR_XML_DISPLAYNAME]);
															}
														}
														
														if (pmpDict2 != null && pmpDict2.ContainsKey(Resources.STR_XML_EMAIL))
														{
															if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_EMAILADDRESS))
															{
																arSpecUser.Attributes[Resources.STR_XML_EMAILADDRESS] = pmpDict2[Resources.STR_XML_EMAIL];
															} else {
																arSpecUser.Attributes.Add(Resources.STR_XML_EMAILADDRESS, pmpDict2[Resources.STR_XML_EMAIL]);
															}
														}
														
														string userLanguage = DatabaseAccessor.GetInstance().GetStringData(
															Resources.STR_XML_USERSETTING,
															userId,
															Resources.STR_XML_LANGUAGECODE);
														if (userLanguage != null)
														{
															if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_LANGUAGE))
															{
																arSpecUser.Attributes[Resources.STR_XML_LANGUAGE] = userLanguage;
															} else {
																arSpecUser.Attributes.Add(Resources.STR_XML_LANGUAGE, userLanguage);
															}
														}

														// Users enrolled this way always get kind
														// STR_XML_KIND_BELONGED, overriding any kind in the
														// entry they were cloned from.
														if (arSpecUser.Attributes.ContainsKey(Resources.STR_XML_KIND))
														{
															arSpecUser.Attributes[Resources.STR_XML_KIND] = Resources.STR_XML_KIND_BELONGED;
														} else {
															arSpecUser.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_BELONGED);
														}
														alarList.Add(arSpecUser);
													}
												}
											}
										}
									} else {
										// Modify
										foreach (string key in arcopy.Attributes.Keys)
										{
											// For a member already in the wanted list, every group
											// attribute except the user-specific keys is copied
											// onto that entry, overwriting values under the same
											// key. The group's category and id are among the
											// excluded keys, so the entry remains a user.
											if (key == Resources.STR_XML_CATEGORY
												|| key == Resources.STR_XML_ID
												|| key == Resources.STR_XML_PIN
												|| key == Resources.STR_XML_NAME
												|| key == Resources.STR_XML_PASSWORD
												|| key == Resources.STR_XML_CARDID
												|| key == Resources.STR_XML_DISPLAYNAME
												|| key == Resources.STR_XML_EMAILADDRESS
												|| key == Resources.STR_XML_LANGUAGE
												|| key == Resources.STR_XML_KIND)
											{
												// User related values are excluded.
												continue;
											}
											if (arDBUserObj.Attributes.ContainsKey(key))
											{
												arDBUserObj.Attributes[key] = arcopy.Attributes[key];
											} else {
												arDBUserObj.Attributes.Add(key, arcopy.Attributes[key]);
											}
										}
									}
								}
							}

							// The rebuilt members element replaces the stored one, so members no
							// longer in the directory group drop out, and the group joins the
							// wanted list after its members.
							if (arcopy.Attributes.ContainsKey(Resources.STR_XML_USERMEMBERS))
							{
								arcopy.Attributes[Resources.STR_XML_USERMEMBERS] = xeMembers.OuterXml;
							} else {
								arcopy.Attributes.Add(Resources.STR_XML_USERMEMBERS, xeMembers.OuterXml);
							}
							alarList.Add(arcopy);
						}
					}
				}
			}

			// Third pass: entries of any other category are carried over unchanged, but only when
			// they have an id, so the stored LDAP auth setup, which has none, is not carried over.
			foreach (AccessRestriction arDB in arList)
			{
				if (arDB.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
					&& arDB.Attributes.ContainsKey(Resources.STR_XML_ID)
					&& arDB.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USERGROUP
					&& arDB.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_USER)
				{
					AccessRestriction arcopy = (AccessRestriction)arDB.Clone();
					alarList.Add(arcopy);
				}
			}

			// Entries of every category are compared, but only users and user groups are saved
			// below.
			XmlUtility.GetInstance().CheckUpdateUserRestriction(alarList, arList, this.AccessRestrictionList, this.UpdatePrintPolicyFlag, this.OpenApiMode);

			// arList is the unmodified stored list, which SaveUser falls back to for failed
			// modifies and deletes.
			this.SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, xdoc, this.Result, arList);

			if (this.OpenApiMode == Resources.STR_XML_STANDARD)
			{
				this.SaveUser(Resources.STR_XML_USERGROUP, Resources.STR_XML_USERGROUPS, xdoc, this.Result, arList);
			} else {
				this.SaveUserGroup(xdoc, this.Result, arList);
			}

			return this.Result;
		}

		/// <summary>
		/// Copies the first element named parentName found anywhere under printerGroup into the
		/// given group's stored settings under the same name; nothing is stored when no such
		/// element exists. For STR_XML_DEVICEPASSWORD, the element's text is first replaced in
		/// place by the EncryptedData result. The caller's element is therefore changed, and a
		/// second call on it would encrypt the already encrypted text.
		/// </summary>
		public void SavePrinterGroupProperty(XmlElement printerGroup, int printerGroupID, string parentName)
		{
			XmlNodeList xnAccessControlMode = printerGroup.GetElementsByTagName(parentName);
			if (xnAccessControlMode != null && xnAccessControlMode.Count != 0)
			{
				XmlElement xeAccessControlMode = (XmlElement)xnAccessControlMode.Item(0);
				if (parentName == Resources.STR_XML_DEVICEPASSWORD)
				{
					xeAccessControlMode.InnerText = XmlUtility.GetInstance().EncryptedData(xeAccessControlMode.InnerText);
				}

				DatabaseAccessor.GetInstance().SetXmlData(Resources.STR_XML_PRINTERGROUPSETTING, printerGroupID.ToString(CultureInfo.InvariantCulture), parentName, xeAccessControlMode);
			}
		}
		#endregion
	}
}
