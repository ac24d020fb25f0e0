/*
 * Holds the working state for one target printer during an access-control operation: the printer
 * and its ID, the restriction, role, user and group managers, the spec and result XML, and mode
 * values paired with update flags. The properties only read and write these fields, with no checks
 * or side effects, so keeping a value and its flag consistent is up to callers.
 * FilterSupportedPermission is the only logic. It builds a permissions element from a role spec,
 * optionally shaped by a list of supported permissions.
 */
using System.Xml;
using System.Threading;
using System.Collections.Generic;

using Ralmevex.Valronia.Biz.Common.Printer;
using Ralmevex.Valronia.Biz.SystemMonitor;
using Ralmevex.Valronia.Biz.User;
using Ralmevex.Valronia.Biz.Setting;
using Ralmevex.Valronia.Biz.JobAccount;

namespace Ralmevex.Valronia.Biz.AccessControl
{
	/// <summary>
	///		Para info du printer cible en cours d'operation.
	/// </summary>
	public partial class TargetPrinter
	{
		/// <summary>
		/// printerID has no setter in this class, so PrinterID returns whatever value this field is
		/// given elsewhere in the type.
		/// </summary>
		private int printerID;
		private IPrinter printer;
		private RestrictionManager pinManager;
		private RestrictionManager capmLoginManager;
		private RestrictionManager capmApplicationManager;
		private RestrictionManager capmDocumentManager;
		private RestrictionManager capmHostManager;
		private NamePinManager namePinManager;
		private RoleManager roleManager;
		private UserManager userManager;
		private GroupManager groupManager;
		/// <summary>
		/// spec and result are held by reference, so setting Spec or Result stores the caller's
		/// element and any later edits to it are seen here.
		/// </summary>
		private XmlElement spec;
		private XmlElement result;
		private string javersion;
		/// <summary>
		/// Several settings come as a value plus a bool flag: print policy, access-control mode,
		/// panel access control and panel auth method. This class stores both and never sets a flag
		/// itself.
		/// </summary>
		private string printPolicyStatus;
		private bool updatePrintPolicyFlag;
		private string accessControlMode;
		private bool updateAccessControlModeFlag;
		private string panelAccessControl;
		private string panelAuthMethod;
		private bool updatePanelAccessControlFlag;
		private bool updatePanelAuthMethodFlag;
		private string jobAccountMode;
		private string errorCode;
		private int operationCounter;
		private int connectMode;
		private AccessControlComponent component;
		private bool reregist;
		private bool checkLockCounter;
		/// <summary>
		/// Only a reference is kept, and nothing here starts, joins or checks the thread.
		/// </summary>
		private Thread thread;
		private string openApiMode;
		private bool acquiredOpenApiModeFlag;
		private bool permittedChangeOpenApiModeFlag;
		private string disabledPrintRoleName;
		private string getLatestKakinVersionError;
		private string devicePasswordMode;
		private bool applyExistPassword;

		#region プロパティ

		public int PrinterID
		{
			get
			{
				return this.printerID;
			}
		}

		/// <summary>
		/// Returns the stored printer reference, which may be null because no code here assigns it.
		/// </summary>
		public IPrinter GetPrinter()
		{
			return printer;
		}

		public XmlElement Spec
		{
			get
			{
				return spec;
			}
			set
			{
				spec = value;
			}
		}

		public XmlElement Result
		{
			get
			{
				return result;
			}
			set
			{
				result = value;
			}
		}

		public string Javersion
		{
			get
			{
				return javersion;
			}

			set
			{
				javersion = value;
			}
		}

		public int Venderid
		{
			get
			{
				return venderid;
			}

			set
			{
				venderid = value;
			}
		}

		public int Supportaccesscontrol
		{
			get
			{
				return supportaccesscontrol;
			}

			set
			{
				supportaccesscontrol = value;
			}
		}
		public List<AccessRestriction> AccessRestrictionList
		{
			get
			{
				return accessRestrictionList;
			}
		}
		public string PrintPolicyStatus
		{
			get
			{
				return printPolicyStatus;
			}

			set
			{
				printPolicyStatus = value;
			}
		}

		public bool UpdatePrintPolicyFlag
		{
			get
			{
				return updatePrintPolicyFlag;
			}

			set
			{
				updatePrintPolicyFlag = value;
			}
		}

		public string AccessControlMode
		{
			get
			{
				return accessControlMode;
			}

			set
			{
				accessControlMode = value;
			}
		}

		public bool UpdateAccessControlModeFlag
		{
			get
			{
				return updateAccessControlModeFlag;
			}

			set
			{
				updateAccessControlModeFlag = value;
			}
		}

		public string PanelAccessControl
		{
			get
			{
				return panelAccessControl;
			}

			set
			{
				panelAccessControl = value;
			}
		}

		public string PanelAuthMethod
		{
			get
			{
				return panelAuthMethod;
			}

			set
			{
				panelAuthMethod = value;
			}
		}

		public bool UpdatePanelAccessControlFlag
		{
			get
			{
				return updatePanelAccessControlFlag;
			}

			set
			{
				updatePanelAccessControlFlag = value;
			}
		}

		public bool UpdatePanelAuthMethodFlag
		{
			get
			{
				return updatePanelAuthMethodFlag;
			}

			set
			{
				updatePanelAuthMethodFlag = value;
			}
		}

