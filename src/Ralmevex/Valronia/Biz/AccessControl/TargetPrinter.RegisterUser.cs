/*
 * Turns an access-control specification in XML into a flat list of AccessRestriction entries,
 * compares that list with the entries already registered, pushes the changes to the device and
 * writes the results. RegisterUserProc first loads the registered entries, or starts with an empty
 * list when Reregist is set. It then walks the spec one category at a time: roles, users, local
 * users, user groups, local groups, LDAP setup, PINs, logins, name/password and name/PIN pairs,
 * and the application, document and host restrictions. The order matters because later categories
 * look up entries added earlier, such as roles named in assigned-role tags or users named in group
 * membership. OpenApiMode decides which categories are read and saved, and a missing or failing
 * required value ends the method before any comparison, device update or saving.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Net.Sockets;
using System.Linq;

using Ralmevex.Valronia.Biz.AccessControl.Properties;
using Ralmevex.Valronia.Biz.SystemMonitor;
using gsys = Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Common;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Printer;
using Ralmevex.Valronia.Biz.Setting;


namespace Ralmevex.Valronia.Biz.AccessControl
{
	public partial class TargetPrinter
    {
		/// <summary>  
		/// Registers user.
		/// </summary>  
		/// <param name="xdacresult">XML document object to store result request.</param>  
		/// <param name="xeResult">XmlElement object representing xml tag result request.</param>  
		/// <param name="xeSpec">XmlElement object representing specification</param>  
		public void RegisterUserProc(XmlDocument xdacresult, XmlElement xeResult, XmlElement xeSpec)
        {
			// Holds the entries already stored. They are the baseline for the update checks at the
			// end, and they also supply details the spec does not carry: the guest role, local
			// user card, name, mail and language, local group descriptions, and name/password
			// pairs.
			List<AccessRestriction> registeredAccessRestriction;
			// When Reregist is set the baseline is an empty list. Every lookup against registered
			// data below then finds nothing, and the update checks at the end receive an empty
			// registered list.
			if (Reregist)
			{
				registeredAccessRestriction = new List<AccessRestriction>();
			}
			else
			{
				// Otherwise the stored entries are loaded before any spec element is read, because
				// the role, local user, local group and name/PIN branches below search this list.
				registeredAccessRestriction = GetUserRestrictionFromDB();
			}

			// This block and the disabled-print role step further down both run only when
			// IsJaVersionbitEnable(25) returns true. Both rely on DisabledPrintRoleName, which is
			// set here.
			if (IsJaVersionbitEnable(25))
			{
				// The job-account mode is read from the Spec member rather than from the xeSpec
				// parameter, so this step does not depend on that parameter.
				XmlNodeList nl = Spec.GetElementsByTagName(Resources.STR_XML_JOBACCOUNTMODE);
				if (nl != null && nl.Count != 0)
				{
					// Only the first element whose text equals the acquire value matters. The
					// break below ends the search, so any later job-account-mode elements are
					// ignored.
					foreach (XmlElement elem in nl)
					{
						if (elem.InnerText == Resources.STR_XML_JOBACCOUNTMODEACQUIRE)
						{
							string roleName;
							// A disabled-print role name stored in the printer settings for this
							// printer takes priority over a new one. The printer id is formatted
							// with the invariant culture so the settings key does not vary with
							// the current culture.
							roleName = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_PRINTERSETTING, PrinterID.ToString(CultureInfo.InvariantCulture), Resources.STR_XML_DISABLEDPRINTROLENAME);

							// Both null and an empty string count as no stored name.
							if (null != roleName && roleName != string.Empty)
							{
								// A stored name is used exactly as read.
								DisabledPrintRoleName = roleName;
							}
							else
							{
								// With no stored name, a new one is built from four random
								// eight-digit blocks.
								Random rand = new Random();
								// Random.Next excludes its upper bound, so each block lies between
								// 10000000 and 99999998 and always has exactly eight digits. Four
								// blocks give a 32-character name, for example 12345678 followed
								// by 87654321, 11112222 and 33334444.
								int random = rand.Next(10000000, 99999999);
								roleName = random.ToString(CultureInfo.InvariantCulture);
								// The first block is already in place, so the loop appends only
								// three more blocks.
								for (int i = 0; i < 3; i++)
								{
									random = rand.Next(10000000, 99999999);
									roleName += random.ToString(CultureInfo.InvariantCulture);
								}
								// The role loop uses this name to notice a disabled-print role in
								// the spec, and the step after the loop uses it to create that
								// role when the spec lacks it.
								DisabledPrintRoleName = roleName;
							}
							break;
						}
					}
				}
			}

            List<AccessRestriction> newAccessRestriction = new List<AccessRestriction>();  // list for checking update on device

            // With no spec, every building step is skipped, and the update checks compare an empty
            // new list against the registered one.
            if (xeSpec != null)
            {
                // Add attributes for role
                if (OpenApiMode == Resources.STR_XML_STANDARD)
                {
                    // Roles are read first so that later assigned-role tags of users, local users,
                    // groups, local groups and LDAP rules can be checked against the roles already
                    // in newAccessRestriction. A role id that is not defined here is dropped from
                    // those tags.
                    XmlNodeList nlAcl = xeSpec.GetElementsByTagName(Resources.STR_XML_ROLE);
                    if (nlAcl != null)
                    {
						// These flags record whether the spec itself defines the guest role and
						// the disabled-print role. When it does not, those roles are supplied
						// after the loop.
						bool exist_GuestRole = false;
						bool exist_DisabledPrintRole = false;
                        for (int i = 0; i < nlAcl.Count; i++)
                        {
                            // Each role element becomes one entry tagged with the role category
                            // and its id, plus permissions and a description when present.
                            AccessRestriction arAcl = new AccessRestriction(this);  // ACL restriction object
                            XmlElement xeAcl = (XmlElement)nlAcl.Item(i);
                            arAcl.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_ROLE);
                            string strAttrId = xeAcl.GetAttribute(Resources.STR_XML_ID);
                            // A role without an id ends the whole method, not just this role. The
                            // roles already built are discarded, and nothing is compared, sent to
                            // the device or saved.
                            if (strAttrId == null || strAttrId == string.Empty)
                            {
                                return;
                            }
							else if(strAttrId == Resources.STR_XML_GUESTROLE)
							{
								exist_GuestRole = true;
							}
							else if(strAttrId == DisabledPrintRoleName)
							{
								exist_DisabledPrintRole = true;
							}
                            // The id is stored whichever branch matched, so the guest and
                            // disabled-print roles from the spec are kept like any other role.
                            arAcl.Attributes.Add(Resources.STR_XML_ID, strAttrId);

                            // A role element must have child nodes. An empty one ends the method,
                            // even though the permissions and description below are both optional.
                            if (xeAcl.ChildNodes == null || xeAcl.ChildNodes.Count == 0)
                            {
                                return;
                            }

                            // The permission definition is fetched again for every role, and a
                            // missing definition ends the method.
                            XmlElement PermissionDefinition = GetRoleManager().GetPermissionDefinition(false);
                            if (null == PermissionDefinition)
                            {
                                return;
                            }

                            // The role's permissions are filtered against the definition. The
                            // result is stored as serialized XML only when something survives, so
                            // a role whose permissions were all filtered out has no permissions
                            // attribute.
                            XmlElement InputPermission = FilterSupportedPermission(xeAcl, PermissionDefinition);
                            if (InputPermission != null && InputPermission.ChildNodes.Count > 0)
                            {
                                arAcl.Attributes.Add(Resources.STR_XML_PERMISSIONS, InputPermission.OuterXml);
                            }
                            // Only the description is taken from the children here, because the
                            // permissions already came from the filtered element.
                            foreach (XmlElement xeAclAttribute in xeAcl.ChildNodes)
                            {
                                if (xeAclAttribute.Name == Resources.STR_XML_DESCRIPTION)
                                {
                                    arAcl.Attributes.Add(Resources.STR_XML_DESCRIPTION, xeAclAttribute.InnerText);
                                }
                            }

                            // The role is added right away, so user and group assigned-role checks
                            // further down can find it.
                            newAccessRestriction.Add(arAcl);
                        }
						// GuestRole exist check.
						if( !exist_GuestRole )
						{
							// Output GuestRole from registered setting.
							AccessRestriction	 targetAccessRestriction;
							try
							{
								// List.Find returns null when no entry matches. The ContainsKey
								// checks keep entries without a category or id from being indexed,
								// and any exception is also treated as no match.
								targetAccessRestriction = registeredAccessRestriction.Find(delegate(AccessRestriction arParam)
								{
									return	 arParam.Attributes.ContainsKey(Resources.STR_XML_CATEGORY) &&
										arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE &&
										arParam.Attributes.ContainsKey(Resources.STR_XML_ID) &&
										arParam.Attributes[Resources.STR_XML_ID] == Resources.STR_XML_GUESTROLE;
								});
							}
							catch
							{
								targetAccessRestriction = null;
							}
							// When the spec omits the guest role, it is carried over from the
							// registered entries so it stays in the new list. With Reregist set,
							// the registered list is empty and the guest role is left out.
							if( null != targetAccessRestriction )
							{
								// The registered entry is cloned rather than shared between the
								// two lists that are later compared.
								newAccessRestriction.Add( ( AccessRestriction )targetAccessRestriction.Clone() );
							}
						}
						if (IsJaVersionbitEnable(25))
						{
							// DisabledPrintRole exist check.
							if (!exist_DisabledPrintRole && DisabledPrintRoleName != null && DisabledPrintRoleName != string.Empty)
							{
								// The entry gets the same category and id attributes as the roles
								// read from the spec.
								AccessRestriction arAcl = new AccessRestriction(this);  // ACL restriction object
								arAcl.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_ROLE);
								arAcl.Attributes.Add(Resources.STR_XML_ID, DisabledPrintRoleName);

								// Its permissions come from CreatePermissionDisabledPrintRole, and
								// a null result ends the method.
								XmlElement InputPermission = CreatePermissionDisabledPrintRole(DisabledPrintRoleName);
								if (null == InputPermission)
								{
									return;
								}
								// An element with no children adds no permissions attribute,
								// matching the rule for spec roles.
								if (InputPermission.ChildNodes.Count > 0)
								{
									arAcl.Attributes.Add(Resources.STR_XML_PERMISSIONS, InputPermission.OuterXml);
								}
								// The description is fixed to the STR_XML_SPSVUSAGECONTROL
								// resource rather than taken from the spec.
								arAcl.Attributes.Add(Resources.STR_XML_DESCRIPTION, Resources.STR_XML_SPSVUSAGECONTROL);

								// This role is added before users are read, so assigned-role tags
								// that name it are kept.
								newAccessRestriction.Add(arAcl);
							}
						}
                    }

                }

                // Add attributes for user
                XmlNodeList nlUser = xeSpec.GetElementsByTagName(Resources.STR_XML_USER);
                // Users are read in every mode. Roles were added above, so assigned-role tags can
                // be checked here, and users are added before groups, so group membership can find
                // them later.
                if (nlUser != null)
                {
                    for (int i = 0; i < nlUser.Count; i++)
                    {
                        // Each user element becomes one user-category entry. Its id is a numeric
                        // user id that int.Parse reads below for every id except the STR_XML_ZERO
                        // value.
                        AccessRestriction arUser = new AccessRestriction(this);  // user restriction object
                        XmlElement xeUser = (XmlElement)nlUser.Item(i);
                        arUser.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
                        string strAttrId = xeUser.GetAttribute(Resources.STR_XML_ID);
                        // A user without an id ends the method.
                        if (strAttrId == null || strAttrId == string.Empty)
                        {
                            return;
                        }
                        arUser.Attributes.Add(Resources.STR_XML_ID, strAttrId);

						// In the non-support and legacy modes, the user's ACL settings are turned
						// into name/value pairs using the restriction list from GetPinManager.
						// That list is fetched again for each user, and a failure to fetch it ends
						// the method.
						if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
						{
							List<AclRegistration> aclRestriction;
							try
							{
								aclRestriction = GetPinManager().GetAclRestriction(true);
							}
							catch
							{
								return;
							}
							// Each converted registration becomes one attribute, named by GetName
							// and holding the value from GetValue.
							List<AclRegistration> Entry = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeUser, aclRestriction);
							foreach (AclRegistration reg in Entry)
							{
								arUser.Attributes.Add(reg.GetName(), reg.GetValue());
							}
						}

						// Assigned roles are gathered in a fresh document so the imported nodes
						// can be serialized together as one assigned-roles element.
						XmlDocument xmldoc = new XmlDocument();
						XmlElement xeAssignedRoles = xmldoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);

						bool boolKind = false;	// Is there kind?
                        // The loop collects an explicit kind and, in standard mode, the assigned
                        // roles whose ids match a role entry already in newAccessRestriction.
                        // Other child elements are ignored.
                        foreach (XmlElement xeUserAttribute in xeUser.ChildNodes)
                        {
                            if (xeUserAttribute.Name == Resources.STR_XML_KIND)
                            {
                                arUser.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
                                boolKind = true;
                            }
                            if (OpenApiMode == Resources.STR_XML_STANDARD && xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
                            {
                                // The Exists test keeps only references to roles defined in this
                                // run, including the guest and disabled-print roles added above. A
                                // reference to an unknown role id is dropped without notice.
                                if (newAccessRestriction.Exists(ar =>
                                                                    ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
                                                                    && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE
                                                                    && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                                                    && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID)))
                                {
                                    // ImportNode with deep set to true copies the element and its
                                    // children into xmldoc. AppendChild would reject a node that
                                    // still belongs to the spec document.
                                    xeAssignedRoles.AppendChild((XmlElement)xmldoc.ImportNode(xeUserAttribute, true));
                                }
                            }
                        }

						// Without an explicit kind, the id decides the default: the STR_XML_ZERO
						// id becomes the unregistered kind, and every other id becomes the
						// preferred kind.
						if (!boolKind)
						{
							if (strAttrId == Resources.STR_XML_ZERO)
							{
								arUser.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_UNREGISTERED);
							}
							else
							{
								arUser.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_PREFERRED);
							}
						}

						// A user with no surviving assigned role gets the default role. The
						// assigned-roles element is therefore never empty at the next check, so
						// the attribute is always added for users.
						if (xeAssignedRoles.ChildNodes.Count == 0)
						{
							XmlElement xeAssignedRole = xmldoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
							xeAssignedRole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
							xeAssignedRoles.AppendChild(xeAssignedRole);
						}

						if (xeAssignedRoles.ChildNodes.Count != 0)
							arUser.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xeAssignedRoles.OuterXml);

						// Card id, display name, email and language are looked up only for real
						// users in standard mode. The STR_XML_ZERO id and the other modes skip
						// them.
						if (strAttrId != Resources.STR_XML_ZERO && OpenApiMode == Resources.STR_XML_STANDARD)
						{
							// Card ID
							string strCardId = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, strAttrId, Resources.STR_XML_CARDINFO2);
							// A missing card entry just leaves the attribute out.
							if (strCardId != null)
							{
								arUser.Attributes.Add(Resources.STR_XML_CARDID, strCardId);
							}

							// Get display name
							Dictionary<string, string> userPropsAll;
							try
							{
								// A failure here is caught and ends the method, for example an id
								// that int.Parse cannot read or a user lookup that throws.
								userPropsAll = UserFactory.GetInstance().GetComponent().GetUser(int.Parse(strAttrId)).GetPropertys();
							}
							catch
							{
								return;
							}
							// Display name and email are copied only when the property dictionary
							// holds them. The email is stored under the email-address key, not
							// under the property's own key.
							if (userPropsAll != null && userPropsAll.ContainsKey(Resources.STR_XML_DISPLAYNAME))
							{
								arUser.Attributes.Add(Resources.STR_XML_DISPLAYNAME, userPropsAll[Resources.STR_XML_DISPLAYNAME]);
							}

							// Email Address
							if (userPropsAll != null && userPropsAll.ContainsKey(Resources.STR_XML_EMAIL))
							{
								arUser.Attributes.Add(Resources.STR_XML_EMAILADDRESS, userPropsAll[Resources.STR_XML_EMAIL]);
							}

							// Language
							string strLanguage = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, strAttrId, Resources.STR_XML_LANGUAGECODE);
							// The language code comes from the user settings, not from the user
							// properties, and it is optional.
							if (strLanguage != null)
							{
								arUser.Attributes.Add(Resources.STR_XML_LANGUAGE, strLanguage);
							}

						}

						// PIN
						string StrPin;
						// The STR_XML_ZERO id has no stored PIN and uses the STR_XML_ZERO value
						// itself. Every other id reads its PIN from the user settings.
						if (strAttrId == Resources.STR_XML_ZERO)
						{
							StrPin = Resources.STR_XML_ZERO;
						}
						else
						{
							StrPin = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, strAttrId, Resources.STR_XML_PIN2);
						}
						// Every user must end up with a PIN, so a null or empty one ends the
						// method.
						if (StrPin == null || StrPin == string.Empty)
						{
							return;
						}
						arUser.Attributes.Add(Resources.STR_XML_PIN, StrPin);

						// User name
						string StrName;
                        // The STR_XML_ZERO id takes the STR_XML_OTHERLOGINNAMES resource as its
                        // name. Other ids take their name from the user store.
                        if (strAttrId == Resources.STR_XML_ZERO)
                        {
                            StrName = Resources.STR_XML_OTHERLOGINNAMES;
                        }
                        else
                        {
                            StrName = UserFactory.GetInstance().GetComponent().GetUser(int.Parse(strAttrId)).GetUserName();
                        }
                        // An empty name ends the method. The name is also needed below to look up
                        // the password.
                        if (StrName == null || StrName == string.Empty)
						{
							return;
						}
						arUser.Attributes.Add(Resources.STR_XML_NAME, StrName);

						// Password
						if (strAttrId != Resources.STR_XML_ZERO)
						{
							// The password is fetched by numeric id and user name. Only null ends
							// the method, so an empty password is stored as it is.
							string strPassword = XmlUtility.GetInstance().GetUserPassword(int.Parse(strAttrId), StrName);
							if (strPassword == null)
							{
								return;
							}
							arUser.Attributes.Add(Resources.STR_XML_PASSWORD, strPassword);
						}

						// The user entry is added only after every required field was found, so
						// users named in groups below can be matched against it.
						newAccessRestriction.Add(arUser);
                    }
                }

                // Add local user restriction
                if (OpenApiMode == Resources.STR_XML_STANDARD)
                {
                    // Local users are read only in standard mode. They come after roles so their
                    // assigned roles can be checked, and before user groups so group membership of
                    // local users can be matched.
                    XmlNodeList nlLocalUser = xeSpec.GetElementsByTagName(Resources.STR_XML_LOCALUSER);
                    if (nlLocalUser != null)
                    {
                        for (int i = 0; i < nlLocalUser.Count; i++)
                        {
                            // Each local user element becomes one entry. Its details come partly
                            // from the spec and partly from the matching registered entry.
                            AccessRestriction arLocalUser = new AccessRestriction(this);  // user restriction object
                            XmlElement xeLocalUser = (XmlElement)nlLocalUser.Item(i);
                            arLocalUser.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOCALUSER);
                            string strAttrId = xeLocalUser.GetAttribute(Resources.STR_XML_ID);
                            // A missing id ends the method.
                            if (strAttrId == null || strAttrId == string.Empty)
                            {
                                return;
                            }
                            arLocalUser.Attributes.Add(Resources.STR_XML_ID, strAttrId);

							XmlDocument xmldoc = new XmlDocument();
							XmlElement xeAssignedRoles = xmldoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);

							bool boolKind = false;	// Is there kind?
                            // Assigned roles are always collected here because this block runs
                            // only in standard mode. Unlike users, the PIN comes from an
                            // assigned-PIN child rather than from the user settings.
                            foreach (XmlElement xeUserAttribute in xeLocalUser.ChildNodes)
                            {
                                if (xeUserAttribute.Name == Resources.STR_XML_KIND)
                                {
                                    arLocalUser.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
                                    boolKind = true;
                                }
                                if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
                                {
                                    if (newAccessRestriction.Exists(ar =>
                                                                        ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
                                                                        && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE
                                                                        && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                                                        && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID)))
                                    {
                                        xeAssignedRoles.AppendChild((XmlElement)xmldoc.ImportNode(xeUserAttribute, true));
                                    }
                                }
                                if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDPIN)
                                {
                                    // Without an assigned-PIN child the local user has no PIN
                                    // attribute; nothing here requires one.
                                    arLocalUser.Attributes.Add(Resources.STR_XML_PIN, xeUserAttribute.InnerText);
                                }
                            }

                            // Add kind
                            if (!boolKind)
                            {
                                // A local user without an explicit kind is always preferred. There
                                // is no STR_XML_ZERO special case here.
                                arLocalUser.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_PREFERRED);
                            }

                            // As for users, an empty assigned-role set falls back to the default
                            // role, so the attribute below is always added.
                            if (xeAssignedRoles.ChildNodes.Count == 0)
                            {
                                XmlElement xeAssignedRole = xmldoc.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
                                xeAssignedRole.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
                                xeAssignedRoles.AppendChild(xeAssignedRole);
                            }

                            if (xeAssignedRoles.ChildNodes.Count != 0)
                            {
                                arLocalUser.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xeAssignedRoles.OuterXml);
                            }


                            // Card id, display name, email and language are not in the spec for
                            // local users, so they are copied from the registered entry with the
                            // same id. The break stops at the first match, and with Reregist set
                            // nothing is copied.
                            foreach (AccessRestriction arParams in registeredAccessRestriction)
                            {
                                // Registered entries of other categories, or with other ids, are
                                // skipped.
                                if (arParams.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOCALUSER || arParams.Attributes[Resources.STR_XML_ID] != arLocalUser.Attributes[Resources.STR_XML_ID])
                                {
                                    continue;
                                }
                                // Add card ID to arLocalUser.Attributes.
                                if (arParams.Attributes.ContainsKey(Resources.STR_XML_CARDID))
                                {
                                    arLocalUser.Attributes.Add(Resources.STR_XML_CARDID, arParams.Attributes[Resources.STR_XML_CARDID]);
                                }

                                // Add display name to arLocalUser.Attributes.
                                if (arParams.Attributes.ContainsKey(Resources.STR_XML_DISPLAYNAME))
                                {
                                    arLocalUser.Attributes.Add(Resources.STR_XML_DISPLAYNAME, arParams.Attributes[Resources.STR_XML_DISPLAYNAME]);
                                }

                                // Add Email Address to arLocalUser.Attributes.
                                if (arParams.Attributes.ContainsKey(Resources.STR_XML_EMAILADDRESS))
                                {
                                    arLocalUser.Attributes.Add(Resources.STR_XML_EMAILADDRESS, arParams.Attributes[Resources.STR_XML_EMAILADDRESS]);
                                }

                                // Add Language to arLocalUser.Attributes.
                                if (arParams.Attributes.ContainsKey(Resources.STR_XML_LANGUAGE))
                                {
                                    arLocalUser.Attributes.Add(Resources.STR_XML_LANGUAGE, arParams.Attributes[Resources.STR_XML_LANGUAGE]);
                                }
                                break;
                            }

                            // The local user is added before groups are processed, so
                            // local-user-member checks can find it.
                            newAccessRestriction.Add(arLocalUser);
                        }
                    }
                }

                // Add attributes for user group
                XmlNodeList nlUserGroup = xeSpec.GetElementsByTagName(Resources.STR_XML_USERGROUP);
                // User groups are read in every mode, after users and local users, so member
                // checks can see both.
                if (nlUserGroup != null)
                {
                    for (int i = 0; i < nlUserGroup.Count; i++)
                    {
                        // Each group element becomes one group entry, and its members may add
                        // further user entries to newAccessRestriction.
                        AccessRestriction arGroup = new AccessRestriction(this);  // user restriction object
                        XmlElement xeGroup = (XmlElement)nlUserGroup.Item(i);
                        arGroup.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USERGROUP);
                        string strAttrId = xeGroup.GetAttribute(Resources.STR_XML_ID);
                        // A missing id ends the method.
                        if (strAttrId == null || strAttrId == string.Empty)
                        {
                            return;
                        }
                        arGroup.Attributes.Add(Resources.STR_XML_ID, strAttrId);

						// In the non-support and legacy modes, the group's ACL settings are
						// converted the same way as for users, with the GetPinManager restriction
						// list fetched for each group.
						if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
						{
							List<AclRegistration> aclRestriction;
							try
							{
								aclRestriction = GetPinManager().GetAclRestriction(true);
							}
							catch
							{
								return;
							}
							List<AclRegistration> Entry = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeGroup, aclRestriction);
							foreach (AclRegistration reg in Entry)
							{
								arGroup.Attributes.Add(reg.GetName(), reg.GetValue());
							}
						}

                        // Only the group name is required, and a missing description becomes an
                        // empty string. A group that no longer exists ends the method.
                        if(OpenApiMode == Resources.STR_XML_STANDARD)
                        {
                            // Add group name
                            IUserGroup userGroup = UserFactory.GetInstance().GetComponent().GetGroup(int.Parse(strAttrId));
                            if (userGroup == null)
                            {
                                return;
                            }
                            string strGroupName = userGroup.GetGroupName();
                            if (strGroupName == null || strGroupName == string.Empty)
                            {
                                return;
                            }
                            arGroup.Attributes.Add(Resources.STR_XML_NAME, strGroupName);

                            // Get Description
                            Dictionary<string, string> groupPropsAll = userGroup.GetPropertys();
                            if (groupPropsAll == null || !groupPropsAll.ContainsKey(Resources.STR_XML_DESCRIPTION))
                            {
                                arGroup.Attributes.Add(Resources.STR_XML_DESCRIPTION, string.Empty);
                            }
                            else
                            {
                                arGroup.Attributes.Add(Resources.STR_XML_DESCRIPTION, groupPropsAll[Resources.STR_XML_DESCRIPTION]);
                            }
                        }

                        // Three element collections are built in one fresh document: assigned
                        // roles, local user members and user members. The first two come from the
                        // spec; the last comes from the group store.
                        XmlDocument xmldoc = new XmlDocument();
                        XmlElement xeAssignedRoles = xmldoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
                        XmlElement xeLocalUserMembers = xmldoc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);
                        XmlElement xeUserMembers = xmldoc.CreateElement(Resources.STR_XML_USERMEMBERS);

                        bool boolKind = false;	// Is there kind?
                        // In standard mode, assigned roles are kept only if the role exists in
                        // newAccessRestriction, and local user members only if a local user with
                        // that id exists. In other modes only the kind is read.
                        foreach (XmlElement xeUserAttribute in xeGroup.ChildNodes)
                        {
                            if (xeUserAttribute.Name == Resources.STR_XML_KIND)
                            {
                                arGroup.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
                                boolKind = true;
                            }

                            if (OpenApiMode == Resources.STR_XML_STANDARD)
                            {
                                if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
                                {
                                    if (newAccessRestriction.Exists(ar =>
                                                                        ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
                                                                        && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE
                                                                        && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                                                        && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID)))
                                    {
                                        xeAssignedRoles.AppendChild((XmlElement)xmldoc.ImportNode(xeUserAttribute, true));
                                    }
                                }

                                // Local user members are filtered against the local user entries
                                // built above, so a member id not defined in this spec is dropped.
                                if (xeUserAttribute.Name == Resources.STR_XML_LOCALUSERMEMBER)
                                {
                                    if (newAccessRestriction.Exists(ar =>
                                                                       ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
                                                                       && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER
                                                                       && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                                                       && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID)))
                                    {
                                        xeLocalUserMembers.AppendChild((XmlElement)xmldoc.ImportNode(xeUserAttribute, true));
                                    }
                                }
                            }
                        }
                        // Add kind
                        if (!boolKind)
                        {
                            // A group without an explicit kind gets the group kind.
                            arGroup.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_GROUP);
                        }
						// Unlike users, a group with no matching assigned role gets no default
						// role and no assigned-roles attribute.
						if (xeAssignedRoles.ChildNodes.Count != 0)
							arGroup.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xeAssignedRoles.OuterXml);

                        if (xeLocalUserMembers.ChildNodes.Count != 0)
                        {
                            arGroup.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, xeLocalUserMembers.OuterXml);
                        }

                        // Get user belonged to specified user group                                           
                        IUserGroup targetUserGroup;
                        // The group is fetched again, this time with any exception caught, and a
                        // missing group ends the method. In the non-standard modes this is the
                        // first lookup of the group.
                        try
                        {
                            targetUserGroup = UserFactory.GetInstance().GetComponent().GetGroup(int.Parse(strAttrId));
                        }
                        catch
                        {
                            return;
                        }

                        if (targetUserGroup == null)
                        {
                            return;
                        }

                        List<IUser> userList;
                        try
                        {
                            // GetUserNoReserved supplies the group's members. A failure ends the
                            // method, and a null list simply means there are no user members.
                            userList = targetUserGroup.GetUserNoReserved();
                        }
                        catch
                        {
                            return;
                        }

                        if (userList != null)
                        {
                            foreach (IUser tmpUser in userList)
                            {
                                // Members whose user name equals STR_ADMIN, STR_EVATICADMIN or
                                // STR_MPSADMIN are left out of the member list and get no entry of
                                // their own.
                                if (tmpUser.GetUserName() != Resources.STR_ADMIN &&
                                    tmpUser.GetUserName() != Resources.STR_EVATICADMIN &&
                                    tmpUser.GetUserName() != Resources.STR_MPSADMIN)
                                {
                                    // A user member is identified by user name in the serialized
                                    // list, while user entries are keyed by numeric id, so both
                                    // forms are used below.
                                    XmlElement xeUserMember = xmldoc.CreateElement(Resources.STR_XML_USERMEMBER);
                                    xeUserMember.SetAttribute(Resources.STR_XML_ID, tmpUser.GetUserName());
                                    xeUserMembers.AppendChild(xeUserMember);

                                    int userID = tmpUser.GetUserID();
                                    AccessRestriction tmprestoriction;
                                    try
                                    {
                                        // The numeric id is compared with the ids of user entries
                                        // already built. An exception from the lookup is treated
                                        // as no match.
                                        tmprestoriction = newAccessRestriction.Find(delegate(AccessRestriction arParam)
                                        {
                                            return arParam.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER &&
                                             arParam.Attributes[Resources.STR_XML_ID] == userID.ToString();
                                        });
                                    }
                                    catch
                                    {
                                        tmprestoriction = null;
                                    }


                                    // Check if user does not exist in newAccessRestriction
                                    if (tmprestoriction == null)
                                    {
                                        // A member who was not listed as a user in the spec gets a
                                        // user entry of its own. It is built the same way as a
                                        // spec user, but the group supplies its kind, assigned
                                        // roles and ACL settings.
                                        string tmpAttrId = userID.ToString();
                                        AccessRestriction arUserTmp = new AccessRestriction(this);

                                        arUserTmp.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_USER);
                                        arUserTmp.Attributes.Add(Resources.STR_XML_ID, tmpAttrId);

						                // In the non-support and legacy modes, the member's ACL
						                // attributes are converted from the group element, so the
						                // member inherits the group's settings.
						                if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
						                {
							                List<AclRegistration> aclRestriction;
							                try
							                {
								                aclRestriction = GetPinManager().GetAclRestriction(true);
							                }
							                catch
							                {
								                return;
							                }
							                List<AclRegistration> Entry = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeGroup, aclRestriction);
							                foreach (AclRegistration reg in Entry)
							                {
								                arUserTmp.Attributes.Add(reg.GetName(), reg.GetValue());
							                }
						                }

						                // A separate document holds this member's assigned roles
						                // so they are not mixed with the group's own collection.
						                XmlDocument xmldocLocal = new XmlDocument();
                                        XmlElement xeAssignedRolesLocal = xmldocLocal.CreateElement(Resources.STR_XML_ASSIGNEDROLES);

                                        // PIN
                                        string StrPinLocal;
                                        // The member follows the same PIN rule as a spec user:
                                        // STR_XML_ZERO uses the STR_XML_ZERO PIN, and any other id
                                        // needs a stored PIN or the method ends.
                                        if (tmpAttrId == Resources.STR_XML_ZERO)
                                        {
                                            StrPinLocal = Resources.STR_XML_ZERO;
                                        }
                                        else
                                        {
                                            StrPinLocal = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, tmpAttrId, Resources.STR_XML_PIN2);
                                        }
                                        if (StrPinLocal  == null || StrPinLocal  == string.Empty)
                                        {
                                            return;
                                        }
                                        arUserTmp.Attributes.Add(Resources.STR_XML_PIN, StrPinLocal );

                                        // User name
                                        string StrNameLocal;
                                        // A STR_XML_ZERO member gets the STR_XML_OTHERLOGINNAMES
                                        // name. Others take their name from the user store by
                                        // numeric id.
                                        if (tmpAttrId == Resources.STR_XML_ZERO)
                                        {
                                            StrNameLocal = Resources.STR_XML_OTHERLOGINNAMES;
                                        }
                                        else
                                        {
                                            StrNameLocal = UserFactory.GetInstance().GetComponent().GetUser(userID).GetUserName();
                                        }
                                        if (StrNameLocal == null || StrNameLocal == string.Empty)
                                        {
                                            return;
                                        }
                                        arUserTmp.Attributes.Add(Resources.STR_XML_NAME, StrNameLocal);

                                        // Password
                                        if (tmpAttrId != Resources.STR_XML_ZERO)
                                        {
                                            // As for spec users, only a null password ends the
                                            // method.
                                            string strPassword = XmlUtility.GetInstance().GetUserPassword(userID, StrNameLocal);
                                            if (strPassword == null)
                                            {
                                                return;
                                            }
                                            arUserTmp.Attributes.Add(Resources.STR_XML_PASSWORD, strPassword);
                                        }

                                        // Add kind and assigned roles of the group
										bool	bkind = false;
										// The group's children are scanned again for this member.
										// An explicit group kind is copied to the member, and the
										// group's assigned roles that exist in
										// newAccessRestriction become the member's roles.
										foreach( XmlElement I_xeUserAttribute in xeGroup.ChildNodes )
										{
											if (I_xeUserAttribute.Name == Resources.STR_XML_KIND)
											{
												arUserTmp.Attributes.Add(Resources.STR_XML_KIND, I_xeUserAttribute.InnerText);
												bkind = true;
											}
											if (OpenApiMode == Resources.STR_XML_STANDARD && I_xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
											{
												if (newAccessRestriction.Exists(ar =>
																					ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
																					&& ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE
																					&& ar.Attributes.ContainsKey(Resources.STR_XML_ID)
																					&& ar.Attributes[Resources.STR_XML_ID] == I_xeUserAttribute.GetAttribute(Resources.STR_XML_ID)))
												{
													xeAssignedRolesLocal.AppendChild((XmlElement)xmldocLocal.ImportNode(I_xeUserAttribute, true));
												}
											}
										}
										// With no group kind, the member gets the belonged kind,
										// which sets it apart from users listed directly in the
										// spec.
										if( !bkind )
										{
											arUserTmp.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_BELONGED);
										}

                                        // An empty role set falls back to the default role, as for
                                        // spec users.
                                        if (xeAssignedRolesLocal.ChildNodes.Count == 0)
                                        {
                                            XmlElement xeAssignedRoleTmp = xmldocLocal.CreateElement(Resources.STR_XML_ASSIGNEDROLE);
                                            xeAssignedRoleTmp.SetAttribute(Resources.STR_XML_ID, Resources.STR_XML_DEFAULTROLE);
                                            xeAssignedRolesLocal.AppendChild(xeAssignedRoleTmp);
                                        }

                                        if (xeAssignedRolesLocal.ChildNodes.Count != 0)
                                        {
                                            arUserTmp.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xeAssignedRolesLocal.OuterXml);
                                        }

                                        // Card id, display name, email and language follow the
                                        // same rules as for spec users.
                                        if (tmpAttrId != Resources.STR_XML_ZERO && OpenApiMode == Resources.STR_XML_STANDARD)
                                        {
                                            // Card ID
                                            string strCardId = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, tmpAttrId, Resources.STR_XML_CARDINFO2);
                                            if (strCardId != null)
                                            {
                                                arUserTmp.Attributes.Add(Resources.STR_XML_CARDID, strCardId);
                                            }

                                            // Get display name
                                            Dictionary<string, string> userPropsAll;
                                            try
                                            {
                                                // An exception from parsing the id or loading the
                                                // user ends the method.
                                                userPropsAll = UserFactory.GetInstance().GetComponent().GetUser(int.Parse(tmpAttrId)).GetPropertys();
                                            }
                                            catch
                                            {
                                                return;
                                            }
                                            if (userPropsAll != null && userPropsAll.ContainsKey(Resources.STR_XML_DISPLAYNAME))
                                            {
                                                arUserTmp.Attributes.Add(Resources.STR_XML_DISPLAYNAME, userPropsAll[Resources.STR_XML_DISPLAYNAME]);
                                            }

                                            // Email Address
                                            if (userPropsAll != null && userPropsAll.ContainsKey(Resources.STR_XML_EMAIL))
                                            {
                                                arUserTmp.Attributes.Add(Resources.STR_XML_EMAILADDRESS, userPropsAll[Resources.STR_XML_EMAIL]);
                                            }

                                            // Language
                                            string strLanguage = DatabaseAccessor.GetInstance().GetStringData(Resources.STR_XML_USERSETTING, tmpAttrId, Resources.STR_XML_LANGUAGECODE);
                                            if (strLanguage != null)
                                            {
                                                arUserTmp.Attributes.Add(Resources.STR_XML_LANGUAGE, strLanguage);
                                            }

                                        }

                                        // The member entry is added at once, so a user who belongs
                                        // to several groups gets only one generated entry. The
                                        // first group creates it, and later groups find it through
                                        // Find.
                                        newAccessRestriction.Add(arUserTmp);
                                    }
                                    else if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
                                    {
                                        // When the member already has a user entry, the
                                        // non-support and legacy modes merge the group's ACL
                                        // settings into it. In standard mode the existing entry is
                                        // left unchanged.
                                        List<AclRegistration> aclRestriction;
                                        try
                                        {
                                            aclRestriction = GetPinManager().GetAclRestriction(true);
                                        }
                                        catch
                                        {
                                            return;
                                        }
                                        List<AclRegistration> Entry = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeGroup, aclRestriction);
                                        foreach (AclRegistration reg in Entry)
                                        {
                                            // A setting the entry already has is overwritten with
                                            // the group's value; otherwise it is added. For
                                            // example, if the user element supplied a setting and
                                            // the group supplies the same name, the group's value
                                            // wins.
                                            if (tmprestoriction.Attributes.ContainsKey(reg.GetName()))
                                            {
                                                tmprestoriction.Attributes[reg.GetName()] = reg.GetValue();
                                            }
                                            else
                                            {
                                                tmprestoriction.Attributes.Add(reg.GetName(), reg.GetValue());
                                            }
                                        }
                                    }
                                }

                            }
                        }

                        // Add the UserMembers to AccessRestriction
                        if (xeUserMembers.ChildNodes.Count != 0)
                        {
                            // The user-members attribute is written only when at least one member
                            // passed the name filter.
                            arGroup.Attributes.Add(Resources.STR_XML_USERMEMBERS, xeUserMembers.OuterXml);
                        }

                        // The group entry is added after any user entries generated for its
                        // members.
                        newAccessRestriction.Add(arGroup);

                    }
                }

                // Add local user group restriction
                 if (OpenApiMode == Resources.STR_XML_STANDARD)
                 {
                     // Local groups are read only in standard mode, after users and local users,
                     // so both kinds of member can be checked against entries already built.
                     XmlNodeList nlLocalGroup = xeSpec.GetElementsByTagName(Resources.STR_XML_LOCALGROUP);
                     if (nlLocalGroup != null)
                     {
                         for (int i = 0; i < nlLocalGroup.Count; i++)
                         {
                             // Each local group element becomes one entry. Its description comes
                             // from the registered entry, not from the spec.
                             AccessRestriction arLocalGroup = new AccessRestriction(this);  // local user group restriction object
                             XmlElement xeLocalGroup = (XmlElement)nlLocalGroup.Item(i);
                             arLocalGroup.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOCALGROUP);
                             string strAttrId = xeLocalGroup.GetAttribute(Resources.STR_XML_ID);
                             // A missing id ends the method.
                             if (strAttrId == null || strAttrId == string.Empty)
                             {
                                 return;
                             }
                             arLocalGroup.Attributes.Add(Resources.STR_XML_ID, strAttrId);

							 XmlDocument xmldoc = new XmlDocument();
							 XmlElement xeAssignedRoles = xmldoc.CreateElement(Resources.STR_XML_ASSIGNEDROLES);
							 XmlElement xeUserMembers = xmldoc.CreateElement(Resources.STR_XML_USERMEMBERS);
							 XmlElement xeLocalUserMembers = xmldoc.CreateElement(Resources.STR_XML_LOCALUSERMEMBERS);

							 bool boolKind = false;	// Is there kind?
                             // Assigned roles, user members and local user members are all
                             // filtered against entries already in newAccessRestriction.
                             // References to ids not built in this run are dropped.
                             foreach (XmlElement xeUserAttribute in xeLocalGroup.ChildNodes)
                             {
                                 if (xeUserAttribute.Name == Resources.STR_XML_KIND)
                                 {
                                     arLocalGroup.Attributes.Add(Resources.STR_XML_KIND, xeUserAttribute.InnerText);
                                     boolKind = true;
                                 }
                                 if (xeUserAttribute.Name == Resources.STR_XML_ASSIGNEDROLE)
                                 {
                                     if (newAccessRestriction.Exists(ar =>
                                                                         ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
                                                                         && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE
                                                                         && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                                                         && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID)))
                                     {
                                         xeAssignedRoles.AppendChild((XmlElement)xmldoc.ImportNode(xeUserAttribute, true));
                                     }
                                 }

                                 if (xeUserAttribute.Name == Resources.STR_XML_USERMEMBER)
                                 {
                                     // User members are matched by their id attribute against user
                                     // entries, whose ids are numeric user ids. This includes
                                     // entries generated for group members above.
                                     if (newAccessRestriction.Exists(ar =>
                                                                         ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
                                                                         && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_USER
                                                                         && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                                                         && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID)))
                                     {
                                         xeUserMembers.AppendChild((XmlElement)xmldoc.ImportNode(xeUserAttribute, true));
                                     }
                                 }
                                 // Local user members whose id equals STR_ADMIN, STR_EVATICADMIN
                                 // or STR_MPSADMIN are skipped before the existence check.
                                 if (xeUserAttribute.Name == Resources.STR_XML_LOCALUSERMEMBER &&
                                     xeUserAttribute.GetAttribute(Resources.STR_XML_ID) != Resources.STR_ADMIN &&
                                     xeUserAttribute.GetAttribute(Resources.STR_XML_ID) != Resources.STR_EVATICADMIN &&
                                     xeUserAttribute.GetAttribute(Resources.STR_XML_ID) != Resources.STR_MPSADMIN)
                                 {
                                     if (newAccessRestriction.Exists(ar =>
                                                                         ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
                                                                         && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_LOCALUSER
                                                                         && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                                                         && ar.Attributes[Resources.STR_XML_ID] == xeUserAttribute.GetAttribute(Resources.STR_XML_ID)))
                                     {
                                         xeLocalUserMembers.AppendChild((XmlElement)xmldoc.ImportNode(xeUserAttribute, true));
                                     }
                                 }
                             }

                             // Add kind
                             if (!boolKind)
                             {
                                 // A local group without an explicit kind gets the group kind, and
                                 // like user groups it gets no default role.
                                 arLocalGroup.Attributes.Add(Resources.STR_XML_KIND, Resources.STR_XML_KIND_GROUP);
                             }
                             if (xeAssignedRoles.ChildNodes.Count != 0)
                                 arLocalGroup.Attributes.Add(Resources.STR_XML_ASSIGNEDROLES, xeAssignedRoles.OuterXml);

                             if (xeUserMembers.ChildNodes.Count != 0)
                                 arLocalGroup.Attributes.Add(Resources.STR_XML_USERMEMBERS, xeUserMembers.OuterXml);

                             if (xeLocalUserMembers.ChildNodes.Count != 0)
                                 arLocalGroup.Attributes.Add(Resources.STR_XML_LOCALUSERMEMBERS, xeLocalUserMembers.OuterXml);

                             // Check for DescriptionExistence
                             foreach (AccessRestriction arLocalGroupParams in registeredAccessRestriction)
                             {
                                 // Registered entries of other categories or ids are skipped. A
                                 // matching entry supplies the description when it has one, and
                                 // with Reregist set no description is added.
                                 if (arLocalGroupParams.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_LOCALGROUP 
                                     || arLocalGroupParams.Attributes[Resources.STR_XML_ID] != arLocalGroup.Attributes[Resources.STR_XML_ID])
                                 {
                                     continue;
                                 }

                                 // Add Description to arLocalGroup.Attributes.
                                 if (arLocalGroupParams.Attributes.ContainsKey(Resources.STR_XML_DESCRIPTION))
                                 {
                                    arLocalGroup.Attributes.Add(Resources.STR_XML_DESCRIPTION, arLocalGroupParams.Attributes[Resources.STR_XML_DESCRIPTION]);
                                 }
                             }

                             // The local group joins the list after all member filtering is done.
                             newAccessRestriction.Add(arLocalGroup);

                         }
                     }
                 }
                 // Add LDAP
                 if (OpenApiMode == Resources.STR_XML_STANDARD)
                 {
                     // LDAP setup is read only in standard mode, and only the first LDAP element
                     // of the spec is used.
                     XmlNodeList nlLdap = xeSpec.GetElementsByTagName(Resources.STR_XML_LDAPAUTHSETUP);
                     if (nlLdap != null)
                     {
                         if (nlLdap.Count > 0)
                         {
                             // A single entry holds the LDAP settings as plain text attributes and
                             // the accepted rules as one serialized rules element.
                             AccessRestriction arLdap = new AccessRestriction(this);
                             arLdap.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LDAPAUTHSETUP);
                             XmlDocument xmldoc = new XmlDocument();
                             XmlElement xeRules = xmldoc.CreateElement(Resources.STR_XML_RULES);

                             XmlElement ElementLdap = (XmlElement)nlLdap.Item(0);
                             // Each recognized child is copied by its name; any other child is
                             // ignored.
                             foreach (XmlElement el in ElementLdap.ChildNodes)
                             {
                                 if (el.Name == Resources.STR_XML_DISPLAYNAME)
                                 {
                                     arLdap.Attributes.Add(Resources.STR_XML_DISPLAYNAME, el.InnerText);
                                 }
                                 else if (el.Name == Resources.STR_XML_MAILADDRESS)
                                 {
                                     arLdap.Attributes.Add(Resources.STR_XML_MAILADDRESS, el.InnerText);
                                 }
                                 else if (el.Name == Resources.STR_XML_LANGUAGE)
                                 {
                                     arLdap.Attributes.Add(Resources.STR_XML_LANGUAGE, el.InnerText);
                                 }
                                 else if (el.Name == Resources.STR_XML_GROUP)
                                 {
                                     arLdap.Attributes.Add(Resources.STR_XML_GROUP, el.InnerText);
                                 }
                                 else if (el.Name == Resources.STR_XML_CARDINFO)
                                 {
                                     arLdap.Attributes.Add(Resources.STR_XML_CARDINFO, el.InnerText);
                                 }
                                 else if (el.Name == Resources.STR_XML_ASSIGNEDPIN)
                                 {
                                     arLdap.Attributes.Add(Resources.STR_XML_ASSIGNEDPIN, el.InnerText);
                                 }
                                 else if (el.Name == Resources.STR_XML_CACHEINFO)
                                 {
                                     arLdap.Attributes.Add(Resources.STR_XML_CACHEINFO, el.InnerText);
                                 }
                                 else if (el.Name == Resources.STR_XML_CACHEPERIOD)
                                 {
                                     arLdap.Attributes.Add(Resources.STR_XML_CACHEPERIOD, el.InnerText);
                                 }
                                 else if (el.Name == Resources.STR_XML_RULE)
                                 {
                                     // A rule is kept only if its first assigned-role descendant
                                     // names a role already in newAccessRestriction. A rule
                                     // without an assigned role is dropped.
                                     XmlNodeList nl = el.GetElementsByTagName(Resources.STR_XML_ASSIGNEDROLE);
                                     if (nl != null && nl.Count != 0)
                                     {
                                         XmlElement xeAssingedRole = (XmlElement)nl.Item(0);
                                         if (newAccessRestriction.Exists(ar =>
                                                                        ar.Attributes.ContainsKey(Resources.STR_XML_CATEGORY)
                                                                        && ar.Attributes[Resources.STR_XML_CATEGORY] == Resources.STR_XML_ROLE
                                                                        && ar.Attributes.ContainsKey(Resources.STR_XML_ID)
                                                                        && ar.Attributes[Resources.STR_XML_ID] == xeAssingedRole.GetAttribute(Resources.STR_XML_ID)))
                                         {
                                             // The whole rule element, not just its assigned role,
                                             // is copied into the rules document.
                                             xeRules.AppendChild((XmlElement)xmldoc.ImportNode(el, true));
                                         }
                                     }
                                 }
                             }
                             // The rules attribute is added even when no rule survived, so it may
                             // hold an empty rules element.
                             arLdap.Attributes.Add(Resources.STR_XML_RULES, xeRules.OuterXml);
                             newAccessRestriction.Add(arLdap);
                         }
                     }
                 }

                // Add attributes for PIN
                if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
                {
                    // PIN entries exist only in the non-support and legacy modes. Each one needs
                    // an id and child nodes, or the method ends.
                    XmlNodeList nlPin = xeSpec.GetElementsByTagName(Resources.STR_XML_PIN);
                    if (nlPin != null)
                    {
                        for (int i = 0; i < nlPin.Count; i++)
                        {
                            AccessRestriction arPin = new AccessRestriction(this);  // Pin object
                            XmlElement xePin = (XmlElement)nlPin.Item(i);
                            arPin.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_PIN);
                            string strPinId = xePin.GetAttribute(Resources.STR_XML_ID);
                            if (strPinId == null || strPinId == string.Empty)
                            {
                                return;
                            }
                            arPin.Attributes.Add(Resources.STR_XML_ID, strPinId);
                            if (xePin.ChildNodes == null || xePin.ChildNodes.Count == 0)
                            {
                                return;
                            }

                            List<AclRegistration> aclRestriction;
                            try
                            {
                                // The GetPinManager restriction list is fetched for each PIN
                                // element and drives the conversion of its children into
                                // attributes.
                                aclRestriction = GetPinManager().GetAclRestriction(true);
                            }
                            catch
                            {
                                return;
                            }

                            List<AclRegistration> Entry = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xePin, aclRestriction);
                            foreach (AclRegistration reg in Entry)
                            {
                                arPin.Attributes.Add(reg.GetName(), reg.GetValue());
                            }

                            newAccessRestriction.Add(arPin);
                        }
                    }
                }

                // Add attributes for Login
                if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
                {
                    // Login entries follow the same pattern as PINs, but their restriction list
                    // comes from GetCapmLoginManager.
                    XmlNodeList nlLogin = xeSpec.GetElementsByTagName(Resources.STR_XML_LOGIN);
                    if (nlLogin != null)
                    {
                        for (int i = 0; i < nlLogin.Count; i++)
                        {
                            AccessRestriction arLogin = new AccessRestriction(this);  // Login authentication object
                            XmlElement xeLogin = (XmlElement)nlLogin.Item(i);
                            arLogin.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_LOGIN);
                            string strLoginId = xeLogin.GetAttribute(Resources.STR_XML_ID);
                            if (strLoginId == null || strLoginId == string.Empty)
                            {
                                return;
                            }
                            arLogin.Attributes.Add(Resources.STR_XML_ID, strLoginId);
                            if (xeLogin.ChildNodes == null || xeLogin.ChildNodes.Count == 0)
                            {
                                return;
                            }

                            List<AclRegistration> aclRestriction;
                            try
                            {
                                aclRestriction = GetCapmLoginManager().GetAclRestriction(true);
                            }
                            catch
                            {
                                return;
                            }

                            List<AclRegistration> Entry = XmlUtility.GetInstance().ConvertXmlElementToAclRegistration(xeLogin, aclRestriction);
                            foreach (AclRegistration reg in Entry)
                            {
                                arLogin.Attributes.Add(reg.GetName(), reg.GetValue());
                            }

                            newAccessRestriction.Add(arLogin);
                        }
                    }
                }

                // Add attributes for Name and Password
                if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
                {
                    // Name/password entries take the password from the element text, and an empty
                    // text ends the method. They are added before name/PIN entries so the
                    // dependency check below can see them.
                    XmlNodeList nlNamePass = xeSpec.GetElementsByTagName(Resources.STR_XML_NAMEPASSWORD);
                    if (nlNamePass != null)
                    {
                        for (int i = 0; i < nlNamePass.Count; i++)
                        {
                            AccessRestriction arNamePass = new AccessRestriction(this);  // Name and password object
                            XmlElement xeNamePass = (XmlElement)nlNamePass.Item(i);
                            arNamePass.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_NAMEPASSWORD);
                            string strNamePassId = xeNamePass.GetAttribute(Resources.STR_XML_ID);
                            if (strNamePassId == null || strNamePassId == string.Empty)
                            {
                                return;
                            }
                            arNamePass.Attributes.Add(Resources.STR_XML_ID, strNamePassId);
                            if (xeNamePass.InnerText == null || xeNamePass.InnerText == string.Empty)
                            {
                                return;
                            }
                            arNamePass.Attributes.Add(Resources.STR_XML_PASSWORD, xeNamePass.InnerText);

                            newAccessRestriction.Add(arNamePass);
                        }
                    }
                }

                // Add attributes for Name and PIN
                if (OpenApiMode == Resources.STR_XML_NONSUPPORT || OpenApiMode == Resources.STR_XML_LEGACY)
                {
                    // Name/PIN entries take the PIN from the element text, and an empty text ends
                    // the method.
                    XmlNodeList nlNamePIN = xeSpec.GetElementsByTagName(Resources.STR_XML_NAMEPIN);
                    if (nlNamePIN != null)
                    {
                        for (int i = 0; i < nlNamePIN.Count; i++)
                        {
                            AccessRestriction arNamePIN = new AccessRestriction(this);  // Name and pin object
                            XmlElement xeNamePIN = (XmlElement)nlNamePIN.Item(i);
                            arNamePIN.Attributes.Add(Resources.STR_XML_CATEGORY, Resources.STR_XML_NAMEPIN);
                            string strNamePINId = xeNamePIN.GetAttribute(Resources.STR_XML_ID);
                            if (strNamePINId == null || strNamePINId == string.Empty)
                            {
                                return;
                            }
                            arNamePIN.Attributes.Add(Resources.STR_XML_ID, strNamePINId);
                            if (xeNamePIN.InnerText == null || xeNamePIN.InnerText == string.Empty)
                            {
                                return;
                            }
                            arNamePIN.Attributes.Add(Resources.STR_XML_PIN, xeNamePIN.InnerText);

                            // The entry is added first; registered data is then searched for a
                            // name/password pair with the same id.
                            newAccessRestriction.Add(arNamePIN);

                            // Check for password & pin dependency
                            foreach (AccessRestriction arTmpXml in registeredAccessRestriction)
                            {
                                // Only registered name/password entries with this name/PIN's id
                                // are considered.
                                if (arTmpXml.Attributes[Resources.STR_XML_CATEGORY] != Resources.STR_XML_NAMEPASSWORD ||
                                    arTmpXml.Attributes[Resources.STR_XML_ID] != arNamePIN.Attributes[Resources.STR_XML_ID])
                                {
                                    continue;
                                }

                                // Loop through the list to check if user to be modified is same as password.
                                bool boolPinExist = false;
                                // If the new list already holds an entry with the same category
                                // and id, taken from the spec, nothing more is done.
                                foreach (AccessRestriction arAccRestriction in newAccessRestriction)
                                {
                                    if (arTmpXml.Attributes[Resources.STR_XML_CATEGORY] == arAccRestriction.Attributes[Resources.STR_XML_CATEGORY] &&
                                       arTmpXml.Attributes[Resources.STR_XML_ID] == arAccRestriction.Attributes[Resources.STR_XML_ID])
                                    {
                                        boolPinExist = true;
                                        break;
                                    }
                                }

                                // Add unchanged user to newAccessRestriction
                                if (!boolPinExist)
                                {
                                    // Otherwise the registered name/password entry is cloned into
                                    // the new list so it is kept. For example, a spec with a
                                    // name/PIN entry of id 5 and no name/password entry, checked
                                    // against a registered name/password entry of id 5, ends with
                                    // that name/password entry copied over.
                                    newAccessRestriction.Add((AccessRestriction)arTmpXml.Clone());
                                }
                            }
                        }
                    }
                }

                // Add Web application function restriction
                GetCapmRestrictionFromSpecAndAdd(Resources.STR_XML_APPLICATION, xeSpec, newAccessRestriction);

                // Add document restriction
                GetCapmRestrictionFromSpecAndAdd(Resources.STR_XML_DOCUMENT, xeSpec, newAccessRestriction);

                // Add host restriction
                GetCapmRestrictionFromSpecAndAdd(Resources.STR_XML_HOST, xeSpec, newAccessRestriction);
            }

            // Check if user restriction was updated
            XmlUtility.GetInstance().CheckUpdateUserRestriction(newAccessRestriction, registeredAccessRestriction, AccessRestrictionList, UpdatePrintPolicyFlag, OpenApiMode);

            // Check if Web application restriction was updated
            XmlUtility.GetInstance().CheckUpdateRestriction(Resources.STR_XML_APPLICATION, newAccessRestriction, registeredAccessRestriction, AccessRestrictionList);

            // Check if document restriction was updated
            XmlUtility.GetInstance().CheckUpdateRestriction(Resources.STR_XML_DOCUMENT, newAccessRestriction, registeredAccessRestriction, AccessRestrictionList);

            // Check if host restriction was updated
            XmlUtility.GetInstance().CheckUpdateRestriction(Resources.STR_XML_HOST, newAccessRestriction, registeredAccessRestriction, AccessRestrictionList);

            // The device update runs after the four update checks. Each check receives the new
            // list, the registered list and AccessRestrictionList; the user check also gets
            // UpdatePrintPolicyFlag and OpenApiMode.
            UpdateUserOnDevice();

            // After the device update, results are written to the result document one category at
            // a time. Each SaveUser call gets the category, its container element name and the
            // registered entries, and passes false as its last argument.
            if (OpenApiMode == Resources.STR_XML_STANDARD)
            {
                SaveUser(Resources.STR_XML_ROLE, Resources.STR_XML_ROLES, xdacresult, xeResult, registeredAccessRestriction, false);
            }
            // Users are saved in every mode.
            SaveUser(Resources.STR_XML_USER, Resources.STR_XML_USERS, xdacresult, xeResult, registeredAccessRestriction, false);

            if (OpenApiMode == Resources.STR_XML_STANDARD)
            {
                SaveUser(Resources.STR_XML_LOCALUSER, Resources.STR_XML_LOCALUSERS, xdacresult, xeResult, registeredAccessRestriction, false);
            }

            // Standard mode saves user groups like the other categories; the other modes use
            // SaveUserGroup instead.
            if (OpenApiMode == Resources.STR_XML_STANDARD)
            {
                SaveUser(Resources.STR_XML_USERGROUP, Resources.STR_XML_USERGROUPS, xdacresult, xeResult, registeredAccessRestriction, false);
            }
            else
            {
                SaveUserGroup(xdacresult, xeResult, registeredAccessRestriction);
            }

            if (OpenApiMode == Resources.STR_XML_STANDARD)
            {
                SaveUser(Resources.STR_XML_LOCALGROUP, Resources.STR_XML_LOCALGROUPS, xdacresult, xeResult, registeredAccessRestriction, false); 
            }

            if (OpenApiMode == Resources.STR_XML_STANDARD)
            {
                // The LDAP setup uses the same name for the category and its container element.
                SaveUser(Resources.STR_XML_LDAPAUTHSETUP, Resources.STR_XML_LDAPAUTHSETUP, xdacresult, xeResult, registeredAccessRestriction, false);
            }
            // PINs, logins, name/PIN and name/password pairs and the three capability restrictions
            // are saved in every mode. In standard mode, however, no entries of the first four
            // kinds were built from the spec.
            SaveUser(Resources.STR_XML_PIN, Resources.STR_XML_PINS, xdacresult, xeResult, registeredAccessRestriction, false);
            SaveUser(Resources.STR_XML_LOGIN, Resources.STR_XML_LOGINS, xdacresult, xeResult, registeredAccessRestriction, false);
            SaveUser(Resources.STR_XML_NAMEPIN, Resources.STR_XML_NAMEPINS, xdacresult, xeResult, registeredAccessRestriction, false);
            SaveUser(Resources.STR_XML_NAMEPASSWORD, Resources.STR_XML_NAMEPASSWORDS, xdacresult, xeResult, registeredAccessRestriction, false);
            SaveUser(Resources.STR_XML_APPLICATION, Resources.STR_XML_APPLICATIONS, xdacresult, xeResult, registeredAccessRestriction, false);
            SaveUser(Resources.STR_XML_DOCUMENT, Resources.STR_XML_DOCUMENTS, xdacresult, xeResult, registeredAccessRestriction, false);
            SaveUser(Resources.STR_XML_HOST, Resources.STR_XML_HOSTS, xdacresult, xeResult, registeredAccessRestriction, false);
        }
    }
}
