/*
 * Collects the printer's stored access-restriction records from several XML sections, fetched one
 * at a time through GetXmlData, and turns each record into an AccessRestriction. Its Attributes
 * map element names to text values, and nested lists such as permissions, roles, members and rules
 * are kept as serialized XML strings. OpenApiMode chooses the sections: roles, local users, local
 * groups and LDAP authentication setup are read only in standard mode. PIN, login, name-PIN and
 * name-password records are read only in the non-support or legacy modes, while users and user
 * groups are read in every mode. In the non-support and legacy modes, user, user group, PIN and
 * login records also take attributes from ACL registrations fetched from the PIN or login manager.
 * Every section appends to one shared list in a fixed order, and three further sections are
 * appended at the end by GetCapmRestrictionFromDBAndAdd.
 */
using System;
using System.Xml;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Resources;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.AccessControl.Properties;

namespace Ralmevex.Valronia.Biz.AccessControl
{
	/// <summary>
	/// 対象プリンタ制御クラス
	/// </summary>
	public partial class TargetPrinter
	{

		/// <summary>
		/// Builds a new list on every call. A section whose XML is absent contributes nothing, so
		/// the result can be empty. Records are appended in section order and, inside a section, in
		/// document order.
		/// </summary>
		public List<AccessRestriction> GetUserRestrictionFromDB()
		{
			// Shared by all sections below and by the three GetCapmRestrictionFromDBAndAdd calls
			// at the end, which add to it in place.
			List<AccessRestriction> restrictionList = new List<AccessRestriction>();

			//ロール制約情報取得
			if (OpenApiMode == Resources.STR_XML_STANDARD)
			{
				// When GetXmlData returns null for this section, the whole role section is skipped
				// and nothing is added for roles.
				XmlElement xmlRoleRestrictions = GetXmlData(Resources.STR_XML_ROLES);
				if (xmlRoleRestrictions != null)
				{
					// GetElementsByTagName matches descendants at any depth, not only direct
					// children, so a nested element carrying the role tag name also becomes a
					// record.
					XmlNodeList xmlRoleRestriction = xmlRoleRestrictions.GetElementsByTagName(Resources.STR_XML_ROLE);
					if (xmlRoleRestriction != null)
					{
						for (int i = 0; i < xmlRoleRestriction.Count; i++)
						{
							// A restriction object is created for every node, but it is only added
							// to the list once it has a non-empty id and at least one child node;
							// otherwise it is simply dropped.
							AccessRestriction restriction = new AccessRestriction(this);
							System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlRoleRestriction.Item(i);
							// The category is set first, so every restriction that reaches the
							// list names the section it came from.
							restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_ROLE);
							// GetAttribute returns an empty string, not null, when the attribute
							// is missing, so the empty-string test is what drops records without
							// an id.
							String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
							if (id != null && id != string.Empty)
							{
								restriction.Attributes.Add(Resources.STR_XML_ID, id);
								// A role with an id but no child nodes is not added at all.
								if (xmlRestriction.ChildNodes != null && xmlRestriction.ChildNodes.Count != 0)
								{
									// Permissions are gathered in a separate document. ImportNode
									// makes deep copies owned by that document, because
									// AppendChild only accepts nodes that belong to the
									// container's own document.
									XmlDocument xmlPermissionDoc = new XmlDocument();
									XmlElement xmlPermssionElement = xmlPermissionDoc.CreateElement(Resources.STR_XML_PERMISSIONS);
									// The foreach casts each child to XmlElement, so every child
									// of the record must be an element; a text or comment child
									// would raise InvalidCastException. The same holds for every
									// child loop below.
									foreach (XmlElement xmlPermission in xmlRestriction.ChildNodes)
									{
										if (xmlPermission.Name == Resources.STR_XML_DESCRIPTION)
										{
											restriction.Attributes.Add(Resources.STR_XML_DESCRIPTION, xmlPermission.InnerText);
										}
										if (xmlPermission.Name == Resources.STR_XML_PERMISSION)
										{
											xmlPermssionElement.AppendChild((XmlElement)xmlPermissionDoc.ImportNode(xmlPermission, true));
										}
									}
									// The permissions attribute is left out when no permission
									// child exists. For example, a role whose only child is a
									// description is still added, carrying just its category, id
									// and description.
									if(xmlPermssionElement.ChildNodes.Count != 0)
									{
										restriction.Attributes.Add(Resources.STR_XML_PERMISSIONS, xmlPermssionElement.OuterXml);
									}
									// The role is added even when neither a description nor a
									// permission was found, as long as it had some child node.
									restrictionList.Add(restriction);
								}
							}
						}
					}
				}
			}