		public string JobAccountMode
		{
			get
			{
				return jobAccountMode;
			}

			set
			{
				jobAccountMode = value;
			}
		}

		public string ErrorCode
		{
			get
			{
				return errorCode;
			}
			set
			{
				errorCode = value;
			}
		}
		public int OperationCounter
		{
			get
			{
				return operationCounter;
			}
			set
			{
				operationCounter = value;
			}
		}
		public int ConnectMode
		{
			get
			{
				return connectMode;
			}
			set
			{
				connectMode = value;
			}
		}
		public AccessControlComponent Component
		{
			get
			{
				return component;
			}
			set
			{
				component = value;
			}
		}

		public Thread Thread
		{
			get
			{
				return thread;
			}
			set
			{
				thread = value;
			}
		}

		public bool Reregist
		{
			get
			{
				return this.reregist;
			}
			set
			{
				this.reregist = value;
			}
		}

		public bool CheckLockCounter
		{
			get
			{
				return this.checkLockCounter;
			}
			set
			{
				this.checkLockCounter = value;
			}
		}

		public Dictionary<string,string> WriteDBData
		{
			get
			{
				return writeDBData;
			}
		}

		public string OpenApiMode
		{
			get
			{
				return openApiMode;
			}

			set
			{
				openApiMode = value;
			}
		}

		public bool AcquiredOpenApiModeFlag
		{
			get
			{
				return acquiredOpenApiModeFlag;
			}

			set
			{
				acquiredOpenApiModeFlag = value;
			}
		}

		public bool PermittedChangeOpenApiModeFlag
		{
			get
			{
				return permittedChangeOpenApiModeFlag;
			}

			set
			{
				permittedChangeOpenApiModeFlag = value;
			}
		}

		public string DisabledPrintRoleName
		{
			get
			{
				return disabledPrintRoleName;
			}

			set
			{
				disabledPrintRoleName = value;
			}
		}

		public string GetLatestKakinVersionError
		{
			get
			{
				return getLatestKakinVersionError;
			}

			set
			{
				getLatestKakinVersionError = value;
			}
		}

		public string DevicePasswordMode
		{
			get
			{
				return devicePasswordMode;
			}

			set
			{
				devicePasswordMode = value;
			}
		}

		public bool ApplyExistPassword
		{
			get
			{
				return applyExistPassword;
			}

			set
			{
				applyExistPassword = value;
			}
		}
		#endregion
		/// <summary>
		/// Selects permissions from the specified role specification which contain in the specified list of permission.
		/// </summary>
		/// <param name="xeRoleSpec">Specification of role.</param>
		/// <param name="xeSupportedPermissions">List of permission that selected items must contain.
		/// If null, all items of specification of role will return.</param>
		public XmlElement FilterSupportedPermission(XmlElement xeRoleSpec, XmlElement xeSupportedPermissions)
		{
			// A fresh document is made on every call, so the returned element belongs to neither
			// input document. A caller appending it into another document must import it first.
			XmlDocument doc = new XmlDocument();
			XmlElement xe = doc.CreateElement(Properties.Resources.STR_XML_PERMISSIONS);
			// With a supported list, the output follows that list's order and has exactly one
			// permission element per supported entry, whether or not the role mentions it.
			if (xeSupportedPermissions != null)
			{
				// The foreach casts each child to XmlElement, so every child node of the supported
				// list and of the role spec must be an element, or the loop throws.
				foreach (XmlElement xeSupportedPermission in xeSupportedPermissions.ChildNodes)
				{
					bool found = false;
					if (xeRoleSpec != null)
					{
						foreach (XmlElement xeRolePermission in xeRoleSpec.ChildNodes)
						{
							// Matching uses only the id attribute, and only role children with the
							// permission element name are considered. The first match wins, so a
							// later duplicate id in the role spec is ignored.
							if (xeRolePermission.Name == Properties.Resources.STR_XML_PERMISSION
								&& xeSupportedPermission.GetAttribute(Properties.Resources.STR_XML_ID) == xeRolePermission.GetAttribute(Properties.Resources.STR_XML_ID))
							{
								// Deep import copies the role's own permission element, including
								// its text, into the new document. Example: with supported ids A
								// and B and a role that lists only A, A is copied from the role
								// and B is created below.
								xe.AppendChild(doc.ImportNode(xeRolePermission, true));
								found = true;
								break;
							}
						}
					}
					// A supported permission absent from the role, or every supported entry when
					// the role spec is null, gets a new element carrying the same id and the allow
					// value as its text.
					if (!found)
					{
						XmlElement xePermission = doc.CreateElement(Properties.Resources.STR_XML_PERMISSION);
						xePermission.SetAttribute(Properties.Resources.STR_XML_ID, xeSupportedPermission.GetAttribute(Properties.Resources.STR_XML_ID));
						xePermission.InnerText = Properties.Resources.STR_XML_ALLOW;
						xe.AppendChild(xePermission);
					}
				}
			}
			else if (xeRoleSpec != null)
			{
				// Without a supported list, every permission child of the role is copied in its
				// own order and other children are skipped. If both inputs are null, an empty
				// permissions element is returned.
				foreach (XmlElement xeRolePermission in xeRoleSpec.ChildNodes)
				{
					if (xeRolePermission.Name == Properties.Resources.STR_XML_PERMISSION)
					{
						xe.AppendChild(doc.ImportNode(xeRolePermission, true));
					}
				}
			}
			return xe;
		}
	}
}
