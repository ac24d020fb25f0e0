/*
 * Rebuilds one stored access-restriction list for a printer from the in-memory
 * AccessRestrictionList after a round of changes. It keeps each entry whose change succeeded, and
 * for a failed modify or delete it restores the previously stored copy from arDBList. Each entry
 * of the requested category is marked succeeded or failed, and an optional per-entry result report
 * is appended to the caller's XML. For user and user-group lists, failed entries are also gathered
 * into separate failure lists. Outside the standard API mode, the login, PIN, name-PIN and
 * name-password lists also get records derived from user entries whose combined add partly failed.
 * Unless Reregist is set, the rebuilt lists are either staged in WriteDBData when a Thread is
 * present or written straight to the printer settings through DatabaseAccessor.
 */
using System.Xml;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.SystemMonitor;

using Ralmevex.Valronia.Biz.Printer;

using Ralmevex.Valronia.Biz.JobAccount;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Setting;

namespace Ralmevex.Valronia.Biz.AccessControl
{
	public partial class TargetPrinter
	{
		/// <summary>
		/// Filters AccessRestrictionList by category and saves the result under the element name
		/// rootNode. xdacresult and xeResult are optional; when both are non-null, one result
		/// element per entry is appended to xeResult. Those elements are created by xdacresult and
		/// appended without import, so xeResult must belong to xdacresult. arDBList holds the
		/// previously stored entries used as fallbacks, and bCreateNewAttribute enables the failure
		/// lists. As a side effect, each matching entry gains a result attribute in its own
		/// Attributes.
		/// </summary>
		public void SaveUser(string category, string rootNode, XmlDocument xdacresult, XmlElement xeResult, List<AccessRestriction> arDBList, bool bCreateNewAttribute)
		{
			// The rebuilt list lives in its own document, and every node added to xe is first
			// imported into xd.
			var xd = new XmlDocument();
			XmlElement xe = xd.CreateElement(rootNode);

			// The failure collectors stay null unless bCreateNewAttribute is set and category and
			// rootNode form either the user pair or the user-group pair. Later steps test them for
			// null, so null means no failure list is kept for this call. Each collector is named
			// after rootNode, so a saved failure list has the same root element name as the main
			// list.
			XmlElement xeFaildUsers = null;
			XmlElement xeFaildUserGroups = null;
			if (bCreateNewAttribute)
			{
				if (category == Properties.Resources.STR_XML_USER
					&& rootNode == Properties.Resources.STR_XML_USERS)
				{
					xeFaildUsers = xd.CreateElement(rootNode);
				}
				if (category == Properties.Resources.STR_XML_USERGROUP
					&& rootNode == Properties.Resources.STR_XML_USERGROUPS)
				{
					xeFaildUserGroups = xd.CreateElement(rootNode);
				}
			}

			// Each pass handles only entries of the requested category. Entries of other
			// categories are left untouched and get no result attribute.
			foreach (var arData in AccessRestrictionList)
			{
				// The category attribute is read without a ContainsKey check, so every entry in
				// the list is expected to carry one.
				if (arData.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
				{
					string sResult = Properties.Resources.STR_XML_SUCCEEDED;
					// An entry counts as failed if any one of these per-operation result
					// attributes says failed. Absent attributes are ignored, so an entry carrying
					// none of them is treated as succeeded. For example, an entry with a name-add
					// result of succeeded and a PIN-add result of failed ends up failed overall.
					if ((arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_PIN_ADD] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_PIN_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_DELETE) && arData.Attributes[Properties.Resources.STR_XML_RESULT_PIN_DELETE] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAME_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAME_ADD] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAME_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAME_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAME_DELETE) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAME_DELETE] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPIN_DELETE) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPIN_DELETE] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPASSWORD_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPASSWORD_ADD] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPASSWORD_DELETE] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_DELETE) && arData.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_DELETE] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_ADD] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ROLE_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_ROLE_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_DISPLAYNAME_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_DISPLAYNAME_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_MAILADDRESS_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_MAILADDRESS_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_LANGUAGE_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_LANGUAGE_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_GROUP_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_GROUP_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_CARDINFO_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_CARDINFO_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_ASSIGNEDPIN_MODIFY) && arData.Attributes[Properties.Resources.STR_XML_RESULT_ASSIGNEDPIN_MODIFY] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_RULES_DELETE) && arData.Attributes[Properties.Resources.STR_XML_RESULT_RULES_DELETE] == Properties.Resources.STR_XML_FAILED)
						|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_RULES_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_RULES_ADD] == Properties.Resources.STR_XML_FAILED))
					{
						sResult = Properties.Resources.STR_XML_FAILED;
					}
					// The overall outcome is stored back on the entry itself, so it is included in
					// the XML converted from this entry below and is visible to later readers of
					// AccessRestrictionList.
					arData.Attributes.Add(Properties.Resources.STR_XML_RESULT, sResult);

					// The report is produced only when the caller supplies both the document and
					// the parent element. Otherwise this step is skipped and nothing else about
					// the save changes.
					if (xdacresult != null && xeResult != null)
					{
						// The report element is named after the category and carries the entry's
						// ID only when the entry has one.
						XmlElement xeData = xdacresult.CreateElement(category);
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID))
						{
							xeData.SetAttribute(Properties.Resources.STR_XML_ID, arData.Attributes[Properties.Resources.STR_XML_ID]);
						}
						XmlElement xeResultData = xdacresult.CreateElement(Properties.Resources.STR_XML_RESULT);
						// The process attribute is read without a ContainsKey check, so every
						// entry of this category is expected to carry it; the branches further
						// down rely on it as well.
						xeResultData.SetAttribute(Properties.Resources.STR_XML_PROCESS, arData.Attributes[Properties.Resources.STR_XML_PROCESS]);
						// Each exception attribute present on the entry is copied unchanged onto
						// the result element, and absent ones are simply not written. This lets
						// the report show per-operation exception details next to the overall
						// outcome.
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAME_DELETE]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAME_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_DELETE]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAME_ADD))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_NAME_ADD, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAME_ADD]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_PIN_ADD))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_PIN_ADD, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_PIN_ADD]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_ADD]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPIN_DELETE]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPASSWORD_ADD]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_NAMEPASSWORD_DELETE]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_ROLE_DELETE))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_ROLE_DELETE, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_ROLE_DELETE]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_ROLE_ADD))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_ROLE_ADD, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_ROLE_ADD]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_ROLE_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_ROLE_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_ROLE_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_DISPLAYNAME_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_DISPLAYNAME_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_DISPLAYNAME_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_MAILADDRESS_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_MAILADDRESS_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_MAILADDRESS_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_LANGUAGE_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_LANGUAGE_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_LANGUAGE_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_GROUP_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_GROUP_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_GROUP_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_CARDINFO_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_CARDINFO_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_CARDINFO_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_ASSIGNEDPIN_MODIFY))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_ASSIGNEDPIN_MODIFY, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_ASSIGNEDPIN_MODIFY]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_RULES_DELETE))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_RULES_DELETE, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_RULES_DELETE]);
						}
						if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_EXCEPTION_RULES_ADD))
						{
							xeResultData.SetAttribute(Properties.Resources.STR_XML_EXCEPTION_RULES_ADD, arData.Attributes[Properties.Resources.STR_XML_EXCEPTION_RULES_ADD]);
						}
						// The element text is the overall outcome, so a reader can see success or
						// failure without inspecting the attributes.
						xeResultData.InnerText = sResult;
						xeData.AppendChild(xeResultData);
						xeResult.AppendChild(xeData);
					}

					// A succeeded entry is kept in the new list only for add, modify and no-op
					// processes. A succeeded delete, or any other process value, is left out,
					// which is how deleted items disappear from the stored list.
					if (sResult == Properties.Resources.STR_XML_SUCCEEDED)
					{
						if (arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_ADD
							|| arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_MODIFY
							|| arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_NOP)
						{
							// The converted element contains the entry's attributes, including the
							// result attribute added above. A null return is skipped, so that
							// entry is then missing from the saved list.
							var node = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arData.Attributes, OpenApiMode);
							if (node != null)
							{
								// ImportNode copies the node into xd so it can be appended to xe,
								// whichever document created it.
								xe.AppendChild(xd.ImportNode(node, true));
							}
							// When version bit 25 is enabled and the saved entry is the role whose
							// ID equals DisabledPrintRoleName, that role name is also stored as
							// its own printer setting next to the list.
							if (this.IsJaVersionbitEnable(25)
								&& category == Properties.Resources.STR_XML_ROLE
								&& arData.Attributes[Properties.Resources.STR_XML_ID] == DisabledPrintRoleName)
							{
								// With a Thread present, the role name is staged in WriteDBData
								// and replaces any value staged earlier under that key. Without
								// one, it is written at once. This happens before the Reregist
								// check, so it takes effect even when the method returns early
								// there.
								if (Thread != null)
								{
									if (!WriteDBData.ContainsKey(Properties.Resources.STR_XML_DISABLEDPRINTROLENAME))
									{
										WriteDBData.Add(Properties.Resources.STR_XML_DISABLEDPRINTROLENAME, DisabledPrintRoleName);
									}
									else
									{
										WriteDBData[Properties.Resources.STR_XML_DISABLEDPRINTROLENAME] = DisabledPrintRoleName;
									}
								}
								else
								{
									// The printer ID is formatted with the invariant culture, so
									// the settings key text does not depend on the current locale.
									DatabaseAccessor.GetInstance().SetStringData(Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture), Properties.Resources.STR_XML_DISABLEDPRINTROLENAME, DisabledPrintRoleName);
								}
							}
						}
					}
					else
					{
						// Failed add, modify and delete entries are recorded in the user failure
						// list when one exists for this call; other process values are not
						// recorded.
						if (bCreateNewAttribute && xeFaildUsers != null)
						{
							if (arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_ADD
								|| arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_MODIFY
								|| arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_DELETE)
							{
								var node = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arData.Attributes, OpenApiMode);
								if (node != null)
								{
									// The process attribute is set explicitly on the converted
									// node, so each failure record states which operation failed.
									node.SetAttribute(Properties.Resources.STR_XML_PROCESS, arData.Attributes[Properties.Resources.STR_XML_PROCESS]);
									xeFaildUsers.AppendChild(xd.ImportNode(node, true));
								}
							}
						}

						// This is the same collection as above, but into the user-group failure
						// list when that collector was created.
						if (bCreateNewAttribute && xeFaildUserGroups != null)
						{
							if (arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_ADD
								|| arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_MODIFY
								|| arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_DELETE)
							{
								var node = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arData.Attributes, OpenApiMode);
								if (node != null)
								{
									node.SetAttribute(Properties.Resources.STR_XML_PROCESS, arData.Attributes[Properties.Resources.STR_XML_PROCESS]);
									xeFaildUserGroups.AppendChild(xd.ImportNode(node, true));
								}
							}
						}
						// A failed modify or delete must not lose the item, so the previously
						// stored copy from arDBList is put back into the new list instead. A
						// failed add has no stored copy, so that entry is left out of the list.
						if (arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_MODIFY
							|| arData.Attributes[Properties.Resources.STR_XML_PROCESS] == Properties.Resources.STR_XML_DELETE)
						{
							foreach (var arDBData in arDBList)
							{
								if (arDBData.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
								{
									// The first stored entry of the same category that either has
									// no ID or has the same ID is used. A stored entry without an
									// ID therefore matches any ID.
									if (!arDBData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID)
										|| arDBData.Attributes[Properties.Resources.STR_XML_ID] == arData.Attributes[Properties.Resources.STR_XML_ID])
									{
										var nodeData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arDBData.Attributes, OpenApiMode);
										if (nodeData != null)
										{
											xe.AppendChild(xd.ImportNode(nodeData, true));
										}
										// The break stops the search after the first match, so at
										// most one stored copy is restored per failed entry, even
										// if arDBList holds duplicates.
										break;
									}
								}
							}
						}
					}
				}
			}

			// The extra pass below runs in every mode except the standard one, and only when the
			// list being saved is one of the four credential categories.
			if (OpenApiMode != Properties.Resources.STR_XML_STANDARD)
			{
				if (category == Properties.Resources.STR_XML_LOGIN
					|| category == Properties.Resources.STR_XML_PIN
					|| category == Properties.Resources.STR_XML_NAMEPIN
					|| category == Properties.Resources.STR_XML_NAMEPASSWORD)
				{
					// User entries are scanned because a combined user add records separate
					// results for its name, PIN, name-PIN and name-password parts. If at least one
					// of those adds failed, the part that belongs to the current category is still
					// reconciled into this list.
					foreach (var arData in AccessRestrictionList)
					{
						if (arData.Attributes[Properties.Resources.STR_XML_CATEGORY] == Properties.Resources.STR_XML_USER)
						{
							if ((arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_PIN_ADD] == Properties.Resources.STR_XML_FAILED)
								|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAME_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAME_ADD] == Properties.Resources.STR_XML_FAILED)
								|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD] == Properties.Resources.STR_XML_FAILED)
								|| (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPASSWORD_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPASSWORD_ADD] == Properties.Resources.STR_XML_FAILED))
							{
								// For the login list, if the name add succeeded, a copy of the
								// user entry is stored as a login entry whose ID is the added
								// name; otherwise the stored login entry for that name is restored
								// from arDBList. Example: the name add succeeded and the PIN add
								// failed. Saving the login list then appends a clone with the
								// login category and the name-add value as ID. Saving the PIN list
								// restores the stored PIN entry whose ID equals the PIN-add value.
								if (category == Properties.Resources.STR_XML_LOGIN)
								{
									if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAME_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAME_ADD] == Properties.Resources.STR_XML_SUCCEEDED)
									{
										// The clone's category and ID are set whether or not those
										// keys already exist, so the new record is filed under the
										// list being saved.
										var arNewData = (AccessRestriction)arData.Clone();
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_CATEGORY] = category;
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_CATEGORY, category);
										}
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_ID] = arData.Attributes[Properties.Resources.STR_XML_NAME_ADD];
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_ID, arData.Attributes[Properties.Resources.STR_XML_NAME_ADD]);
										}
										var nodeNewData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arNewData.Attributes, OpenApiMode);
										if (nodeNewData != null)
										{
											xe.AppendChild(xd.ImportNode(nodeNewData, true));
										}
									}
									else
									{
										// The fallback uses the same first-match rule as above,
										// but matches against the name the user tried to add
										// rather than the entry's own ID. A stored entry without
										// an ID again matches anything.
										foreach (var arDBData in arDBList)
										{
											if (arDBData.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
											{
												if (!arDBData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID)
													|| arDBData.Attributes[Properties.Resources.STR_XML_ID] == arData.Attributes[Properties.Resources.STR_XML_NAME_ADD])
												{
													var nodeNewData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arDBData.Attributes, OpenApiMode);
													if (nodeNewData != null)
													{
														xe.AppendChild(xd.ImportNode(nodeNewData, true));
													}
													break;
												}
											}
										}
									}
								}
								else if (category == Properties.Resources.STR_XML_PIN)
								{
									// The PIN list follows the same pattern, with the added PIN
									// value used as the ID on success and as the match key on
									// fallback.
									if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_PIN_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_PIN_ADD] == Properties.Resources.STR_XML_SUCCEEDED)
									{
										var arNewData = (AccessRestriction)arData.Clone();
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_CATEGORY] = category;
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_CATEGORY, category);
										}
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_ID] = arData.Attributes[Properties.Resources.STR_XML_PIN_ADD];
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_ID, arData.Attributes[Properties.Resources.STR_XML_PIN_ADD]);
										}
										var nodeNewData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arNewData.Attributes, OpenApiMode);
										if (nodeNewData != null)
										{
											xe.AppendChild(xd.ImportNode(nodeNewData, true));
										}
									}
									else
									{
										foreach (var arDBData in arDBList)
										{
											if (arDBData.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
											{
												if (!arDBData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID)
													|| arDBData.Attributes[Properties.Resources.STR_XML_ID] == arData.Attributes[Properties.Resources.STR_XML_PIN_ADD])
												{
													var nodeNewData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arDBData.Attributes, OpenApiMode);
													if (nodeNewData != null)
													{
														xe.AppendChild(xd.ImportNode(nodeNewData, true));
													}
													break;
												}
											}
										}
									}
								}
								else if (category == Properties.Resources.STR_XML_NAMEPIN)
								{
									// For the name-PIN list, on success the clone takes its ID
									// from the added name and its PIN from the added PIN, so one
									// record carries both parts of the credential.
									if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPIN_ADD] == Properties.Resources.STR_XML_SUCCEEDED)
									{
										var arNewData = (AccessRestriction)arData.Clone();
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_CATEGORY] = category;
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_CATEGORY, category);
										}
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_ID] = arData.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_NAME];
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_ID, arData.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_NAME]);
										}
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_PIN))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_PIN] = arData.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_PIN];
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_PIN, arData.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_PIN]);
										}
										var nodeNewData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arNewData.Attributes, OpenApiMode);
										if (nodeNewData != null)
										{
											xe.AppendChild(xd.ImportNode(nodeNewData, true));
										}
									}
									else
									{
										// On failure, the stored name-PIN entry is matched on the
										// added name only, not on the PIN.
										foreach (var arDBData in arDBList)
										{
											if (arDBData.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
											{
												if (!arDBData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID)
													|| arDBData.Attributes[Properties.Resources.STR_XML_ID] == arData.Attributes[Properties.Resources.STR_XML_NAMEPIN_ADD_NAME])
												{
													var nodeNewData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arDBData.Attributes, OpenApiMode);
													if (nodeNewData != null)
													{
														xe.AppendChild(xd.ImportNode(nodeNewData, true));
													}
													break;
												}
											}
										}
									}
								}
								else if (category == Properties.Resources.STR_XML_NAMEPASSWORD)
								{
									// For the name-password list, on success the clone takes its
									// ID from the added name and its password from the added
									// password.
									if (arData.Attributes.ContainsKey(Properties.Resources.STR_XML_RESULT_NAMEPASSWORD_ADD) && arData.Attributes[Properties.Resources.STR_XML_RESULT_NAMEPASSWORD_ADD] == Properties.Resources.STR_XML_SUCCEEDED)
									{
										var arNewData = (AccessRestriction)arData.Clone();
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_CATEGORY))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_CATEGORY] = category;
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_CATEGORY, category);
										}
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_ID] = arData.Attributes[Properties.Resources.STR_XML_NAMEPASSWORD_ADD_NAME];
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_ID, arData.Attributes[Properties.Resources.STR_XML_NAMEPASSWORD_ADD_NAME]);
										}
										if (arNewData.Attributes.ContainsKey(Properties.Resources.STR_XML_PASSWORD))
										{
											arNewData.Attributes[Properties.Resources.STR_XML_PASSWORD] = arData.Attributes[Properties.Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD];
										}
										else
										{
											arNewData.Attributes.Add(Properties.Resources.STR_XML_PASSWORD, arData.Attributes[Properties.Resources.STR_XML_NAMEPASSWORD_ADD_PASSWORD]);
										}
										var nodeNewData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arNewData.Attributes, OpenApiMode);
										if (nodeNewData != null)
										{
											xe.AppendChild(xd.ImportNode(nodeNewData, true));
										}
									}
									else
									{
										// On failure, the stored name-password entry is matched on
										// the added name only, using the same first-match rule as
										// the other categories.
										foreach (var arDBData in arDBList)
										{
											if (arDBData.Attributes[Properties.Resources.STR_XML_CATEGORY] == category)
											{
												if (!arDBData.Attributes.ContainsKey(Properties.Resources.STR_XML_ID)
													|| arDBData.Attributes[Properties.Resources.STR_XML_ID] == arData.Attributes[Properties.Resources.STR_XML_NAMEPASSWORD_ADD_NAME])
												{
													var nodeNewData = XmlUtility.GetInstance().ConvertDictionaryToXmlElement(arDBData.Attributes, OpenApiMode);
													if (nodeNewData != null)
													{
														xe.AppendChild(xd.ImportNode(nodeNewData, true));
													}
													break;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// With Reregist set, the method ends here without storing the list or the failure
			// lists. By then, the result attributes, the report in xeResult and any role-name
			// setting from above have already been applied.
			if (Reregist)
			{
				return;
			}
			// With a Thread present, the serialized list is staged in WriteDBData under rootNode
			// and replaces anything staged earlier for that root. The other categories' lists are
			// staged under their own root names.
			if (Thread != null)
			{
				if (!WriteDBData.ContainsKey(rootNode))
				{
					WriteDBData.Add(rootNode, DatabaseAccessor.GetInstance().ConvertXmlDataToString(xe));
				}
				else
				{
					WriteDBData[rootNode] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(xe);
				}
			}
			else
			{
				// Without a Thread, the list is written at once into the printer setting for this
				// printer's ID under rootNode.
				DatabaseAccessor.GetInstance().SetXmlData(Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture), rootNode, xe);
			}
			// The user failure list is saved the same way under its own key. It exists only when
			// bCreateNewAttribute was set and this call saves the user list. A collector with no
			// failures is still saved, which replaces any earlier stored failure list.
			if (bCreateNewAttribute && xeFaildUsers != null)
			{
				if (Thread != null)
				{
					if (!WriteDBData.ContainsKey(Properties.Resources.STR_XML_USERSFAILED))
					{
						WriteDBData.Add(Properties.Resources.STR_XML_USERSFAILED, DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeFaildUsers));
					}
					else
					{
						WriteDBData[Properties.Resources.STR_XML_USERSFAILED] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeFaildUsers);
					}
				}
				else
				{
					DatabaseAccessor.GetInstance().SetXmlData(Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture), Properties.Resources.STR_XML_USERSFAILED, xeFaildUsers);
				}
			}

			// The user-group failure list is saved the same way under its own key, whenever its
			// collector was created for this call.
			if (bCreateNewAttribute && xeFaildUserGroups != null)
			{
				if (Thread != null)
				{
					if (!WriteDBData.ContainsKey(Properties.Resources.STR_XML_USERGROUPSFAILED))
					{
						WriteDBData.Add(Properties.Resources.STR_XML_USERGROUPSFAILED, DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeFaildUserGroups));
					}
					else
					{
						WriteDBData[Properties.Resources.STR_XML_USERGROUPSFAILED] = DatabaseAccessor.GetInstance().ConvertXmlDataToString(xeFaildUserGroups);
					}
				}
				else
				{
					DatabaseAccessor.GetInstance().SetXmlData(Properties.Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(System.Globalization.CultureInfo.InvariantCulture), Properties.Resources.STR_XML_USERGROUPSFAILED, xeFaildUserGroups);
				}
			}
		}
	}
}