			//ユーザー制約情報取得
			XmlElement xmlUserRestrictions = GetXmlData(Resources.STR_XML_USERS);
			// Users are read in every mode; only the set of attributes taken from their children
			// depends on OpenApiMode.
			if (xmlUserRestrictions != null)
			{
				XmlNodeList xmlUserRestriction = xmlUserRestrictions.GetElementsByTagName(Resources.STR_XML_USER);
				if (xmlUserRestriction != null)
				{
					for (int i = 0; i < xmlUserRestriction.Count; i++)
					{
						AccessRestriction restriction = new AccessRestriction(this);
						System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlUserRestriction.Item(i);
						restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
						String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
						if (id != null && id != string.Empty)
						{
							restriction.Attributes.Add(Resources.STR_XML_ID, id);
							if (xmlRestriction.ChildNodes != null && xmlRestriction.ChildNodes.Count != 0)
							{
								// In non-support and legacy modes the ACL registrations are
								// fetched again for every user record. XmlUtility matches them
								// against the record, and each match adds one attribute named and
								// valued by the registration.
								if(OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
								{
									List<AclRegistration> aclRegistrationList = null;
									try
									{
										aclRegistrationList = this.GetPinManager().GetAclRestriction(true);
									}
									catch
									{
										// If fetching the ACL registrations throws, continue moves
										// to the next user. This record is then left out of the
										// result, rather than being added without its ACL
										// attributes.
										continue;
									}
									List<AclRegistration> aclAssignedRegistration =
										XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(
										xmlRestriction, aclRegistrationList);
									foreach (AclRegistration registration in aclAssignedRegistration)
									{
										restriction.Attributes.Add(registration.GetName(), registration.GetValue());
									}
								}
								XmlDocument xmlAssignedRolesDoc = new XmlDocument();
								XmlElement xmlAssignedRolesElement = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
								foreach (XmlElement xmlAssignedRestriction in xmlRestriction.ChildNodes)
								{
									// Kind, PIN, name and password are read in every mode.
									if (xmlAssignedRestriction.Name == Resources.STR_XML_KIND)
									{
										restriction.Attributes.Add(Resources.STR_XML_KIND, xmlAssignedRestriction.InnerText);
									}
									if (xmlAssignedRestriction.Name == Resources.STR_XML_PIN)
									{
										restriction.Attributes.Add(Resources.STR_XML_PIN, xmlAssignedRestriction.InnerText);
									}
									if (xmlAssignedRestriction.Name == Resources.STR_XML_NAME)
									{
										restriction.Attributes.Add(Resources.STR_XML_NAME, xmlAssignedRestriction.InnerText);
									}
									if (xmlAssignedRestriction.Name == Resources.STR_XML_PASSWORD)
									{
										// The stored password text is passed through
										// XmlUtility.DecryptedData, so the attribute holds the
										// decrypted value rather than the stored text.
										restriction.Attributes.Add(Resources.STR_XML_PASSWORD, XmlUtility.GetInstance().DecryptedData(xmlAssignedRestriction.InnerText));
									}
									// Card id, display name, e-mail address, language and assigned
									// roles are read only in standard mode; in the other modes
									// those children are ignored.
									if (OpenApiMode == Resources.STR_XML_STANDARD)
									{
										if (xmlAssignedRestriction.Name == Resources.STR_XML_CARDID)
										{
											restriction.Attributes.Add(Resources.STR_XML_CARDID, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_DISPLAYNAME)
										{
											restriction.Attributes.Add(Resources.STR_XML_DISPLAYNAME, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_EMAILADDRESS)
										{
											restriction.Attributes.Add(Resources.STR_XML_EMAILADDRESS, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_LANGUAGE)
										{
											restriction.Attributes.Add(Resources.STR_XML_LANGUAGE, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_ASSIGNEDROLE)
										{
											xmlAssignedRolesElement.AppendChild((XmlElement)xmlAssignedRolesDoc.ImportNode(xmlAssignedRestriction, true));
										}
									}
								}
								//AssignedRolesがnullなら、デフォルトロールを割り振る。
								if(xmlAssignedRolesElement.ChildNodes.Count == 0)
								{
									// When no assigned-role child was collected, a single
									// assigned-role element carrying the default role id is
									// inserted. Outside standard mode no assigned roles are ever
									// collected, so there every user gets only the default role.
									XmlElement xmlDefaultRole = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
									xmlDefaultRole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
									xmlAssignedRolesElement.AppendChild(xmlDefaultRole);
								}
								// After the default insertion the count is at least one, so every
								// added user carries the assigned-roles attribute.
								if (xmlAssignedRolesElement.ChildNodes.Count != 0)
								{
									restriction.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xmlAssignedRolesElement.OuterXml);
								}
								restrictionList.Add(restriction);
							}
						}
					}
				}
			}

			//ローカルユーザー制約情報取得
			if (OpenApiMode == Resources.STR_XML_STANDARD)
			{
				// Local users are read only in standard mode and never consult ACL registrations.
				XmlElement xmlLocalUserRestrictions = GetXmlData(Resources.STR_XML_LOCALUSERS);
				if (xmlLocalUserRestrictions != null)
				{
					XmlNodeList xmlLocalUserRestriction = xmlLocalUserRestrictions.GetElementsByTagName(Resources.STR_XML_LOCALUSER);
					if (xmlLocalUserRestriction != null)
					{
						for (int i = 0; i < xmlLocalUserRestriction.Count; i++)
						{
							AccessRestriction restriction = new AccessRestriction(this);
							System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlLocalUserRestriction.Item(i);
							restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOCALUSER);
							String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
							if (id != null && id != string.Empty)
							{
								restriction.Attributes.Add(Resources.STR_XML_ID, id);
								if (xmlRestriction.ChildNodes != null && xmlRestriction.ChildNodes.Count != 0)
								{
									XmlDocument xmlAssignedRolesDoc = new XmlDocument();
									XmlElement xmlAssignedRolesElement = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
									foreach (XmlElement xmlAssignedRestriction in xmlRestriction.ChildNodes)
									{
										if (xmlAssignedRestriction.Name == Resources.STR_XML_KIND)
										{
											restriction.Attributes.Add(Resources.STR_XML_KIND, xmlAssignedRestriction.InnerText);
										}
										// An assigned PIN is stored under both the assigned-PIN
										// key and the plain PIN key, so a lookup by the PIN key
										// also returns it, as it does for user records.
										if (xmlAssignedRestriction.Name == Resources.STR_XML_ASSIGNEDPIN)
										{
											restriction.Attributes.Add(Resources.STR_XML_ASSIGNEDPIN, xmlAssignedRestriction.InnerText);
											restriction.Attributes.Add(Resources.STR_XML_PIN, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_PASSWORD)
										{
											restriction.Attributes.Add(Resources.STR_XML_PASSWORD, XmlUtility.GetInstance().DecryptedData(xmlAssignedRestriction.InnerText));
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_CARDID)
										{
											restriction.Attributes.Add(Resources.STR_XML_CARDID, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_DISPLAYNAME)
										{
											restriction.Attributes.Add(Resources.STR_XML_DISPLAYNAME, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_EMAILADDRESS)
										{
											restriction.Attributes.Add(Resources.STR_XML_EMAILADDRESS, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_LANGUAGE)
										{
											restriction.Attributes.Add(Resources.STR_XML_LANGUAGE, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_ASSIGNEDROLE)
										{
											xmlAssignedRolesElement.AppendChild((XmlElement)xmlAssignedRolesDoc.ImportNode(xmlAssignedRestriction, true));
										}
									}
									// The same default-role rule as for users applies, so every
									// added local user carries an assigned-roles attribute.
									if (xmlAssignedRolesElement.ChildNodes.Count == 0)
									{
										XmlElement xmlDefaultRole = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
										xmlDefaultRole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
										xmlAssignedRolesElement.AppendChild(xmlDefaultRole);
									}
									if (xmlAssignedRolesElement.ChildNodes.Count != 0)
									{
										restriction.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xmlAssignedRolesElement.OuterXml);
									}
									restrictionList.Add(restriction);
								}
							}
						}
					}
				}
			}

			//ユーザーグループ制約情報取得
			XmlElement xmlUserGroupRestrictions = GetXmlData(Resources.STR_XML_USERGROUPS);
			// User groups are read in every mode. Outside standard mode only the kind and the ACL
			// attributes are kept, and name, description, roles and members are ignored.
			if (xmlUserGroupRestrictions != null)
			{
				XmlNodeList xmlUserGroupRestriction = xmlUserGroupRestrictions.GetElementsByTagName(Resources.STR_XML_USERGROUP);
				if (xmlUserGroupRestriction != null)
				{
					for (int i = 0; i < xmlUserGroupRestriction.Count; i++)
					{
						AccessRestriction restriction = new AccessRestriction(this);
						System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlUserGroupRestriction.Item(i);
						restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USERGROUP);
						String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
						if (id != null && id != string.Empty)
						{
							restriction.Attributes.Add(Resources.STR_XML_ID, id);
							if (xmlRestriction.ChildNodes != null && xmlRestriction.ChildNodes.Count != 0)
							{
								// This is the same per-record ACL lookup through the PIN manager
								// as for users.
								if(OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
								{
									List<AclRegistration> aclRegistrationList = null;
									try
									{
										aclRegistrationList = this.GetPinManager().GetAclRestriction(true);
									}
									catch
									{
										// A failed ACL lookup drops this group record and moves on
										// to the next one.
										continue;
									}
									List<AclRegistration> aclAssignedRegistration =
										XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(
										xmlRestriction, aclRegistrationList);
									foreach (AclRegistration registration in aclAssignedRegistration)
									{
										restriction.Attributes.Add(registration.GetName(), registration.GetValue());
									}
								}
								// Roles, user members and local user members are gathered into
								// three containers created in one document, so all the imported
								// copies share that owner document.
								XmlDocument xmlAssignedRolesDoc = new XmlDocument();
								XmlElement xmlAssignedRolesElement = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
								XmlElement xmlUserMembersElement = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_USERMEMBERS);
								XmlElement xmlLocalUserMembersElement = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
								foreach (XmlElement xmlAssignedRestriction in xmlRestriction.ChildNodes)
								{
									if (xmlAssignedRestriction.Name == Resources.STR_XML_KIND)
									{
										restriction.Attributes.Add(Resources.STR_XML_KIND, xmlAssignedRestriction.InnerText);
									}
									if (OpenApiMode == Resources.STR_XML_STANDARD)
									{
										if (xmlAssignedRestriction.Name == Resources.STR_XML_NAME)
										{
											restriction.Attributes.Add(Resources.STR_XML_NAME, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_DESCRIPTION)
										{
											restriction.Attributes.Add(Resources.STR_XML_DESCRIPTION, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_ASSIGNEDROLE)
										{
											xmlAssignedRolesElement.AppendChild((XmlElement)xmlAssignedRolesDoc.ImportNode(xmlAssignedRestriction, true));
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_LOCALUSERMEMBER)
										{
											xmlLocalUserMembersElement.AppendChild((XmlElement)xmlAssignedRolesDoc.ImportNode(xmlAssignedRestriction, true));
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_USERMEMBER)
										{
											xmlUserMembersElement.AppendChild((XmlElement)xmlAssignedRolesDoc.ImportNode(xmlAssignedRestriction, true));
										}
									}
								}
								// Unlike users, groups get no default role, and each container
								// becomes an attribute only when it received at least one child.
								// For example, a standard-mode group with two user members and no
								// roles gains only the user-members attribute, holding both copied
								// elements.
								if (xmlAssignedRolesElement.ChildNodes.Count != 0)
								{
									restriction.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xmlAssignedRolesElement.OuterXml);
								}
								if (xmlLocalUserMembersElement.ChildNodes.Count != 0)
								{
									restriction.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, xmlLocalUserMembersElement.OuterXml);
								}
								if (xmlUserMembersElement.ChildNodes.Count != 0)
								{
									restriction.Attributes.Add(Resources.STR_XML_USERMEMBERS, xmlUserMembersElement.OuterXml);
								}
								restrictionList.Add(restriction);
							}
						}
					}
				}
			}



			//ローカルグループ制約情報取得
			if (OpenApiMode == Resources.STR_XML_STANDARD)
			{
				// Local groups are read only in standard mode. They keep the same three containers
				// as user groups, also without any default role.
				XmlElement xmlLocalGroupRestrictions = GetXmlData(Resources.STR_XML_LOCALGROUPS);
				if (xmlLocalGroupRestrictions != null)
				{
					XmlNodeList xmlLocalGroupRestriction = xmlLocalGroupRestrictions.GetElementsByTagName(Resources.STR_XML_LOCALGROUP);
					if (xmlLocalGroupRestriction != null)
					{
						for (int i = 0; i < xmlLocalGroupRestriction.Count; i++)
						{
							AccessRestriction restriction = new AccessRestriction(this);
							System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlLocalGroupRestriction.Item(i);
							restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOCALGROUP);
							String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
							if (id != null && id != string.Empty)
							{
								restriction.Attributes.Add(Resources.STR_XML_ID, id);
								if (xmlRestriction.ChildNodes != null && xmlRestriction.ChildNodes.Count != 0)
								{
									XmlDocument xmlAssignedRolesDoc = new XmlDocument();
									XmlElement xmlAssignedRolesElement = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
									XmlElement xmlUserMembersElement = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_USERMEMBERS);
									XmlElement xmlLocalUserMembersElement = xmlAssignedRolesDoc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
									foreach (XmlElement xmlAssignedRestriction in xmlRestriction.ChildNodes)
									{
										if (xmlAssignedRestriction.Name == Resources.STR_XML_KIND)
										{
											restriction.Attributes.Add(Resources.STR_XML_KIND, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_DESCRIPTION)
										{
											restriction.Attributes.Add(Resources.STR_XML_DESCRIPTION, xmlAssignedRestriction.InnerText);
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_ASSIGNEDROLE)
										{
											xmlAssignedRolesElement.AppendChild((XmlElement)xmlAssignedRolesDoc.ImportNode(xmlAssignedRestriction, true));
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_USERMEMBER)
										{
											xmlUserMembersElement.AppendChild((XmlElement)xmlAssignedRolesDoc.ImportNode(xmlAssignedRestriction, true));
										}
										if (xmlAssignedRestriction.Name == Resources.STR_XML_LOCALUSERMEMBER)
										{
											xmlLocalUserMembersElement.AppendChild((XmlElement)xmlAssignedRolesDoc.ImportNode(xmlAssignedRestriction, true));
										}
									}
									if (xmlAssignedRolesElement.ChildNodes.Count != 0)
									{
										restriction.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xmlAssignedRolesElement.OuterXml);
									}
									if (xmlUserMembersElement.ChildNodes.Count != 0)
									{
										restriction.Attributes.Add(Resources.STR_XML_USERMEMBERS, xmlUserMembersElement.OuterXml);
									}
									if (xmlLocalUserMembersElement.ChildNodes.Count != 0)
									{
										restriction.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, xmlLocalUserMembersElement.OuterXml);
									}
									restrictionList.Add(restriction);
								}
							}
						}
					}
				}
			}

			//LDAP認証制約情報取得
			if (OpenApiMode == Resources.STR_XML_STANDARD)
			{
				// The LDAP authentication setup yields at most one restriction for the whole
				// section, with no id check and no requirement for child nodes.
				XmlElement xmlLdapauthRestrictions = GetXmlData(Resources.STR_XML_LDAPAUTHSETUP);
				if (xmlLdapauthRestrictions != null)
				{
					AccessRestriction restriction = new AccessRestriction(this);
					restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LDAPAUTHSETUP);
					XmlDocument xmlRulesDoc = new XmlDocument();
					XmlElement xmlRulesElement = xmlRulesDoc.CreateElement(Resources.STR_XML_RULES);
					// Values are read from the grandchildren of the section element. Each child is
					// treated as a rule set and its own children are matched by name, so settings
					// from every rule set land on the same restriction.
					foreach (XmlElement xmlRuleSetRestrictions in xmlLdapauthRestrictions.ChildNodes)
					{
						foreach (XmlElement xmlGroupRestriction in xmlRuleSetRestrictions.ChildNodes)
						{
							if (xmlGroupRestriction.Name == Resources.STR_XML_DISPLAYNAME)
							{
								restriction.Attributes.Add(Resources.STR_XML_DISPLAYNAME, xmlGroupRestriction.InnerText);
							}
							if (xmlGroupRestriction.Name == Resources.STR_XML_MAILADDRESS)
							{
								restriction.Attributes.Add(Resources.STR_XML_MAILADDRESS, xmlGroupRestriction.InnerText);
							}
							if (xmlGroupRestriction.Name == Resources.STR_XML_LANGUAGE)
							{
								restriction.Attributes.Add(Resources.STR_XML_LANGUAGE, xmlGroupRestriction.InnerText);
							}
							if (xmlGroupRestriction.Name == Resources.STR_XML_GROUP)
							{
								restriction.Attributes.Add(Resources.STR_XML_GROUP, xmlGroupRestriction.InnerText);
							}
							if (xmlGroupRestriction.Name == Resources.STR_XML_CARDINFO)
							{
								restriction.Attributes.Add(Resources.STR_XML_CARDINFO, xmlGroupRestriction.InnerText);
							}
							if (xmlGroupRestriction.Name == Resources.STR_XML_ASSIGNEDPIN)
							{
								restriction.Attributes.Add(Resources.STR_XML_ASSIGNEDPIN, xmlGroupRestriction.InnerText);
							}
							if (xmlGroupRestriction.Name == Resources.STR_XML_CACHEINFO)
							{
								restriction.Attributes.Add(Resources.STR_XML_CACHEINFO, xmlGroupRestriction.InnerText);
							}
							if (xmlGroupRestriction.Name == Resources.STR_XML_CACHEPERIOD)
							{
								restriction.Attributes.Add(Resources.STR_XML_CACHEPERIOD, xmlGroupRestriction.InnerText);
							}
							if (xmlGroupRestriction.Name == Resources.STR_XML_RULE)
							{
								// Rule elements from all rule sets are copied into a single rules
								// container.
								xmlRulesElement.AppendChild((XmlElement)xmlRulesDoc.ImportNode(xmlGroupRestriction, true));
							}

						}
					}
					// The rules attribute is added even when no rule was found; it then holds the
					// serialized empty container.
					restriction.Attributes.Add(Resources.STR_XML_RULES, xmlRulesElement.OuterXml);
					restrictionList.Add(restriction);
				}
			}

			//PIN制約情報取得
			if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
			{
				// PIN records are read only in the non-support and legacy modes. Apart from
				// category and id, all their attributes come from the ACL registrations matched by
				// XmlUtility.
				XmlElement xmlPinRestrictions = GetXmlData(Resources.STR_XML_PINS);
				if (xmlPinRestrictions != null)
				{
					XmlNodeList xmlPinRestriction = xmlPinRestrictions.GetElementsByTagName(Resources.STR_XML_PIN);
					if (xmlPinRestriction != null)
					{
						for (int i = 0; i < xmlPinRestriction.Count; i++)
						{
							AccessRestriction restriction = new AccessRestriction(this);
							System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlPinRestriction.Item(i);
							restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_PIN);
							String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
							if (id != null && id != string.Empty)
							{
								restriction.Attributes.Add(Resources.STR_XML_ID, id);
								if (xmlRestriction.ChildNodes != null && xmlRestriction.ChildNodes.Count != 0)
								{
									List<AclRegistration> aclRegistrationList = null;
									try
									{
										aclRegistrationList = this.GetPinManager().GetAclRestriction(true);
									}
									catch
									{
										// A failed ACL lookup drops only this PIN record; later
										// PIN records are still tried.
										continue;
									}
									List<AclRegistration> aclAssignedRegistration =
										XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(
										xmlRestriction, aclRegistrationList);
									foreach (AclRegistration registration in aclAssignedRegistration)
									{
										restriction.Attributes.Add(registration.GetName(), registration.GetValue());
									}
									restrictionList.Add(restriction);
								}
							}
						}
					}
				}
			}

			//ログイン名制約情報取得
			if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
			{
				XmlElement xmlLoginRestrictions = GetXmlData(Resources.STR_XML_LOGINS);
				if (xmlLoginRestrictions != null)
				{
					XmlNodeList xmlLoginRestriction = xmlLoginRestrictions.GetElementsByTagName(Resources.STR_XML_LOGIN);
					if (xmlLoginRestriction != null)
					{
						for (int i = 0; i < xmlLoginRestriction.Count; i++)
						{
							AccessRestriction restriction = new AccessRestriction(this);
							System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlLoginRestriction.Item(i);
							restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOGIN);
							String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
							if (id != null && id != string.Empty)
							{
								restriction.Attributes.Add(Resources.STR_XML_ID, id);
								if (xmlRestriction.ChildNodes != null && xmlRestriction.ChildNodes.Count != 0)
								{
									List<AclRegistration> aclRegistrationList = null;
									try
									{
										// Login records use the login manager's ACL registrations
										// instead of the PIN manager's, with the same
										// skip-on-failure handling.
										aclRegistrationList = this.GetCapmLoginManager().GetAclRestriction(true);
									}
									catch
									{
										continue;
									}
									List<AclRegistration> aclAssignedRegistration =
										XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(
										xmlRestriction, aclRegistrationList);
									foreach (AclRegistration registration in aclAssignedRegistration)
									{
										restriction.Attributes.Add(registration.GetName(), registration.GetValue());
									}
									restrictionList.Add(restriction);
								}
							}
						}
					}
				}
			}

			//不使用ID(名前)制約情報取得
			if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
			{
				XmlElement xmlNamePinRestrictions = GetXmlData(Resources.STR_XML_NAMEPINS);
				if (xmlNamePinRestrictions != null)
				{
					XmlNodeList xmlNamePinRestriction = xmlNamePinRestrictions.GetElementsByTagName(Resources.STR_XML_NAMEPIN);
					if (xmlNamePinRestriction != null)
					{
						for (int i = 0; i < xmlNamePinRestriction.Count; i++)
						{
							AccessRestriction restriction = new AccessRestriction(this);
							System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlNamePinRestriction.Item(i);
							restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_NAMEPIN);
							String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
							if (id != null && id != string.Empty)
							{
								restriction.Attributes.Add(Resources.STR_XML_ID, id);
								// A name-PIN record needs non-empty text. That text is stored
								// under the PIN key, and no child elements are examined.
								if (xmlRestriction.InnerText != null && xmlRestriction.InnerText != string.Empty)
								{
									restriction.Attributes.Add(Resources.STR_XML_PIN, xmlRestriction.InnerText);
									restrictionList.Add(restriction);
								}
							}
						}
					}
				}
			}

			//不使用ID(PIN)制約情報取得
			if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
			{
				XmlElement xmlNamePasswordsRestrictions = GetXmlData(Resources.STR_XML_NAMEPASSWORDS);
				if (xmlNamePasswordsRestrictions != null)
				{
					XmlNodeList xmlNamePasswordRestriction = xmlNamePasswordsRestrictions.GetElementsByTagName(Resources.STR_XML_NAMEPASSWORD);
					if (xmlNamePasswordRestriction != null)
					{
						for (int i = 0; i < xmlNamePasswordRestriction.Count; i++)
						{
							AccessRestriction restriction = new AccessRestriction(this);
							System.Xml.XmlElement xmlRestriction = (System.Xml.XmlElement)xmlNamePasswordRestriction.Item(i);
							restriction.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_NAMEPASSWORD);
							String id = xmlRestriction.GetAttribute(Resources.STR_XML_ID);
							if (id != null && id != string.Empty)
							{
								restriction.Attributes.Add(Resources.STR_XML_ID, id);
								// InnerText of an element is an empty string, not null, when it
								// has no text. So every name-password record with an id is added,
								// and its text is passed through DecryptedData into the password
								// attribute.
								if (xmlRestriction.InnerText != null)
								{
									restriction.Attributes.Add(Resources.STR_XML_PASSWORD,
										XmlUtility.GetInstance().DecryptedData(xmlRestriction.InnerText));
									restrictionList.Add(restriction);
								}
							}
						}
					}
				}
			}

			// Applications, documents and hosts are handled by GetCapmRestrictionFromDBAndAdd,
			// which receives the section and item tag names and the shared list. These calls run
			// in every mode, after all the sections above.
			GetCapmRestrictionFromDBAndAdd(Resources.STR_XML_APPLICATIONS, Resources.STR_XML_APPLICATION, restrictionList);

			GetCapmRestrictionFromDBAndAdd(Resources.STR_XML_DOCUMENTS, Resources.STR_XML_DOCUMENT, restrictionList);

			GetCapmRestrictionFromDBAndAdd(Resources.STR_XML_HOSTS, Resources.STR_XML_HOST, restrictionList);

			// The list is returned as built, with no merging across sections. The category
			// attribute on each entry tells which section it came from.
			return restrictionList;
		}
	}
}
