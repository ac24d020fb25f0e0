/*
 * Merges an exported set of XML tables from the import folder with the current tables and writes
 * the results to the merge folder. DoImport runs one step per table in a fixed order. Each step
 * finds its files by name with the _X.xml suffix removed and matches import rows to current rows
 * by name, PIN, MAC, time or id. It rewrites matched ids to the current id behind a temporary _S
 * marker, then saves. Rejected users and groups collect in shared report documents that DoImport
 * returns. The DoSynch methods add missing users, groups and printers through components, and
 * DoRefresh reports unreachable printers through a refresh callback.
 */
namespace Ralmevex.Valronia.Biz.Service.Action
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Ralmevex.Valronia.Biz.Common.Action;
    using Ralmevex.Valronia.Biz.Common.Printer;
    using Ralmevex.Valronia.Biz.Common.Setting;
    using Ralmevex.Valronia.Biz.Common.User;
    using Ralmevex.Valronia.Biz.Printer;
    using Ralmevex.Valronia.Biz.User;

    /// <summary>
    /// Db document import.
    /// </summary>
    public class DoImportDB
    {
        /// <summary>
        /// Import directory path.
        /// </summary>
        private readonly string importDir;

        /// <summary>
        /// Current import directory path.
        /// </summary>
        private readonly string currentDir;

        /// <summary>
        /// Synch import directory path.
        /// </summary>
        private readonly string synchDir;

        /// <summary>
        /// Merge import directory path.
        /// </summary>
        private readonly string mergeDir;

        /// <summary>
        /// Import document paths.
        /// </summary>
        private readonly List<string> importFiles;

        /// <summary>
        /// Current import document path.
        /// </summary>
        private readonly List<string> currentFiles;

        /// <summary>
        /// Synch import document path.
        /// </summary>
        private List<string> synchFiles;

        /// <summary>
        /// Merge document paths.
        /// </summary>
        private List<string> mergeFiles;

        /// <summary>
        /// Import error messages.
        /// </summary>
        private Dictionary<string, string> errorMessage;

        /// <summary>
        /// Printer Xml.
        /// </summary>
        private XmlDocument printerDocumentXml;

        /// <summary>
        /// UsbAgent Printer Xml.
        /// </summary>
        public XmlDocument usbAgentPrinterDocumentXml;

        /// <summary>
        /// User Xml.
        /// </summary>
        private XmlDocument userDocumentXml;

        /// <summary>
        /// User group Xml.
        /// </summary>
        private XmlDocument usergroupDocumentXml;

        /// <summary>
        /// Printer list.
        /// </summary>
        private List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> printerList;

        /// <summary>
        /// Refresh finished flag.
        /// </summary>
        private bool flag;

        /// <summary>
        /// Version string taken from the user helper during DoImport_UserTable. DoImport_Inform
        /// compares it with 1.0.15 to decide whether to encrypt the SmtpPassword setting, so it
        /// stays null until the user step has run.
        /// </summary>
        private string importDBVer;
        /// <summary>
        /// Set with importDBVer from the helper's FindDBVersion. When it is false, DoImport_Inform
        /// encrypts the SmtpPassword value without looking at the version at all.
        /// </summary>
        private bool isDBVer;
        /// <summary>
        /// Serialises the Add calls that GroupSinglePrinterHandler makes on printerList while the
        /// group refresh reports printers.
        /// </summary>
        private readonly object myLock = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="DoImportDB" /> class.
        /// </summary>
        /// <param name="importDir">Import folder.</param>
        /// <param name="currentDir">Current folder.</param>
        /// <param name="synchDir">Synch folder.</param>
        /// <param name="mergeDir">Merge folder.</param>
        public DoImportDB(string importDir, string currentDir, string synchDir, string mergeDir)
        {
            // The four folders are stored as given. Only importDir and currentDir are listed here,
            // so both must exist when the object is built, or Directory.GetFiles throws.
            this.importDir = importDir;
            this.currentDir = currentDir;
            this.synchDir = synchDir;
            this.mergeDir = mergeDir;
            // DoRefresh polls this flag. GroupSinglePrinterHandler sets it once its final call has
            // finished building printerDocumentXml.
            this.flag = false;
            // Both lists are snapshots of the .xml paths present now. Later steps save files back
            // into importDir under fixed names such as UserInfo_X.xml. When an import file already
            // has that name, later Find calls return the same path and so read the rewritten
            // content.
            this.importFiles = Directory.GetFiles(this.importDir, "*.xml").ToList();
            this.currentFiles = Directory.GetFiles(this.currentDir, "*.xml").ToList();
            // DoImport adds the keys user and userGroup to this dictionary with Add. DoImport can
            // therefore complete only once per instance; a second call throws ArgumentException on
            // the duplicate key.
            this.errorMessage = new Dictionary<string, string>();
            // These documents start empty and gain content only when a step has something to
            // report. An empty document serialises to an empty string.
            this.printerDocumentXml = new XmlDocument();
            this.userDocumentXml = new XmlDocument();
            this.usergroupDocumentXml = new XmlDocument();
            this.usbAgentPrinterDocumentXml = new XmlDocument();
            // Filled by GroupSinglePrinterHandler during DoRefresh and read again when either
            // printers XML result is built.
            this.printerList = new List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter>();
        }

        /// <summary>
        /// Do import.
        /// </summary>
        /// <returns>Import document errow message.</returns>
        public Dictionary<string, string> DoImport()
        {
            // The synch folder is listed at call time rather than in the constructor. The table
            // steps therefore see whatever .xml files are in synchDir when the import starts.
            this.synchFiles = Directory.GetFiles(this.synchDir, "*.xml").ToList();

            // Order matters: the user step sets importDBVer and isDBVer, which DoImport_Inform
            // reads later. The printer step saves its helpers' files into mergeDir before
            // DoImport_Inform lists that folder. Exceptions from the user, group, printer, setting
            // and inform steps leave DoImport without a result. The scheduler, login log, cost and
            // mail template steps catch their own failures.
            this.DoImport_UserTable();
            this.DoImport_UserGroupTable();
            this.DoImport_PrinterTable();
            this.DoImport_SystemSetting();
            this.DoImport_Inform();
            this.DoImport_SchedulerTable();
            this.DoImport_LoginLog();
            this.DoImport_Kakingaku();
            this.DoImport_Mailtemplate();

            // Each value is the serialised report of rejected rows, or an empty string when none
            // was rejected. A rejected user carries userId, pin, name and reason; a rejected group
            // carries userGroupId, name and reason.
            this.errorMessage.Add("user", this.userDocumentXml.OuterXml);
            this.errorMessage.Add("userGroup", this.usergroupDocumentXml.OuterXml);
            return this.errorMessage;
        }

        /// <summary>
        /// Collects the system's printers, refreshes them as one group and returns a dictionary
        /// whose single key is printer. Its value lists, as XML, the printers whose status is
        /// CantConnection. The group's callback fills printerList and then builds
        /// printerDocumentXml, and this method blocks until that callback sets flag. Any exception
        /// on the way returns the list built by getResultXML instead.
        /// </summary>
        public Dictionary<string, string> DoRefresh()
        {
            // Declared before the try so the catch can pass on whatever was fetched. It is still
            // null if the factory call fails.
            List<Ralmevex.Valronia.Biz.Common.Printer.IPrinter> synchPrinterList = null;

            try
            {
                // The printer component comes from the factory singleton. A failure here, before
                // any printer is fetched, goes straight to the fallback in the catch.
                Ralmevex.Valronia.Biz.Common.Printer.IPrinterComponent component = ((Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory)Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance()).GetComponent();
                try
                {
                    // Printers are read from the database first. If that throws, the component's
                    // own printer list is used instead.
                    synchPrinterList = component.SynchAllPrinterFromDB();
                }
                catch
                {
                    synchPrinterList = component.GetAllPrinters().GetPrinters();
                }
                // A fresh group holds exactly the printers just fetched, each with its OpenAPI
                // mode refreshed before it is added.
                IPrinterGroup group = new PrinterGroup();

                foreach (IPrinter printer in synchPrinterList)
                {
                    printer.RefreshOpenAPIMode();
                    group.GetPrinters().Add(printer);
                }
                // Refresh receives the handler as a callback. Calls with a printer add it to
                // printerList, and the call with a null printer builds printerDocumentXml and sets
                // flag.
                group.Refresh(this.GroupSinglePrinterHandler);

                // Blocks the caller, checking every 100 ms, and returns only after the
                // null-printer callback has set flag.
                while (!this.flag)
                {
                    System.Threading.Thread.Sleep(100);
                }

                // The value is the document built by the handler. It is an empty string when no
                // recorded printer had the CantConnection status.
                return new Dictionary<string, string> { { "printer", this.printerDocumentXml.OuterXml } };
            }
            catch
            {
                // Fallback result: every printer recorded in printerList so far, without the
                // status filter, with names filled in from the Discovery file.
                return new Dictionary<string, string> { { "printer", getResultXML(synchPrinterList) } };
            }
        }

        /// <summary>
        /// Callback for the group refresh. A non-null printer is only recorded. The null call loads
        /// the Discovery merge file and writes an entry to printerDocumentXml for each recorded
        /// printer whose status is CantConnection. It calls Save on every other recorded printer,
        /// and finally sets flag to release DoRefresh.
        /// </summary>
        private void GroupSinglePrinterHandler(IPrinterGroup group, IPrinter printer)
        {
            if (printer != null)
            {
                lock (myLock)
                {
                    this.printerList.Add(printer);
                }

                return;
            }

            // The Discovery table is looked up in mergeDir. If no file matches, doc stays empty,
            // SelectNodes finds no rows and each printer keeps its own Name.
            XmlDocument doc = new XmlDocument();
            string[] files = Directory.GetFiles(this.mergeDir, "*.xml");
            foreach (var file in files)
            {
                // The pattern removes the _X.xml suffix, so Discovery_X.xml reduces to Discovery
                // and matches, while Discovery.xml stays Discovery.xml and does not. Only the
                // first matching file is loaded, because of the break.
                if (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Discovery")
                {
                    // A load error is swallowed here rather than stopping the handler before flag
                    // is set.
                    try
                    {
                        doc.Load(file);
                    }
                    catch
                    {
                    }

                    break;
                }
            }

            // The root is created once and re-appended after each printer entry. AppendChild first
            // detaches a node already in the tree, so the document ends with one printers element.
            // When no printer is unreachable, nothing is appended and the document stays empty.
            XmlElement rootXml = this.printerDocumentXml.CreateElement("printers");

            foreach (IPrinter onlinePrinter in this.printerList)
            {
                // Only the exact status text CantConnection is reported. Every other recorded
                // printer is saved instead and does not appear in the XML.
                if ("CantConnection" == onlinePrinter.GetConnectStatus())
                {
                    int printerID = onlinePrinter.GetPrinterID();
                    var printerName = onlinePrinter.GetProperty("Name");

                    // Each printer is looked up by PrinterId among the Discovery rows by comparing
                    // text with printerID.ToString(); for example, id 7 matches a PrinterId node
                    // reading 7.
                    XmlNodeList nodelist = doc.SelectNodes("/Discovery/Discovery");
                    foreach (XmlNode node in nodelist)
                    {
                        if (node.SelectSingleNode("PrinterId") != null && node.SelectSingleNode("PrinterId").InnerText == printerID.ToString())
                        {
                            // A name from Discovery is used only when the printer's own Name is
                            // null or an empty string.
                            if (node.SelectSingleNode("Name") != null && (printerName == null || string.IsNullOrEmpty(printerName.ToString())))
                            {
                                // The break stops at the first Discovery row that supplies a name.
                                // Rows with a matching id but no Name node are passed over, as are
                                // rows checked while the printer already has a name.
                                printerName = node.SelectSingleNode("Name").InnerText;
                                break;
                            }
                        }
                    }

                    var printerIP = onlinePrinter.GetProperty("IP");
                    XmlElement printerXml = this.printerDocumentXml.CreateElement("printer");
                    XmlElement nameXml = this.printerDocumentXml.CreateElement("name");
                    // A name still null after the lookup is written as an empty name element
                    // rather than being left out.
                    nameXml.InnerText = printerName == null ? string.Empty : printerName.ToString();
                    XmlElement idXml = this.printerDocumentXml.CreateElement("printerid");
                    idXml.InnerText = printerID.ToString();
                    XmlElement ipXml = this.printerDocumentXml.CreateElement("ip");
                    ipXml.InnerText = printerIP.ToString();
                    // Children are written in the order printerid, name, ip, which is the shape
                    // DoRefresh returns.
                    printerXml.AppendChild(idXml);
                    printerXml.AppendChild(nameXml);
                    printerXml.AppendChild(ipXml);
                    rootXml.AppendChild(printerXml);
                    this.printerDocumentXml.AppendChild(rootXml);
                }
                else
                {
                    // Printers with any status other than CantConnection are persisted through
                    // their own Save call.
                    onlinePrinter.Save();
                }
            }

            // Set last, after the document is complete, so DoRefresh reads printerDocumentXml only
            // once it is fully built.
            this.flag = true;
        }

        /// <summary>
        /// Builds the fallback printers XML for DoRefresh from printerList. It applies the same
        /// Discovery name lookup as the handler, but without the CantConnection filter and without
        /// calling Save. It writes into the shared printerDocumentXml and returns its serialised
        /// form.
        /// </summary>
        private string getResultXML(List<IPrinter> printers)
        {
            // The root is created before the Discovery file is read but joins the document only
            // with the first printer entry. When printerList is empty, the result is an empty
            // string.
            XmlElement rootXml = this.printerDocumentXml.CreateElement("printers");
            XmlDocument doc = new XmlDocument();
            string[] files = Directory.GetFiles(this.mergeDir, "*.xml");

            foreach (var file in files)
            {
                if (Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "Discovery")
                {
                    try
                    {
                        doc.Load(file);
                    }
                    catch {

                    }
                    break;
                }
            }

            // Every printer recorded so far is listed, whatever its connection status.
            foreach (IPrinter onlinePrinter in printerList)
            {
                int printerID = onlinePrinter.GetPrinterID();
                var printerName = onlinePrinter.GetProperty("Name");

                XmlNodeList nodelist = doc.SelectNodes("/Discovery/Discovery");
                foreach (XmlNode node in nodelist)
                {
                    if (node.SelectSingleNode("PrinterId") != null && node.SelectSingleNode("PrinterId").InnerText == printerID.ToString())
                    {
                        if (node.SelectSingleNode("Name") != null && (printerName == null || string.IsNullOrEmpty(printerName.ToString())))
                        {
                            printerName = node.SelectSingleNode("Name").InnerText;
                            break;
                        }
                    }
                }

                var printerIP = onlinePrinter.GetProperty("IP");
                XmlElement printerXml = this.printerDocumentXml.CreateElement("printer");
                XmlElement nameXml = this.printerDocumentXml.CreateElement("name");
                nameXml.InnerText = printerName == null ? string.Empty : printerName.ToString();
                XmlElement idXml = this.printerDocumentXml.CreateElement("printerid");
                idXml.InnerText = printerID.ToString();
                XmlElement ipXml = this.printerDocumentXml.CreateElement("ip");
                ipXml.InnerText = printerIP.ToString();
                printerXml.AppendChild(idXml);
                printerXml.AppendChild(nameXml);
                printerXml.AppendChild(ipXml);
                rootXml.AppendChild(printerXml);
                this.printerDocumentXml.AppendChild(rootXml);
            }
            return this.printerDocumentXml.OuterXml;

        }
        /// <summary>
        /// Do synch user table.
        /// </summary>
        public void DoSynch_UserTable()
        {
            // Import user document.
            string importUserInfoFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserInfo");
            // Reads the import folder's UserInfo, UserSetting and LoginAccountInfo tables and the
            // current folder's UserInfo and UserSetting tables; Load receives whatever Find
            // returns, so each must be found. Each import user whose name and PIN are not already
            // taken is created through the user component. Users whose names exceed 32 characters
            // are reported in userDocumentXml instead.
            XmlDocument importUserInfoDocument = new XmlDocument();
            importUserInfoDocument.Load(importUserInfoFile);
            XmlNodeList importUserInfoNodes = importUserInfoDocument.SelectNodes("/UserInfo/UserInfo");

            // Synch user document.
            string synchUserInfoFile = this.currentFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserInfo");
            XmlDocument synchUserInfoDocument = new XmlDocument();
            synchUserInfoDocument.Load(synchUserInfoFile);
            // The current folder's documents are only read, never changed, by this method. Users
            // created here are tracked in copyUsers so later rows can see them.
            XmlNodeList synchUserInfoNodes = synchUserInfoDocument.SelectNodes("/UserInfo/UserInfo");

            // Import setting document.
            string importUserSettingFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserSetting");
            XmlDocument importUserSettingDocument = new XmlDocument();
            importUserSettingDocument.Load(importUserSettingFile);
            XmlNodeList importUserSettingNodes = importUserSettingDocument.SelectNodes("/UserSetting/UserSetting");

            // Synch setting document.
            string synchUserSettingFile = this.currentFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserSetting");
            XmlDocument synchUserSettingDocument = new XmlDocument();
            synchUserSettingDocument.Load(synchUserSettingFile);
            XmlNodeList synchUserSettingNodes = synchUserSettingDocument.SelectNodes("/UserSetting/UserSetting");


            // Import Login Account Info
            string importLoginAccountInfoFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "LoginAccountInfo");
            XmlDocument importLoginAccountInfoDocument = new XmlDocument();
            importLoginAccountInfoDocument.Load(importLoginAccountInfoFile);
            XmlNodeList importLoginAccountNodes = importLoginAccountInfoDocument.SelectNodes("/LoginAccountInfo/LoginAccountInfo");



            // copyUsers records each user created in this run as a user element with userName,
            // userType and userPIN. A later import row with the same name or PIN is then treated
            // as already present.
            XmlDocument copyUsers = new XmlDocument();
            XmlElement UsersElement = copyUsers.CreateElement("users");
            // Compare id and name in temp file             
            foreach (XmlElement importUserInfoNode in importUserInfoNodes)
            {
                bool isMatch = false;
                string importUserInfoNodeAccountType = string.Empty;
                string importUserInfoNodeDisplayname = string.Empty;
                string importUserInfoNodeEmail = string.Empty;
                string userPIN = string.Empty;
                string importUserInfoNodeAuthIdentity = string.Empty;
                string importUserInfoNodeAuthKey = string.Empty;
                string importUserInfoNodeLanguageCode = string.Empty;
                string importUserInfoNodeCardInfo = string.Empty;
                string importUserInfoNodeUserName2 = string.Empty;
                string userType = string.Empty;
                string userId = string.Empty;

                XmlNode importUserInfoNodeUserNameNode = importUserInfoNode.SelectSingleNode("UserName");
                // The trimmed name is used for the length check, every comparison and the created
                // account alike.
                if (importUserInfoNodeUserNameNode != null) { importUserInfoNodeUserName2 = importUserInfoNodeUserNameNode.InnerText.Trim(); }


                // Names longer than 32 characters, for example one of 33, are not created. A user
                // entry with the reason code 0801643 goes into userDocumentXml and the loop moves
                // to the next row.
                if (importUserInfoNodeUserName2.Length > 32)
                {
                    // The first report creates the users root, and the else branch adds to the
                    // existing one. Both take the PIN from the import UserSetting rows whose
                    // SettingKey equals the user's UserId.
                    if (this.userDocumentXml.SelectSingleNode("users") == null)
                    {
                        XmlElement rootXml = this.userDocumentXml.CreateElement("users");
                        XmlElement importUserInfoNodeUserIDXml = this.userDocumentXml.CreateElement("userId");
                        // The UserId of a too-long user is read directly, so each such row needs a
                        // UserId node.
                        importUserInfoNodeUserIDXml.InnerText = importUserInfoNode.SelectSingleNode("UserId").InnerText.Trim();
                        string importUserInfoNodeUserPINNode = string.Empty;
                        foreach (XmlElement setting in importUserSettingNodes)
                        {
                            // There is no break here, so when several settings share the key, the
                            // last one's Pin is reported.
                            if (setting.SelectSingleNode("SettingKey").InnerText.Trim() == importUserInfoNode.SelectSingleNode("UserId").InnerText.Trim())
                            {
                                importUserInfoNodeUserPINNode = setting.SelectSingleNode("Pin").InnerText.Trim();
                            }
                        }
                        XmlElement userXml = this.userDocumentXml.CreateElement("user");
                        XmlElement importUserInfoNodeUserPINXml = this.userDocumentXml.CreateElement("pin");
                        importUserInfoNodeUserPINXml.InnerText = importUserInfoNodeUserPINNode;
                        XmlElement importUserInfoNodeUserNameXml = this.userDocumentXml.CreateElement("name");
                        importUserInfoNodeUserNameXml.InnerText = importUserInfoNodeUserName2;
                        XmlElement reasonXml = this.userDocumentXml.CreateElement("reason");
                        reasonXml.InnerText = "0801643";
                        userXml.AppendChild(importUserInfoNodeUserIDXml);
                        userXml.AppendChild(importUserInfoNodeUserPINXml);
                        userXml.AppendChild(importUserInfoNodeUserNameXml);
                        userXml.AppendChild(reasonXml);
                        rootXml.AppendChild(userXml);
                        // On the first report the document has no content yet, so the new root
                        // becomes its document element.
                        if (string.IsNullOrEmpty(this.userDocumentXml.InnerText))
                        {
                            this.userDocumentXml.AppendChild(rootXml);
                        }
                        else
                        {
                            this.userDocumentXml.LastChild.AppendChild(userXml);
                        }
                    }
                    else
                    {
                        XmlNode rootNode = this.userDocumentXml.SelectSingleNode("users");
                        XmlElement importUserInfoNodeUserIDXml = this.userDocumentXml.CreateElement("userId");
                        importUserInfoNodeUserIDXml.InnerText = importUserInfoNode.SelectSingleNode("UserId").InnerText.Trim();
                        string importUserInfoNodeUserPINNode = string.Empty;
                        foreach (XmlElement setting in importUserSettingNodes)
                        {
                            if (setting.SelectSingleNode("SettingKey").InnerText.Trim() == importUserInfoNode.SelectSingleNode("UserId").InnerText.Trim())
                            {
                                importUserInfoNodeUserPINNode = setting.SelectSingleNode("Pin").InnerText.Trim();
                            }
                        }
                        XmlElement userXml = this.userDocumentXml.CreateElement("user");
                        XmlElement importUserInfoNodeUserPINXml = this.userDocumentXml.CreateElement("pin");
                        importUserInfoNodeUserPINXml.InnerText = importUserInfoNodeUserPINNode;
                        XmlElement importUserInfoNodeUserNameXml = this.userDocumentXml.CreateElement("name");
                        importUserInfoNodeUserNameXml.InnerText = importUserInfoNodeUserName2;
                        XmlElement reasonXml = this.userDocumentXml.CreateElement("reason");
                        reasonXml.InnerText = "0801643";
                        userXml.AppendChild(importUserInfoNodeUserIDXml);
                        userXml.AppendChild(importUserInfoNodeUserPINXml);
                        userXml.AppendChild(importUserInfoNodeUserNameXml);
                        userXml.AppendChild(reasonXml);
                        rootNode.AppendChild(userXml);
                        if (string.IsNullOrEmpty(this.userDocumentXml.InnerText))
                        {
                            this.userDocumentXml.AppendChild(rootNode);
                        }
                        else
                        {
                            this.userDocumentXml.LastChild.AppendChild(userXml);
                        }
                    }

                    continue;
                }

                // UserKind gives the account source (LocalUser or ADUser); UserType gives the role
                // that the switch further down uses.
                XmlNode importUserInfoNodeUserType = importUserInfoNode.SelectSingleNode("UserKind");
                if (importUserInfoNodeUserType != null) { userType = importUserInfoNodeUserType.InnerText.Trim(); }

                XmlNode importUserInfoNodeUserType2 = importUserInfoNode.SelectSingleNode("UserType");
                if (importUserInfoNodeUserType2 != null) { importUserInfoNodeAccountType = importUserInfoNodeUserType2.InnerText.Trim(); }

                XmlNode importUserInfoNodeDisplayNameNode = importUserInfoNode.SelectSingleNode("displayname");
                if (importUserInfoNodeDisplayNameNode != null) { importUserInfoNodeDisplayname = importUserInfoNodeDisplayNameNode.InnerText.Trim(); }

                XmlNode importUserInfoNodeEmailNode = importUserInfoNode.SelectSingleNode("email");
                if (importUserInfoNodeEmailNode != null) { importUserInfoNodeEmail = importUserInfoNodeEmailNode.InnerText.Trim(); }

                // Taken before this row is handled, so it lists only users created for earlier
                // rows.
                XmlNodeList copyUsersList = copyUsers.SelectNodes("/users/user");

                // A row without a UserKind value is treated as LocalUser. The value is written
                // into the import document, and UserInfo_X.xml in importDir is saved once for each
                // such row.
                if (string.IsNullOrEmpty(userType))
                {
                    userType = "LocalUser";
                    if (importUserInfoNodeUserType == null)
                    {
                        importUserInfoNodeUserType = importUserInfoDocument.CreateElement("UserKind");
                        importUserInfoNode.AppendChild(importUserInfoNodeUserType);
                    }
                    importUserInfoNodeUserType.InnerText = "LocalUser";
                    importUserInfoDocument.Save(System.IO.Path.Combine(this.importDir, "UserInfo_X.xml"));
                }

                // First duplicate check: a current user with the same trimmed, non-empty UserName
                // counts as a match. Names compare with ordinal equality, so a difference in
                // letter case makes a different user.
                foreach (XmlElement synchUserInfoNode in synchUserInfoNodes)
                {
                    XmlNode synchUserInfoNodeNameNode = synchUserInfoNode.SelectSingleNode("UserName");
                    if (synchUserInfoNodeNameNode != null)
                    {
                        string synchUserInfoNodeUserName = synchUserInfoNodeNameNode.InnerText;
                        if (importUserInfoNodeUserName2.Trim() == synchUserInfoNodeUserName.Trim() && !string.IsNullOrEmpty(synchUserInfoNodeUserName))
                        {
                            isMatch = true;
                            break;
                        }
                    }
                }
                // Second check, against users created earlier in this run, read through their
                // userName child.
                if (!isMatch && copyUsersList.Count > 0)
                {
                    foreach (XmlElement synchUserInfoNode in copyUsersList)
                    {
                        XmlNode synchUserInfoNodeNameNode = synchUserInfoNode.SelectSingleNode("userName");
                        if (synchUserInfoNodeNameNode != null)
                        {
                            string synchUserInfoNodeUserName = synchUserInfoNodeNameNode.InnerText;
                            if (importUserInfoNodeUserName2.Trim() == synchUserInfoNodeUserName.Trim() && !string.IsNullOrEmpty(synchUserInfoNodeUserName))
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }
                }


                // Only rows with a new name get this far. Their login account and setting data are
                // gathered here and their PIN is checked for clashes.
                if (!isMatch)
                {
                    // UserId is required on rows that reach this point; it keys both the login
                    // account lookup and the setting lookup.
                    userId = importUserInfoNode.SelectSingleNode("UserId").InnerText.Trim();

                    // AuthIdentity and AuthKey come from the LoginAccountInfo row with the same
                    // UserId. Without a break the last such row wins, and with no such row both
                    // stay empty.
                    foreach (XmlElement importLoginAccountNode in importLoginAccountNodes)
                    {
                        if (importLoginAccountNode.SelectSingleNode("UserId").InnerText.Trim() == userId)
                        {
                            XmlNode importUserInfoNodeAuthIdentityNode = importLoginAccountNode.SelectSingleNode("AuthIdentity");
                            if (importUserInfoNodeAuthIdentityNode != null) { importUserInfoNodeAuthIdentity = importUserInfoNodeAuthIdentityNode.InnerText.Trim(); }

                            XmlNode importUserInfoNodeAuthKeyNode = importLoginAccountNode.SelectSingleNode("AuthKey");
                            if (importUserInfoNodeAuthKeyNode != null) { importUserInfoNodeAuthKey = importUserInfoNodeAuthKeyNode.InnerText.Trim(); }
                        }
                    }

                    // The first UserSetting row whose SettingKey equals the UserId supplies the
                    // PIN, LanguageCode and CardInfo, and the loop breaks after it.
                    foreach (XmlElement setting in importUserSettingNodes)
                    {
                        if (setting.SelectSingleNode("SettingKey").InnerText.Trim() == userId)
                        {
                            userPIN = setting.SelectSingleNode("Pin").InnerText.Trim();
                            XmlNode importLanguageCodeNode = setting.SelectSingleNode("LanguageCode");
                            if (importLanguageCodeNode != null) { importUserInfoNodeLanguageCode = importLanguageCodeNode.InnerText.Trim(); }

                            XmlNode importCardInfoNode = setting.SelectSingleNode("CardInfo");
                            if (importCardInfoNode != null) { importUserInfoNodeCardInfo = importCardInfoNode.InnerText.Trim(); }

                            // A non-empty PIN is kept as found. No PIN is generated for the names
                            // admin, guest, spsvevaticadmin or spsvmpsadmin, compared
                            // case-insensitively, so those rows may keep an empty PIN.
                            if (importUserInfoNodeUserName2.ToLowerInvariant().Equals("admin") || importUserInfoNodeUserName2.ToLowerInvariant().Equals("guest") || importUserInfoNodeUserName2.ToLowerInvariant().Equals("spsvevaticadmin") || importUserInfoNodeUserName2.ToLowerInvariant().Equals("spsvmpsadmin") || !string.IsNullOrEmpty(userPIN))
                            {
                                break;
                            }
                            // A new PIN is drawn with NextSecureInt. The first pass appends a
                            // digit from 1 to 9 and then one from 0 to 9, and the seven later
                            // passes append one each. That gives nine digits that never start with
                            // 0; for example, draws 3,0,4,8,1,9,2,7,5 give 304819275.
                            char[] allPins = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
                            char[] firstPins = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9' };
                            StringBuilder newPin;
                            List<SettingInfo> pinList;
                            string pin = string.Empty;
                            var tmp = true;
                            while (tmp)
                            {
                                newPin = new StringBuilder();
                                for (int i = 0; i < 8; i++)
                                {
                                    if (i == 0)
                                    {
                                        newPin.Append(firstPins[NextSecureInt(9)]);
                                    }
                                    newPin.Append(allPins[NextSecureInt(10)]);
                                }
                                pin = newPin.ToString();

                                // Each attempt reloads every UserSetting entry from the setting
                                // component and draws again while any stored Pin equals the
                                // candidate.
                                pinList = ((Ralmevex.Valronia.Biz.Common.Setting.SettingFactory)Ralmevex.Valronia.Biz.Common.Setting.SettingFactory.GetInstance()).GetComponent().GetNormalSetting("UserSetting");
                                if (!pinList.Any(settingInfo => settingInfo.Info["Pin"].Equals(pin)))
                                {
                                    tmp = false;
                                }
                            }
                            // The generated PIN is written into the import UserSetting row, adding
                            // a Pin element if there is none. The import document is then saved as
                            // UserSetting_X.xml in importDir.
                            userPIN = pin;

                            if (setting.SelectSingleNode("Pin") == null)
                            {
                                XmlElement addXml = importUserSettingDocument.CreateElement("Pin");
                                addXml.InnerText = pin;
                                setting.AppendChild(addXml);
                            }
                            else
                            {
                                setting.SelectSingleNode("Pin").InnerText = pin;
                            }
                            importUserSettingDocument.Save(System.IO.Path.Combine(this.importDir, "UserSetting_X.xml"));
                            break;

                        }
                    }

                    // Third check: a PIN already held by a current user, or by a user created
                    // earlier in this run, marks the row as a match. The user is then skipped even
                    // though its name is new. An empty PIN skips this check.
                    if (!string.IsNullOrEmpty(userPIN))
                    {
                        foreach (XmlElement synchUserSettingNode in synchUserSettingNodes)
                        {
                            if (synchUserSettingNode.SelectSingleNode("Pin").InnerText.Trim() == userPIN)
                            {
                                isMatch = true;
                                break;
                            }
                        }
                        if (!isMatch && copyUsersList.Count > 0)
                        {
                            foreach (XmlElement synchUserInfoNode in copyUsersList)
                            {
                                if (synchUserInfoNode.SelectSingleNode("userPIN").InnerText.Trim() == userPIN)
                                {
                                    isMatch = true;
                                    break;
                                }
                            }

                        }
                    }
                }
                // Matched rows are not created. This name check is case-sensitive, unlike the
                // lower-cased one above, so only the exact spellings spsvevaticadmin and
                // spsvmpsadmin are excluded here.
                if (!isMatch && importUserInfoNodeUserName2 != "spsvevaticadmin" && importUserInfoNodeUserName2 != "spsvmpsadmin")
                {
                    try
                    {
                        // Any exception while creating or recording this user is caught and
                        // discarded, and the loop continues with the next row. Steps already
                        // completed, such as the account creation, stay in effect.
                        IUserComponent component = ((Ralmevex.Valronia.Biz.Common.User.UserFactory)(object)Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance()).GetComponent(); IUser user = null;

                        // Local users get a role from UserType: SuperAdmin gives ADMIN, GuestUser
                        // gives GUEST, and any other value, an empty one included, gives GENERAL.
                        if (userType.Equals("LocalUser"))
                        {
                            switch (importUserInfoNodeAccountType.Trim())
                            {
                                case "SuperAdmin":
                                    user = component.AddUser(importUserInfoNodeUserName2, Ralmevex.Valronia.Biz.Common.User.UserType.ADMIN);
                                    break;

                                case "GuestUser":
                                    user = component.AddUser(importUserInfoNodeUserName2, Ralmevex.Valronia.Biz.Common.User.UserType.GUEST);
                                    break;

                                default:
                                    user = component.AddUser(importUserInfoNodeUserName2, Ralmevex.Valronia.Biz.Common.User.UserType.GENERAL);
                                    break;
                            }

                            // The new local account gets one login account built from the
                            // AuthIdentity and AuthKey found above, either of which may be empty.
                            if (user != null)
                            {
                                IUser obj = user;
                                GaiaAccount loginAccount = new GaiaAccount();
                                loginAccount.AuthIdentity = importUserInfoNodeAuthIdentity;
                                loginAccount.AuthKey = importUserInfoNodeAuthKey;
                                obj.AddLoginAccount(loginAccount);
                            }
                        }
                        else if (userType.Equals("ADUser"))
                        {
                            user = component.InAddADUser(importUserInfoNodeUserName2);
                        }

                        #region Local User and AD User

                        // displayname and email are set in one SetPropertys call. Pin,
                        // LanguageCode and CardInfo are stored through separate Save calls, with
                        // empty strings for values the import lacks.
                        if (user != null)
                        {
                            Dictionary<string, string> proDict = new Dictionary<string, string>();
                            proDict.Add("displayname", importUserInfoNodeDisplayname);
                            proDict.Add("email", importUserInfoNodeEmail);
                            user.SetPropertys(proDict, false);
                            user.Save("Pin", userPIN);
                            user.Save("LanguageCode", importUserInfoNodeLanguageCode);
                            user.Save("CardInfo", importUserInfoNodeCardInfo);
                        }

                        #endregion

                        // The user is recorded with the child names userName and userPIN, which
                        // the duplicate checks above look for.
                        XmlElement rootXml = copyUsers.CreateElement("user");
                        XmlElement userNameXml = copyUsers.CreateElement("userName");
                        userNameXml.InnerText = importUserInfoNodeUserName2;

                        XmlElement userTypeXml = copyUsers.CreateElement("userType");
                        userTypeXml.InnerText = userType;


                        XmlElement userPINXml = copyUsers.CreateElement("userPIN");
                        userPINXml.InnerText = userPIN;

                        rootXml.AppendChild(userNameXml);
                        rootXml.AppendChild(userTypeXml);
                        rootXml.AppendChild(userPINXml);
                        // rootXml is placed under UsersElement first. Once UsersElement is in
                        // copyUsers, each recorded user appears in copyUsersList for later rows.
                        UsersElement.AppendChild(rootXml);
                        if (string.IsNullOrEmpty(copyUsers.InnerText))
                        {
                            copyUsers.AppendChild(UsersElement);
                        }
                        else
                        {
                            copyUsers.LastChild.AppendChild(UsersElement);
                        }

                    }
                    catch (Exception)
                    {
                    }
                }

            }
        }


        /// <summary>
        /// Adds to the printer component each printer in the import PrinterInfo table whose MAC is
        /// not in the current folder's PrinterInfo table. Printers with no MAC and an AgentFlag of
        /// true are listed in usbAgentPrinterDocumentXml instead of being added. Without an import
        /// PrinterInfo file, the method returns at once.
        /// </summary>
        public void DoSynch_PrinterTable()
        {

            var importPrinterFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterInfo");
            XmlDocument importPrinterDocument = new XmlDocument();
            if (importPrinterFile != null)
                importPrinterDocument.Load(importPrinterFile);
            else
                return;
            XmlNodeList importPrinterInfoNodes = importPrinterDocument.SelectNodes("/PrinterInfo/PrinterInfo");

            string synchPrinterFile = this.currentFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterInfo");
            XmlDocument synchPrinterDocument = new XmlDocument();
            // The current file is optional. Without it this document stays empty, no MAC matches,
            // and every import printer not listed as a USB agent printer is added.
            if (synchPrinterFile != null)
                synchPrinterDocument.Load(synchPrinterFile);
            XmlNode printerInfoNode = synchPrinterDocument.SelectSingleNode("/PrinterInfo");
            XmlNodeList synchPrinterInfoNodes = synchPrinterDocument.SelectNodes("/PrinterInfo/PrinterInfo");

            // The container is created once and re-appended after each USB agent printer. The
            // document therefore holds a single usbAgentPrinters element whose entries give name,
            // taken from ModelClass, and ip.
            XmlElement usbAgentPrinters = this.usbAgentPrinterDocumentXml.CreateElement("usbAgentPrinters");
            // 检查DB中，本Agent上没有的打印机（存在实际不在这台Agent上的打印机）
            foreach (XmlElement importPrinterInfoNode in importPrinterInfoNodes)
            {
                bool isMatch = false;
                string importPrinterInfoNodeMac = string.Empty;
                string synchPrinterInfoNodeMac2 = string.Empty;

                XmlNode importPrinterInfoNodeMacNode = importPrinterInfoNode.SelectSingleNode("Mac");
                XmlNode importPrinterInfoNodeAgentFlag = importPrinterInfoNode.SelectSingleNode("AgentFlag");
                // This branch applies when the Mac node is missing or its text is exactly empty.
                // Such a printer is listed as a USB agent printer only when AgentFlag, trimmed and
                // lower-cased, reads true. Otherwise it falls through, and because an empty MAC
                // never matches below, it is added.
                if ((importPrinterInfoNodeMacNode != null && importPrinterInfoNodeMacNode.InnerText.ToString() == "") || importPrinterInfoNodeMacNode == null)
                {
                    if (importPrinterInfoNodeAgentFlag != null && importPrinterInfoNodeAgentFlag.InnerText.Trim().ToString().ToLower() == "true")
                    {
                        XmlElement printerXml1 = this.usbAgentPrinterDocumentXml.CreateElement("printer");
                        XmlElement nameXml1 = this.usbAgentPrinterDocumentXml.CreateElement("name");
                        nameXml1.InnerText = importPrinterInfoNode.SelectSingleNode("ModelClass").InnerText.ToString();
                        XmlElement ipXml1 = this.usbAgentPrinterDocumentXml.CreateElement("ip");
                        ipXml1.InnerText = importPrinterInfoNode.SelectSingleNode("IP").InnerText.ToString();
                        printerXml1.AppendChild(nameXml1);
                        printerXml1.AppendChild(ipXml1);
                        usbAgentPrinters.AppendChild(printerXml1);
                        this.usbAgentPrinterDocumentXml.AppendChild(usbAgentPrinters);
                        continue;
                    }

                }

                if (importPrinterInfoNodeMacNode != null) { importPrinterInfoNodeMac = importPrinterInfoNodeMacNode.InnerText; }

                // Matching uses the trimmed Mac text, and a current row with an empty or missing
                // Mac never matches. The comparison is ordinal, so the same address written in a
                // different letter case counts as a new printer.
                foreach (XmlElement synchPrinterInfoNode in synchPrinterInfoNodes)
                {
                    synchPrinterInfoNodeMac2 = string.Empty;
                    XmlNode synchPrinterInfoNodeMacNode = synchPrinterInfoNode.SelectSingleNode("Mac");
                    if (synchPrinterInfoNodeMacNode != null)
                    {
                        synchPrinterInfoNodeMac2 = synchPrinterInfoNodeMacNode.InnerText.Trim();
                        if (importPrinterInfoNodeMac.Trim() == synchPrinterInfoNodeMac2 && !string.IsNullOrEmpty(synchPrinterInfoNodeMac2))
                        {
                            isMatch = true;
                            break;
                        }
                    }
                }

                // The new printer is described only by IP (passed as Port), Mac, SerialNumber and
                // ModelClass (passed as ModelName); other children of the row are ignored.
                if (!isMatch)
                {
                    Ralmevex.Valronia.Biz.Common.Printer.IPrinterComponent printer = ((Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory)Ralmevex.Valronia.Biz.Common.Printer.PrinterFactory.GetInstance()).GetComponent();

                    Ralmevex.Valronia.Biz.Common.ComApi.PrinterInfo printerInfo = new Ralmevex.Valronia.Biz.Common.ComApi.PrinterInfo();
                    foreach (XmlNode item in importPrinterInfoNode.ChildNodes)
                    {
                        switch (item.Name)
                        {
                            case "IP":
                                printerInfo.Port = item.InnerText;
                                break;
                            case "Mac":
                                printerInfo.MacAddress = item.InnerText;
                                break;
                            case "SerialNumber":
                                printerInfo.SerialNumber = item.InnerText;
                                break;
                            case "ModelClass":
                                printerInfo.ModelName = item.InnerText;
                                break;
                            default:
                                break;
                        }
                    }
                    printer.AddPrinter(printerInfo);
                }
            }
        }

        /// <summary>
        /// Do synch user grourp table.
        /// </summary>
        public void DoSynch_UserGroupTable()
        {
            // Import user group document.
            string importUserGroupInfoFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserGroupInfo");
            // Creates through the user component each import group whose name is not in the
            // current UserGroupInfo table. It then rewrites LimitValuePriority values in the
            // import folder's UserGroupSetting file and saves that file in place. The import and
            // current UserGroupInfo files and both UserGroupSetting files must all be found.
            XmlDocument importUserGroupInfoDocument = new XmlDocument();
            importUserGroupInfoDocument.Load(importUserGroupInfoFile);
            XmlNodeList importUserGroupInfoNodes = importUserGroupInfoDocument.SelectNodes("/UserGroupInfo/UserGroupInfo");

            // Synch user group document.
            string synchUserGroupInfoFile = this.currentFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserGroupInfo");
            XmlDocument synchUserGroupInfoDocument = new XmlDocument();
            synchUserGroupInfoDocument.Load(synchUserGroupInfoFile);
            XmlNodeList synchUserGroupInfoNodes = synchUserGroupInfoDocument.SelectNodes("/UserGroupInfo/UserGroupInfo");

            // copyUsergroups records the names of groups created here. settingusergroups records
            // their import UserGroupId values, which are the SettingKey values of their import
            // settings.
            XmlDocument copyUsergroups = new XmlDocument();
            XmlElement copyUserGroupsElement = copyUsergroups.CreateElement("usergroups");

            XmlDocument settingusergroups = new XmlDocument();
            XmlElement settinguserGroupsElement = settingusergroups.CreateElement("usergroups");
            // usergroupsMax becomes the largest non-empty LimitValuePriority among the current
            // group settings, or 0 when there is none; for example, 1, 3 and 2 give 3.
            // Convert.ToInt32 throws on text that is not an integer.
            int usergroupsMax = 0;
            var synchUserGroupSettingFile = this.currentFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserGroupSetting");
            XmlDocument synchUserGroupSettingDocument = new XmlDocument();
            synchUserGroupSettingDocument.Load(synchUserGroupSettingFile);
            XmlNodeList synchUserGroupSettingNodes = synchUserGroupSettingDocument.SelectNodes("/UserGroupSetting/UserGroupSetting");

            foreach (XmlElement setting in synchUserGroupSettingNodes)
            {
                XmlNode synchUserGroupSettingNode = setting.SelectSingleNode("LimitValuePriority");
                if (synchUserGroupSettingNode != null && synchUserGroupSettingNode.InnerText.ToString() != "")
                {
                    int value = Convert.ToInt32(synchUserGroupSettingNode.InnerText);
                    if (value > usergroupsMax)
                    {
                        usergroupsMax = value;
                    }
                }
            }



            // Compare id and name in temp file
            foreach (XmlElement importUserGroupInfoNode in importUserGroupInfoNodes)
            {
                bool isMatch = false;
                string importUserGroupInfoNodeUserGroupName = string.Empty;
                string userGroupType = string.Empty;
                string importUserGroupInfoNodeUserGroupId = string.Empty;

                XmlNode importUserGroupInfoNodeUserGroupNameNode = importUserGroupInfoNode.SelectSingleNode("UserGroupName");
                if (importUserGroupInfoNodeUserGroupNameNode != null) { importUserGroupInfoNodeUserGroupName = importUserGroupInfoNodeUserGroupNameNode.InnerText.Trim(); }

                XmlNode importUserGroupInfoNodeUserGroupTypeNode = importUserGroupInfoNode.SelectSingleNode("UserGroupType");
                if (importUserGroupInfoNodeUserGroupTypeNode != null) { userGroupType = importUserGroupInfoNodeUserGroupTypeNode.InnerText.Trim(); }

                XmlNode importUserGroupInfoNodeUserGroupIdNode = importUserGroupInfoNode.SelectSingleNode("UserGroupId");
                // Each import group row is expected to carry UserGroupId. Its trimmed text is the
                // SettingKey recorded for a group created below.
                importUserGroupInfoNodeUserGroupId = importUserGroupInfoNodeUserGroupIdNode.InnerText.Trim();

                // A group without a type is treated as LocalGroup. The value is written back, and
                // UserGroupInfo_X.xml in importDir is saved once for each such group.
                if (string.IsNullOrEmpty(userGroupType))
                {
                    userGroupType = "LocalGroup";
                    importUserGroupInfoNode.SelectSingleNode("UserGroupType").InnerText = "LocalGroup";


                    importUserGroupInfoDocument.Save(System.IO.Path.Combine(this.importDir, "UserGroupInfo_X.xml"));
                }

                XmlNodeList copyUserGroupInfoNodes = copyUsergroups.SelectNodes("/usergroups/usergroup");

                // A group counts as present when a current group has the same trimmed, non-empty
                // name; the type is not compared here.
                foreach (XmlElement synchUserGroupInfoNode in synchUserGroupInfoNodes)
                {
                    XmlNode synchUserGroupInfoNodeUserGroupNameNode = synchUserGroupInfoNode.SelectSingleNode("UserGroupName");
                    if (synchUserGroupInfoNodeUserGroupNameNode != null)
                    {
                        string synchUserGroupInfoNodeUserGroupName = synchUserGroupInfoNodeUserGroupNameNode.InnerText;
                        if (importUserGroupInfoNodeUserGroupName.Trim() == synchUserGroupInfoNodeUserGroupName.Trim() && !string.IsNullOrEmpty(synchUserGroupInfoNodeUserGroupName))
                        {
                            isMatch = true;
                            break;
                        }
                    }
                }
                if (!isMatch && copyUserGroupInfoNodes.Count > 0)
                {
                    foreach (XmlElement synchUserGroupInfoNode in copyUserGroupInfoNodes)
                    {
                        XmlNode synchUserGroupInfoNodeUserGroupNameNode = synchUserGroupInfoNode.SelectSingleNode("UserGroupName");
                        if (synchUserGroupInfoNodeUserGroupNameNode != null)
                        {
                            string synchUserGroupInfoNodeUserGroupName = synchUserGroupInfoNodeUserGroupNameNode.InnerText;
                            if (importUserGroupInfoNodeUserGroupName.Trim() == synchUserGroupInfoNodeUserGroupName.Trim() && !string.IsNullOrEmpty(synchUserGroupInfoNodeUserGroupName))
                            {
                                isMatch = true;
                                break;
                            }
                        }
                    }
                }

                if (!isMatch)
                {
                    try
                    {
                        // An exception for one group is caught and discarded and the next group is
                        // handled. A group already created before the exception stays.
                        IUserComponent component = ((Ralmevex.Valronia.Biz.Common.User.UserFactory)(object)Ralmevex.Valronia.Biz.Common.User.UserFactory.GetInstance()).GetComponent();
                        int groupID = 0;
                        #region Local group and AD group

                        // LocalGroup uses AddGroup and ADGroup uses InAddADGroup. Any other type
                        // leaves groupID at 0, and the access-control step still runs with that
                        // id.
                        if (userGroupType.Equals("LocalGroup"))
                        {
                            groupID = component.AddGroup(importUserGroupInfoNodeUserGroupName).GetGroupID();
                        }
                        else if (userGroupType.Equals("ADGroup"))
                        {
                            groupID = component.InAddADGroup(importUserGroupInfoNodeUserGroupName).GetGroupID();
                        }

                        #endregion

                        // Each created group gets an access-control action run with an empty
                        // dictionary.
                        Dictionary<string, string> acl = new Dictionary<string, string>();
                        SetUserGroupAccessControlAction controlAction = new SetUserGroupAccessControlAction(groupID, acl);
                        controlAction.Run();

                        // The group's name goes into copyUsergroups and its import id into
                        // settingusergroups. That id list drives the priority rewrite after the
                        // loop.
                        XmlElement rootElement1 = copyUsergroups.CreateElement("usergroup");
                        XmlElement rootElement2 = settingusergroups.CreateElement("usergroup");
                        XmlElement groupName = copyUsergroups.CreateElement("userName");
                        groupName.InnerText = importUserGroupInfoNodeUserGroupName;
                        XmlElement SettingKey = settingusergroups.CreateElement("SettingKey");
                        SettingKey.InnerText = importUserGroupInfoNodeUserGroupId;
                        rootElement1.AppendChild(groupName);
                        copyUserGroupsElement.AppendChild(rootElement1);
                        rootElement2.AppendChild(SettingKey);
                        settinguserGroupsElement.AppendChild(rootElement2);
                        if (string.IsNullOrEmpty(copyUsergroups.InnerText))
                        {
                            copyUsergroups.AppendChild(copyUserGroupsElement);
                            settingusergroups.AppendChild(settinguserGroupsElement);

                        }
                        else
                        {
                            copyUsergroups.LastChild.AppendChild(copyUserGroupsElement);
                            settingusergroups.LastChild.AppendChild(settinguserGroupsElement);
                        }


                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // The import folder's UserGroupSetting file is loaded here, edited below and saved
            // back to the same path at the end.
            var synchUserGroupSettingFile2 = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserGroupSetting");
            XmlDocument synchUserGroupSettingDocument2 = new XmlDocument();
            synchUserGroupSettingDocument2.Load(synchUserGroupSettingFile2);
            XmlNodeList synchUserGroupSettingNodes2 = synchUserGroupSettingDocument2.SelectNodes("/UserGroupSetting/UserGroupSetting");
            XmlNodeList copyUserGroupInfoNodes2 = copyUsergroups.SelectNodes("/usergroups/usergroup");
            if (settingusergroups != null)
            {
                // copyNodesLength is the number of import settings minus the number of groups
                // created. When each created group has exactly one setting, that equals the number
                // of settings for groups that were not created. priority gets one slot per such
                // setting and stays null when the difference is 0 or less.
                int copyNodesLength = synchUserGroupSettingNodes2.Count - settinguserGroupsElement.ChildNodes.Count;
                int[] priority = null;
                if (copyNodesLength > 0)
                {
                    priority = new int[copyNodesLength];
                }
                int j = 0;
                // Collects, in file order, the LimitValuePriority of each setting whose SettingKey
                // is not among the created groups' ids. An empty value is stored as 0.
                foreach (XmlElement SettingUserGroup in synchUserGroupSettingNodes2)
                {
                    bool isMatch2 = false;
                    XmlNode synchUserGroupSettingNode = SettingUserGroup.SelectSingleNode("SettingKey");

                    foreach (XmlElement copyUserGroup in settinguserGroupsElement)
                    {
                        if (copyUserGroup.InnerText.ToString().Trim() == synchUserGroupSettingNode.InnerText.ToString().Trim())
                        {
                            isMatch2 = true;
                            break;
                        }
                    }
                    if (!isMatch2)
                    {
                        if (priority != null)
                        {
                            string priorityText = SettingUserGroup.SelectSingleNode("LimitValuePriority").InnerText.ToString();
                            priority[j] = string.IsNullOrEmpty(priorityText) ? 0 : Convert.ToInt32(priorityText);
                        }
                        j++;
                    }
                }
                // Renumbers the settings of created groups. An empty priority becomes 0, and 0
                // stays 0. A non-zero priority p becomes p minus the count of collected non-zero
                // priorities below p, plus usergroupsMax. For example, with usergroupsMax 3 and
                // collected priorities 1, 2, 0 and 5, p = 4 becomes 4 - 2 + 3 = 5.
                foreach (XmlElement setting in synchUserGroupSettingNodes2)
                {
                    XmlNode synchUserGroupSettingNode = setting.SelectSingleNode("SettingKey");
                    foreach (XmlElement copyUserGroup in settinguserGroupsElement)
                    {
                        if (copyUserGroup.InnerText.ToString().Trim() == synchUserGroupSettingNode.InnerText.ToString().Trim())
                        {
                            if (setting.SelectSingleNode("LimitValuePriority") != null)
                            {
                                if (setting.SelectSingleNode("LimitValuePriority") != null && setting.SelectSingleNode("LimitValuePriority").InnerText == "")
                                {
                                    setting.SelectSingleNode("LimitValuePriority").InnerText = "0";
                                }
                                else
                                {
                                    int innerText = Convert.ToInt32(setting.SelectSingleNode("LimitValuePriority").InnerText.ToString());
                                    if (innerText != 0)
                                    {
                                        int same = 0;
                                        for (int i = 0; i < copyNodesLength; i++)
                                        {
                                            if (priority != null && priority[i] < innerText && priority[i] != 0)
                                            {
                                                same++;
                                            }
                                        }
                                        setting.SelectSingleNode("LimitValuePriority").InnerText = Convert.ToString(innerText - same + usergroupsMax);
                                    }

                                }

                            }

                        }
                    }
                }

                // An import group whose name matches a group in the current table takes the
                // priority of the current group's setting, found through the current UserGroupId.
                // A blank current priority, or no current setting, gives 0. Groups created above
                // are absent from the current table as loaded, so they keep their renumbered
                // values.
                foreach (XmlElement synchUserGroupInfoNode in importUserGroupInfoNodes)
                {
                    string importUserGroupInfoNodeUserGroupName = string.Empty;
                    bool isMatch3 = false;
                    string SettingKey1 = string.Empty;
                    string SettingKey2 = string.Empty;

                    XmlNode importUserGroupInfoNodeUserGroupNameNode = synchUserGroupInfoNode.SelectSingleNode("UserGroupName");
                    if (importUserGroupInfoNodeUserGroupNameNode != null) { importUserGroupInfoNodeUserGroupName = importUserGroupInfoNodeUserGroupNameNode.InnerText.Trim(); }

                    foreach (XmlElement currentUserGroupInfoNode in synchUserGroupInfoNodes)
                    {
                        XmlNode synchUserGroupInfoNodeUserGroupNameNode = currentUserGroupInfoNode.SelectSingleNode("UserGroupName");
                        if (synchUserGroupInfoNodeUserGroupNameNode != null)
                        {
                            string synchUserGroupInfoNodeUserGroupName = synchUserGroupInfoNodeUserGroupNameNode.InnerText;
                            if (importUserGroupInfoNodeUserGroupName.Trim() == synchUserGroupInfoNodeUserGroupName.Trim() && !string.IsNullOrEmpty(synchUserGroupInfoNodeUserGroupName))
                            {
                                SettingKey1 = synchUserGroupInfoNode.SelectSingleNode("UserGroupId").InnerText.ToString();
                                SettingKey2 = currentUserGroupInfoNode.SelectSingleNode("UserGroupId").InnerText.ToString();
                                isMatch3 = true;
                                break;
                            }
                        }
                    }

                    // An exception while copying one group's priority is discarded, and the next
                    // group is handled.
                    if (isMatch3)
                    {
                        try
                        {
                            foreach (XmlElement SettingUserGroup in synchUserGroupSettingNodes2)
                            {
                                XmlNode synchUserGroupSettingNode = SettingUserGroup.SelectSingleNode("SettingKey");
                                if (synchUserGroupSettingNode.InnerText.ToString().Trim() == SettingKey1)
                                {
                                    string LimitValuePriorityWithCopyUserGroup = SettingUserGroup.SelectSingleNode("LimitValuePriority").InnerText.ToString();
                                    bool isMatch4 = false;
                                    foreach (XmlElement settingCopyUserGroup in synchUserGroupSettingNodes)
                                    {
                                        XmlNode copySettingUserGroupNode = settingCopyUserGroup.SelectSingleNode("SettingKey");
                                        if (copySettingUserGroupNode.InnerText.ToString() == SettingKey2)
                                        {
                                            isMatch4 = true;
                                            XmlNode copyLimitValuePriorityNode = settingCopyUserGroup.SelectSingleNode("LimitValuePriority");
                                            if (copyLimitValuePriorityNode != null && copyLimitValuePriorityNode.InnerText.ToString() != "")
                                            {
                                                SettingUserGroup.SelectSingleNode("LimitValuePriority").InnerText = settingCopyUserGroup.SelectSingleNode("LimitValuePriority").InnerText;
                                            }
                                            else
                                            {
                                                SettingUserGroup.SelectSingleNode("LimitValuePriority").InnerText = "0";
                                            }
                                            break;
                                        }
                                    }
                                    if (!isMatch4)
                                    {
                                        SettingUserGroup.SelectSingleNode("LimitValuePriority").InnerText = "0";
                                    }
                                }
                            }
                        }
                        catch { }
                    }
                }
            }

            // The edited import settings overwrite the file they were loaded from.
            synchUserGroupSettingDocument2.Save(synchUserGroupSettingFile2);
        }

        /// <summary>
        /// Do import user table.
        /// </summary>
        private void DoImport_UserTable()
        {
            // Matches import users to the current users in synchDir and keeps only matched import
            // users, under the current UserId. It copies their values onto the current rows and
            // saves the merged UserInfo into mergeDir. Conflicting users are reported in
            // userDocumentXml. The helper receives each old and new id pair and is saved into
            // importDir, then synchDir.
            try
            {
                // The helper gets the same import and synch file lists, and every id rewrite below
                // is passed to it through MergeID.
                DoImportUSettingLAccount doImportUser = new DoImportUSettingLAccount(this.importFiles, this.synchFiles);

                string importUserInfoFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserInfo");
                XmlDocument importUserInfoDocument = new XmlDocument();
                importUserInfoDocument.Load(importUserInfoFile);
                XmlNodeList importUserInfoNodes = importUserInfoDocument.SelectNodes("/UserInfo/UserInfo");

                // Current tables come from synchDir, listed at the start of DoImport. UserInfo and
                // UserSetting must be present in both folders.
                string synchUserInfoFile = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserInfo");
                XmlDocument synchUserInfoDocument = new XmlDocument();
                synchUserInfoDocument.Load(synchUserInfoFile);
                XmlNodeList synchUserInfoNodes = synchUserInfoDocument.SelectNodes("/UserInfo/UserInfo");

                string importUserSettingFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserSetting");
                XmlDocument importUserSettingDocument = new XmlDocument();
                importUserSettingDocument.Load(importUserSettingFile);
                XmlNodeList importUserSettingNodes = importUserSettingDocument.SelectNodes("/UserSetting/UserSetting");

                string synchUserSettingFile = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserSetting");
                XmlDocument synchUserSettingDocument = new XmlDocument();
                synchUserSettingDocument.Load(synchUserSettingFile);
                XmlNodeList synchUserSettingNodes = synchUserSettingDocument.SelectNodes("/UserSetting/UserSetting");

                foreach (XmlElement importUserInfoNode in importUserInfoNodes)
                {
                    string importUserInfoNodeUserID = string.Empty;
                    string importUserInfoNodeUserName = string.Empty;
                    string importUserInfoNodeUserType = string.Empty;
                    string importUserInfoNodeUserPIN = string.Empty;
                    string importErrorCode = string.Empty;

                    XmlNode importUserInfoNodeUserNameNode = importUserInfoNode.SelectSingleNode("UserName");
                    if (importUserInfoNodeUserNameNode != null) { importUserInfoNodeUserName = importUserInfoNodeUserNameNode.InnerText.Trim(); }

                    // UserKind is the user type that must agree between the two sides before a
                    // same-named user can merge.
                    XmlNode importUserInfoNodeUserTypeNode = importUserInfoNode.SelectSingleNode("UserKind");
                    if (importUserInfoNodeUserTypeNode != null) { importUserInfoNodeUserType = importUserInfoNodeUserTypeNode.InnerText.Trim(); }

                    XmlNode importUserInfoNodeUserIDNode = importUserInfoNode.SelectSingleNode("UserId");
                    if (importUserInfoNodeUserIDNode != null) { importUserInfoNodeUserID = importUserInfoNodeUserIDNode.InnerText.Trim(); }

                    string synchPIN = string.Empty;
                    string synchUserInfoNodeAuthIdentity = string.Empty;
                    // The import user's PIN comes from the first UserSetting row keyed by its
                    // UserId. With no such row, it stays empty.
                    foreach (XmlElement setting in importUserSettingNodes)
                    {
                        if (setting.SelectSingleNode("SettingKey").InnerText.Trim() == importUserInfoNodeUserID)
                        {
                            importUserInfoNodeUserPIN = setting.SelectSingleNode("Pin").InnerText.Trim();
                            break;
                        }
                    }

                    // Current users are scanned in table order; the first that decides the case
                    // stops the scan. Same trimmed name, PIN and UserKind merges the two. Same
                    // name with another UserKind gives 0801310; same name with another PIN gives
                    // 0801312. A different name with the same PIN gives 0801311. So a PIN clash
                    // with an earlier current user ends the scan before a same-named later one is
                    // reached.
                    foreach (XmlElement synchUserInfoNode in synchUserInfoNodes)
                    {
                        XmlNode synchUserInfoNodeNameNode = synchUserInfoNode.SelectSingleNode("UserName");
                        // A current user that lacks the UserName or UserKind node reads it as an
                        // empty string.
                        string synchUserInfoNodeUserName = synchUserInfoNodeNameNode != null ? synchUserInfoNodeNameNode.InnerText : string.Empty;

                        XmlNode synchUserInfoNodeUserTypeNode = synchUserInfoNode.SelectSingleNode("UserKind");
                        string synchUserInfoNodeUserType = synchUserInfoNodeUserTypeNode != null ? synchUserInfoNodeUserTypeNode.InnerText : string.Empty;

                        // Only current users with a UserName node take part, and their PIN is
                        // looked up by UserId among the current UserSetting rows. Two empty PINs
                        // compare as equal.
                        if (synchUserInfoNodeNameNode != null)
                        {
                            synchUserInfoNodeAuthIdentity = synchUserInfoNode.SelectSingleNode("UserId").InnerText.Trim();

                            foreach (XmlElement setting in synchUserSettingNodes)
                            {
                                if (setting.SelectSingleNode("SettingKey").InnerText.Trim() == synchUserInfoNodeAuthIdentity)
                                {
                                    synchPIN = setting.SelectSingleNode("Pin").InnerText.Trim();
                                    break;
                                }
                            }
                            if (importUserInfoNodeUserName.Trim() == synchUserInfoNodeUserName.Trim())
                            {
                                if (synchPIN == importUserInfoNodeUserPIN)
                                {
                                    // 判断其他Agent下，AdminUserType是否一致
                                    if (importUserInfoNodeUserType.Trim() == synchUserInfoNodeUserType.Trim())
                                    {
                                        // Merge: every import row with this UserId gets the
                                        // current UserId plus _S; for example, import id 15
                                        // matched to current id 4 becomes 4_S. The import file is
                                        // saved as UserInfo_X.xml in importDir, and the helper
                                        // receives 15 and 4 and is saved into importDir.
                                        importErrorCode = string.Empty;
                                        foreach (XmlElement itNode in importUserInfoNodes)
                                        {
                                            if (itNode.SelectSingleNode("UserId").InnerText == importUserInfoNodeUserID)
                                            {
                                                itNode.SelectSingleNode("UserId").InnerText = synchUserInfoNodeAuthIdentity + "_S";
                                            }
                                        }
                                        importUserInfoDocument.Save(System.IO.Path.Combine(this.importDir, "UserInfo_X.xml"));
                                        doImportUser.MergeID(importUserInfoNodeUserID, synchUserInfoNodeAuthIdentity);
                                        doImportUser.Dosave(this.importDir);
                                        break;
                                    }
                                    else
                                    {
                                        importErrorCode = "0801310";
                                        break;
                                    }
                                }
                                else
                                {
                                    importErrorCode = "0801312";
                                    break;
                                }
                            }
                            if (synchPIN == importUserInfoNodeUserPIN)
                            {
                                importErrorCode = "0801311";
                                break;
                            }
                        }
                    }
                    // Conflicts are reported unless the import name is exactly Guest,
                    // spsvevaticadmin or spsvmpsadmin. Each report holds userId, pin, name and the
                    // reason code.
                    if (!string.IsNullOrEmpty(importErrorCode) && importUserInfoNodeUserName != "Guest" && importUserInfoNodeUserName != "spsvevaticadmin" && importUserInfoNodeUserName != "spsvmpsadmin")
                    {
                        // The first report creates the users root, and later ones are added under
                        // the existing root.
                        if (this.userDocumentXml.SelectSingleNode("users") == null)
                        {
                            XmlElement rootXml = this.userDocumentXml.CreateElement("users");
                            XmlElement userXml = this.userDocumentXml.CreateElement("user");
                            XmlElement importUserInfoNodeUserIDXml = this.userDocumentXml.CreateElement("userId");
                            importUserInfoNodeUserIDXml.InnerText = importUserInfoNodeUserID;
                            XmlElement importUserInfoNodeUserPINXml = this.userDocumentXml.CreateElement("pin");
                            importUserInfoNodeUserPINXml.InnerText = importUserInfoNodeUserPIN;
                            XmlElement importUserInfoNodeUserNameXml = this.userDocumentXml.CreateElement("name");
                            importUserInfoNodeUserNameXml.InnerText = importUserInfoNodeUserName;
                            XmlElement reasonXml = this.userDocumentXml.CreateElement("reason");
                            reasonXml.InnerText = importErrorCode;
                            userXml.AppendChild(importUserInfoNodeUserIDXml);
                            userXml.AppendChild(importUserInfoNodeUserPINXml);
                            userXml.AppendChild(importUserInfoNodeUserNameXml);
                            userXml.AppendChild(reasonXml);
                            rootXml.AppendChild(userXml);
                            if (string.IsNullOrEmpty(this.userDocumentXml.InnerText))
                            {
                                this.userDocumentXml.AppendChild(rootXml);
                            }
                            else
                            {
                                this.userDocumentXml.LastChild.AppendChild(userXml);
                            }
                        }
                        else
                        {
                            XmlElement rootXml2 = this.userDocumentXml.CreateElement("user");
                            XmlNode rootNode = this.userDocumentXml.SelectSingleNode("users");
                            XmlElement importUserInfoNodeUserIDXml = this.userDocumentXml.CreateElement("userId");
                            importUserInfoNodeUserIDXml.InnerText = importUserInfoNodeUserID;
                            XmlElement importUserInfoNodeUserPINXml = this.userDocumentXml.CreateElement("pin");
                            importUserInfoNodeUserPINXml.InnerText = importUserInfoNodeUserPIN;
                            XmlElement importUserInfoNodeUserNameXml = this.userDocumentXml.CreateElement("name");
                            importUserInfoNodeUserNameXml.InnerText = importUserInfoNodeUserName;
                            XmlElement reasonXml = this.userDocumentXml.CreateElement("reason");
                            reasonXml.InnerText = importErrorCode;
                            rootXml2.AppendChild(importUserInfoNodeUserIDXml);
                            rootXml2.AppendChild(importUserInfoNodeUserPINXml);
                            rootXml2.AppendChild(importUserInfoNodeUserNameXml);
                            rootXml2.AppendChild(reasonXml);
                            rootNode.AppendChild(rootXml2);
                            if (string.IsNullOrEmpty(this.userDocumentXml.InnerText))
                            {
                                this.userDocumentXml.AppendChild(rootNode);
                            }
                            else
                            {
                                this.userDocumentXml.LastChild.AppendChild(rootXml2);
                            }
                        }
                    }
                    // This value is empty only when no current user had a UserName node; the log
                    // line then records that empty value.
                    if (string.IsNullOrEmpty(synchUserInfoNodeAuthIdentity))
                    {
                        #region Just log

                        PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", synchUserInfoNodeAuthIdentity));

                        #endregion
                    }
                }

                // Merged rows lose the _S marker and keep the current id. All other import rows
                // are removed, so unmatched import users go no further in this step.
                foreach (XmlElement importUserInfoNode in importUserInfoNodes)
                {
                    if (importUserInfoNode.SelectSingleNode("UserId").InnerText.Contains("_S"))
                    {
                        importUserInfoNode.SelectSingleNode("UserId").InnerText = importUserInfoNode.SelectSingleNode("UserId").InnerText.Replace("_S", string.Empty);
                    }
                    else
                    {
                        importUserInfoNode.ParentNode.RemoveChild(importUserInfoNode);
                    }
                }
                // Saved after the cleanup; the helper's DeleteS then runs, and the helper is saved
                // into importDir again.
                importUserInfoDocument.Save(System.IO.Path.Combine(this.importDir, "UserInfo_X.xml"));
                doImportUser.DeleteS();
                doImportUser.Dosave(this.importDir);

                // Reselected because rows were removed above.
                importUserInfoNodes = importUserInfoDocument.SelectNodes("/UserInfo/UserInfo");
                // Replace the AdminUser for Import Node.
                foreach (XmlElement importUserInfoNode in importUserInfoNodes)
                {
                    string importUserInfoNodeUserID = string.Empty;

                    XmlNode importUserInfoNodeUserIDNode = importUserInfoNode.SelectSingleNode("UserId");
                    if (importUserInfoNodeUserIDNode != null) { importUserInfoNodeUserID = importUserInfoNodeUserIDNode.InnerText; }

                    foreach (XmlElement synchUserInfoNode in synchUserInfoNodes)
                    {
                        string synchUserInfoUserID = string.Empty;
                        XmlNode synchUserInfoNodeUserIDNode = synchUserInfoNode.SelectSingleNode("UserId");
                        if (synchUserInfoNodeUserIDNode != null) { synchUserInfoUserID = synchUserInfoNodeUserIDNode.InnerText; }

                        if (synchUserInfoUserID == importUserInfoNodeUserID)
                        {
                            foreach (XmlNode childNode in synchUserInfoNode.ChildNodes)
                            {
                                XmlNode importUserInfoChildNode = importUserInfoNode.SelectSingleNode(childNode.Name);

                                if (importUserInfoChildNode != null)
                                {
                                    childNode.InnerText = importUserInfoChildNode.InnerText;
                                }
                            }
                            break;
                        }
                    }

                    if (string.IsNullOrEmpty(importUserInfoNodeUserID))
                    {
                        #region Just log

                        PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", importUserInfoNodeUserID));

                        #endregion
                    }
                }

                // After the helper merges its data, the import DB version and whether one was
                // found are read into the fields that DoImport_Inform uses.
                doImportUser.MergeData("temp");
                this.importDBVer = doImportUser.GetImportDBVersion();
                this.isDBVer = doImportUser.FindDBVersion();
                if (!System.IO.Directory.Exists(this.mergeDir))
                {
                    System.IO.Directory.CreateDirectory(this.mergeDir);
                }

                // The helper is saved into synchDir, and the updated current UserInfo is saved
                // into mergeDir as UserInfo_X.xml, once mergeDir exists.
                doImportUser.Dosave(this.synchDir);
                synchUserInfoDocument.Save(System.IO.Path.Combine(this.mergeDir, "UserInfo_X.xml"));
            }
            catch
            {
                // Any failure in the user import fails the import, as a failure of the other steps does.
                throw;
            }
        }

        /// <summary>
        /// Applies the user step's pattern to groups. An import group whose trimmed name and type
        /// match a current group takes that group's id with an _S marker, and the pair goes to the
        /// group settings helper. A same-named group of another type is reported with code 0801313.
        /// Unmatched import groups are dropped, matched values are copied onto the current rows,
        /// and the current UserGroupInfo is saved into mergeDir.
        /// </summary>
        private void DoImport_UserGroupTable()
        {
            DoImportUserGroupSetting doImportUserGroup = new DoImportUserGroupSetting(importFiles, synchFiles);
            string importUserGroupInfoFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserGroupInfo");
            XmlDocument importUserGroupInfoDocument = new XmlDocument();
            importUserGroupInfoDocument.Load(importUserGroupInfoFile);
            XmlNodeList importUserGroupInfoNodes = importUserGroupInfoDocument.SelectNodes("/UserGroupInfo/UserGroupInfo");

            string synchUserGroupInfoFile = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "UserGroupInfo");
            XmlDocument synchUserGroupInfoDocument = new XmlDocument();
            synchUserGroupInfoDocument.Load(synchUserGroupInfoFile);
            XmlNodeList synchUserGroupInfoNodes = synchUserGroupInfoDocument.SelectNodes("/UserGroupInfo/UserGroupInfo");

            foreach (XmlElement importUserGroupInfoNode in importUserGroupInfoNodes)
            {

                string importUserGroupInfoNodeUserGroupName = string.Empty;
                string importGroupId = string.Empty;
                string importGroupType = string.Empty;
                string importErrorCode = string.Empty;

                XmlNode importUserGroupInfoNodeUserGroupNameNode = importUserGroupInfoNode.SelectSingleNode("UserGroupName");
                if (importUserGroupInfoNodeUserGroupNameNode != null) { importUserGroupInfoNodeUserGroupName = importUserGroupInfoNodeUserGroupNameNode.InnerText.Trim(); }

                XmlNode importGroupTypeNode = importUserGroupInfoNode.SelectSingleNode("UserGroupType");
                if (importGroupTypeNode != null) { importGroupType = importGroupTypeNode.InnerText.Trim(); }

                XmlNode importGroupIdeNode = importUserGroupInfoNode.SelectSingleNode("UserGroupId");
                if (importGroupIdeNode != null) { importGroupId = importGroupIdeNode.InnerText.Trim(); }


                string localGroupId = string.Empty;

                // Each current group row needs UserGroupName and UserGroupType nodes, whose text
                // is read directly. The scan stops at the first current group with the same
                // trimmed name, whichever way the type comparison goes.
                foreach (XmlElement synchUserGroupInfoNode in synchUserGroupInfoNodes)
                {
                    XmlNode userGroupNameNode = synchUserGroupInfoNode.SelectSingleNode("UserGroupName");
                    string userGroupName = userGroupNameNode.InnerText;

                    XmlNode userGroupTypeNode = synchUserGroupInfoNode.SelectSingleNode("UserGroupType");
                    string userGroupType = userGroupTypeNode.InnerText;

                    // compare userGroupName
                    if (userGroupName != null)
                    {
                        if (importUserGroupInfoNodeUserGroupName.Trim() == userGroupName.Trim())
                        {
                            if (importGroupType.Trim() == userGroupType.Trim())
                            {
                                // All import rows with this UserGroupId take the current id plus
                                // _S; for example, 9 matched to 2 becomes 2_S. The helper receives
                                // 9 and 2, and then both files are saved into importDir.
                                localGroupId = synchUserGroupInfoNode.SelectSingleNode("UserGroupId").InnerText.Trim();

                                foreach (XmlElement itNode in importUserGroupInfoNodes)
                                {
                                    if (itNode.SelectSingleNode("UserGroupId").InnerText == importGroupId)
                                    {
                                        itNode.SelectSingleNode("UserGroupId").InnerText = localGroupId + "_S";
                                    }
                                }
                                doImportUserGroup.MergeID(importGroupId, localGroupId);
                                doImportUserGroup.Dosave(this.importDir);
                                importUserGroupInfoDocument.Save(System.IO.Path.Combine(this.importDir, "UserGroupInfo_X.xml"));

                                break;
                            }
                            else
                            {
                                importErrorCode = "0801313";
                                break;

                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(importErrorCode))
                {
                    // A rejected group is written as a userGroup with userGroupId, name and
                    // reason. The first report makes userGroups the document element. Later
                    // reports are appended under the document's last child, which is that element.
                    XmlElement rootXml = this.usergroupDocumentXml.CreateElement("userGroups");
                    XmlElement importUserGroupInfoNodeIdXml = this.usergroupDocumentXml.CreateElement("userGroup");
                    XmlElement importUserGroupInfoNodeUserGroupIdXml = this.usergroupDocumentXml.CreateElement("userGroupId");
                    importUserGroupInfoNodeUserGroupIdXml.InnerText = importGroupId;
                    XmlElement importUserGroupInfoNodeUserGroupNameXml = this.usergroupDocumentXml.CreateElement("name");
                    importUserGroupInfoNodeUserGroupNameXml.InnerText = importUserGroupInfoNodeUserGroupName;
                    XmlElement reasonXml = this.usergroupDocumentXml.CreateElement("reason");
                    reasonXml.InnerText = importErrorCode;
                    importUserGroupInfoNodeIdXml.AppendChild(importUserGroupInfoNodeUserGroupIdXml);
                    importUserGroupInfoNodeIdXml.AppendChild(importUserGroupInfoNodeUserGroupNameXml);
                    importUserGroupInfoNodeIdXml.AppendChild(reasonXml);
                    rootXml.AppendChild(importUserGroupInfoNodeIdXml);
                    if (string.IsNullOrEmpty(this.usergroupDocumentXml.InnerText))
                    {
                        this.usergroupDocumentXml.AppendChild(rootXml);
                    }
                    else
                    {
                        this.usergroupDocumentXml.LastChild.AppendChild(importUserGroupInfoNodeIdXml);
                    }
                }

                // Logs each import group that found no same-named, same-typed current group; the
                // message carries the empty id.
                if (string.IsNullOrEmpty(localGroupId))
                {
                    #region Just log

                    PrinterGroup.task_log(string.Format("Not Import importUserGroupInfoNode UserGroupID==>{0}<==.", localGroupId));

                    #endregion
                }
            }
            // Keeps only merged groups, with the marker stripped. The helper then runs DeleteS and
            // is saved, and the import file is saved once more.
            foreach (XmlElement importUserGroupInfoNode in importUserGroupInfoNodes)
            {
                if (importUserGroupInfoNode.SelectSingleNode("UserGroupId").InnerText.Contains("_S"))
                {
                    importUserGroupInfoNode.SelectSingleNode("UserGroupId").InnerText = importUserGroupInfoNode.SelectSingleNode("UserGroupId").InnerText.Replace("_S", string.Empty);
                }
                else
                {
                    importUserGroupInfoNode.ParentNode.RemoveChild(importUserGroupInfoNode);
                }
            }
            doImportUserGroup.DeleteS();
            doImportUserGroup.Dosave(this.importDir);

            importUserGroupInfoDocument.Save(System.IO.Path.Combine(this.importDir, "UserGroupInfo_X.xml"));

            importUserGroupInfoNodes = importUserGroupInfoDocument.SelectNodes("/UserGroupInfo/UserGroupInfo");
            // Each kept import group copies the values of its shared child elements onto the
            // current group with the same id.
            foreach (XmlElement importUserGroupInfoNode in importUserGroupInfoNodes)
            {
                string importGroupId = string.Empty;

                XmlNode importGroupIdeNode = importUserGroupInfoNode.SelectSingleNode("UserGroupId");
                if (importGroupIdeNode != null) { importGroupId = importGroupIdeNode.InnerText; }

                foreach (XmlElement itNode in synchUserGroupInfoNodes)
                {
                    string userGroupId = string.Empty;

                    XmlNode userGroupIdNode = itNode.SelectSingleNode("UserGroupId");
                    if (userGroupIdNode != null) { userGroupId = userGroupIdNode.InnerText; }

                    if (importGroupId == userGroupId)
                    {
                        foreach (XmlNode childNode in itNode.ChildNodes)
                        {
                            XmlNode importUserGroupInfoTempNode = importUserGroupInfoNode.SelectSingleNode(childNode.Name);
                            if (importUserGroupInfoTempNode != null)
                            {
                                childNode.InnerText = importUserGroupInfoTempNode.InnerText;
                            }
                        }
                        break;
                    }

                }
                if (string.IsNullOrEmpty(importGroupId))
                {
                    #region Just log

                    PrinterGroup.task_log(string.Format("Not Import importUserGroupInfoNode UserGroupID==>{0}<==.", importGroupId));

                    #endregion
                }
            }
            #region Temp File

            // The helper's merged data goes to synchDir, and the updated current UserGroupInfo
            // goes to mergeDir. The user step has already created mergeDir when DoImport runs the
            // steps in order.
            doImportUserGroup.MergeData("temp");
            doImportUserGroup.Dosave(this.synchDir);
            synchUserGroupInfoDocument.Save(System.IO.Path.Combine(this.mergeDir, "UserGroupInfo_X.xml"));


            #endregion
        }

        /// <summary>
        /// Builds the merged ScheduleLog from the current entries plus each import entry whose
        /// ExecuteTime and CreateTime pair, compared as trimmed text, is not already present. The
        /// result goes to mergeDir as ScheduleLog_X.xml.
        /// </summary>
        private void DoImport_SchedulerTable()
        {
            try
            {
                string schedulerLogFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ScheduleLog");
                XmlDocument schedulerDoc = new XmlDocument();
                schedulerDoc.Load(schedulerLogFile);
                XmlNodeList schedulerNodeList = schedulerDoc.SelectNodes("/ScheduleLog/ScheduleLog");
                // If the current file cannot be found or read, or the merge throws outside the
                // per-entry try, the inner catch saves the import log unchanged as the merged
                // file.
                try
                {
                    string schedulerLogFile2 = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ScheduleLog");
                    XmlDocument schedulerDoc2 = new XmlDocument();
                    schedulerDoc2.Load(schedulerLogFile2);
                    XmlNodeList schedulerNodeList2 = schedulerDoc2.SelectNodes("/ScheduleLog/ScheduleLog");

                    foreach (XmlElement schedulerNode in schedulerNodeList)
                    {
                        XmlNode schedulerTempNode = null;
                        string importError = string.Empty;
                        bool doImport = false;

                        foreach (XmlElement schedulerTempNode2 in schedulerNodeList2)
                        {
                            // Every import and current entry needs ExecuteTime and CreateTime
                            // nodes. Otherwise the exception reaches the inner catch and the
                            // import log is saved unmerged.
                            if (schedulerTempNode2.SelectSingleNode("ExecuteTime").InnerText.Trim().Equals(schedulerNode.SelectSingleNode("ExecuteTime").InnerText.Trim()) && schedulerTempNode2.SelectSingleNode("CreateTime").InnerText.Trim().Equals(schedulerNode.SelectSingleNode("CreateTime").InnerText.Trim()))
                            {
                                doImport = true;
                            }
                        }
                        if (!doImport)
                        {
                            try
                            {
                                // The row is copied as a new ScheduleLog element holding its inner
                                // XML, so attributes on the row element itself are not carried
                                // over. It is appended under the current document's last top-level
                                // node.
                                schedulerTempNode = schedulerDoc.ImportNode(schedulerNode, true);
                                XmlElement schedulerLogNode = schedulerDoc2.CreateElement("ScheduleLog");
                                schedulerLogNode.InnerXml = schedulerTempNode.InnerXml;
                                schedulerDoc2.LastChild.AppendChild(schedulerLogNode);
                            }
                            catch (Exception ex)
                            {
                                importError = ex.ToString();
                                #region Just log

                                PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", importError));

                                #endregion
                            }
                        }

                    }
                    schedulerDoc2.Save(System.IO.Path.Combine(this.mergeDir, "ScheduleLog_X.xml"));

                }
                catch
                {
                    schedulerDoc.Save(System.IO.Path.Combine(this.mergeDir, "ScheduleLog_X.xml"));

                }
            }
            catch (Exception)
            {
                // If the import log cannot be read, the current log is copied to mergeDir when one
                // exists. Otherwise no merged log is written.
                var synchUserInfoFile2 = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ScheduleLog");
                XmlDocument synchUserInfoDocument2 = new XmlDocument();
                if (synchUserInfoFile2 != null)
                {
                    synchUserInfoDocument2.Load(synchUserInfoFile2);
                    synchUserInfoDocument2.Save(System.IO.Path.Combine(this.mergeDir, "ScheduleLog_X.xml"));
                }
                return;
            }

        }

        /// <summary>
        /// Runs the ScheduleLog merge for LoginLog. An entry counts as present when a current entry
        /// has the same trimmed UserID and CreateTime.
        /// </summary>
        private void DoImport_LoginLog()
        {
            try
            {
                string loginLogFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "LoginLog");
                XmlDocument loginDoc = new XmlDocument();
                loginDoc.Load(loginLogFile);
                XmlNodeList loginNodeList = loginDoc.SelectNodes("/LoginLog/LoginLog");

                try
                {
                    string loginLogFile2 = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "LoginLog");
                    XmlDocument loginDoc2 = new XmlDocument();
                    loginDoc2.Load(loginLogFile2);
                    XmlNodeList loginNodeList2 = loginDoc2.SelectNodes("/LoginLog/LoginLog");
                    foreach (XmlElement loginNode in loginNodeList)
                    {

                        XmlNode loginTempNode = null;
                        string importError = string.Empty;
                        bool doImport = false;

                        foreach (XmlElement loginTempNode2 in loginNodeList2)
                        {
                            // Every entry on both sides needs UserID and CreateTime nodes.
                            // Otherwise the exception reaches the inner catch and the import log
                            // is saved unmerged.
                            if (loginTempNode2.SelectSingleNode("UserID").InnerText.Trim().Equals(loginNode.SelectSingleNode("UserID").InnerText.Trim()) && loginTempNode2.SelectSingleNode("CreateTime").InnerText.Trim().Equals(loginNode.SelectSingleNode("CreateTime").InnerText.Trim()))
                            {
                                doImport = true;
                            }
                        }
                        if (!doImport)
                        {
                            try
                            {
                                loginTempNode = loginDoc.ImportNode(loginNode, true);
                                XmlElement loginLogNode = loginDoc2.CreateElement("LoginLog");
                                loginLogNode.InnerXml = loginTempNode.InnerXml;
                                loginDoc2.LastChild.AppendChild(loginLogNode);
                            }
                            catch (Exception ex)
                            {
                                importError = ex.ToString();
                                #region Just log

                                PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", importError));

                                #endregion
                            }
                        }
                    }
                    loginDoc2.Save(System.IO.Path.Combine(this.mergeDir, "LoginLog_X.xml"));
                }
                catch
                {
                    loginDoc.Save(System.IO.Path.Combine(this.mergeDir, "LoginLog_X.xml"));
                }



            }
            catch (Exception)
            {

                // If the import log cannot be read, the current LoginLog is copied to mergeDir
                // when one exists.
                var informLogFile2 = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "LoginLog");
                XmlDocument informDoc2 = new XmlDocument();
                if (informLogFile2 != null)
                {
                    informDoc2.Load(informLogFile2);
                    informDoc2.Save(System.IO.Path.Combine(this.mergeDir, "LoginLog_X.xml"));
                }
                return;
            }

        }

        /// <summary>
        /// Merges action schedules, inform entities and inform settings. Import actions replace
        /// current actions of the same kind and target, and are appended when their ActionName is
        /// new. Import inform entities are appended to the current ones, and the SmtpPassword
        /// setting may be encrypted. Every file loaded before the try must exist, including the
        /// merge folder's PrinterEventAlert file.
        /// </summary>
        private void DoImport_Inform()
        {
            string informFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "InformSetting");
            XmlDocument informDoc = new XmlDocument();
            informDoc.Load(informFile);

            #region

            string importActionInfoFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ActionInfo");
            XmlDocument importActionInfoDocument = new XmlDocument();
            importActionInfoDocument.Load(importActionInfoFile);
            XmlNodeList importActionInfoNodes = importActionInfoDocument.SelectNodes("/ActionInfo/ActionInfo");

            // The merge folder is listed only now, so files written there by the earlier printer
            // step are included.
            this.mergeFiles = Directory.GetFiles(this.mergeDir, "*.xml").ToList();
            string mergePrinterEventAlertFile = this.mergeFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterEventAlert");
            XmlDocument mergePrinterAlertDoc = new XmlDocument();
            mergePrinterAlertDoc.Load(mergePrinterEventAlertFile);
            XmlNodeList mergePrinterAlertNodeList = mergePrinterAlertDoc.SelectNodes("/PrinterEventAlert/PrinterEventAlert");

            string importInformEntityFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "InformEntity");
            XmlDocument importInformEntityDocument = new XmlDocument();
            importInformEntityDocument.Load(importInformEntityFile);
            XmlNodeList importInformEntityNodes = importInformEntityDocument.SelectNodes("/InformEntity/InformEntity");

            string synchActionInfoFile = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "ActionInfo");
            XmlDocument synchActionInfoDocument = new XmlDocument();
            synchActionInfoDocument.Load(synchActionInfoFile);
            XmlNodeList synchActionInfoNodes = synchActionInfoDocument.SelectNodes("/ActionInfo/ActionInfo");

            string synchInformEntityFile = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "InformEntity");
            XmlDocument synchInformEntityDocument = new XmlDocument();
            synchInformEntityDocument.Load(synchInformEntityFile);

            #endregion

            #region

            try
            {
                foreach (XmlElement importActionInfoNode in importActionInfoNodes)
                {
                    if (importActionInfoNode.SelectSingleNode("ExecuteClass") != null && !String.IsNullOrEmpty(importActionInfoNode.SelectSingleNode("ExecuteClass").InnerText))
                    {
                        string importActionInfoNodeExecuteClass = importActionInfoNode.SelectSingleNode("ExecuteClass").InnerText;

                        // The action type is the text that starts 70 characters after the start of
                        // <actionType and ends before </actionType>. The same offset is used for
                        // every current action below.
                        int importActionIndex = importActionInfoNodeExecuteClass.IndexOf("<actionType") + 70;
                        int importActionLenght = importActionInfoNodeExecuteClass.IndexOf("</actionType>") - importActionIndex;
                        string importActionType = importActionInfoNodeExecuteClass.Substring(importActionIndex, importActionLenght);

                        string synchActionInfoNodeExecuteClass = string.Empty;
                        string synchActionType = string.Empty;
                        string importPrinterIdWords = string.Empty;
                        string synchPrinterIdWords = string.Empty;
                        string importUserIdWords = string.Empty;
                        string synchUserIdWords = string.Empty;
                        string importUserTypeWords = string.Empty;
                        string synchUserTypeWords = string.Empty;

                        // Scheduler kinds: the first current action whose type equals the import
                        // type, with the word Absolute removed from both, is removed. For example,
                        // WeeklyAbsolute and Weekly compare as equal.
                        if (importActionInfoNodeExecuteClass.Contains("DeviceInfoScheduler") || importActionInfoNodeExecuteClass.Contains("PrinterStatusScheduler") || importActionInfoNodeExecuteClass.Contains("PrinterSynchScheduler") || importActionInfoNodeExecuteClass.Contains("ADRefreshScheduler") || importActionInfoNodeExecuteClass.Contains("DeleteLogScheduler"))
                        {
                            foreach (XmlElement synchActionInfoNode in synchActionInfoNodes)
                            {
                                synchActionInfoNodeExecuteClass = synchActionInfoNode.SelectSingleNode("ExecuteClass").InnerText;
                                synchActionType = synchActionInfoNodeExecuteClass.Substring(synchActionInfoNodeExecuteClass.IndexOf("<actionType") + 70, synchActionInfoNodeExecuteClass.IndexOf("</actionType>") - synchActionInfoNodeExecuteClass.IndexOf("<actionType") - 70);

                                if (synchActionType.Replace("Absolute", "").Equals(importActionType.Replace("Absolute", "")))
                                {
                                    synchActionInfoNode.ParentNode.RemoveChild(synchActionInfoNode);
                                    break;
                                }
                            }
                        }

                        // Job log and restriction kinds: a current action is removed when its type
                        // equals the import type and the 50 characters starting at the PrinterID
                        // key are identical. That compares the key together with the text that
                        // follows it.
                        if (importActionInfoNodeExecuteClass.Contains("GetGroupJobLog") || importActionInfoNodeExecuteClass.Contains("GetJobLog") || importActionInfoNodeExecuteClass.Contains("GetGroupRestriction") || importActionInfoNodeExecuteClass.Contains("GetRestriction"))
                        {
                            foreach (XmlElement synchActionInfoNode in synchActionInfoNodes)
                            {
                                synchActionInfoNodeExecuteClass = synchActionInfoNode.SelectSingleNode("ExecuteClass").InnerText;
                                if (synchActionInfoNodeExecuteClass.Contains("<b:Key>PrinterID</b:Key>"))
                                {
                                    synchActionType = synchActionInfoNodeExecuteClass.Substring(synchActionInfoNodeExecuteClass.IndexOf("<actionType") + 70, synchActionInfoNodeExecuteClass.IndexOf("</actionType>") - synchActionInfoNodeExecuteClass.IndexOf("<actionType") - 70);
                                    // Substring throws when the import text lacks the key or has
                                    // fewer than 50 characters from it onward; the exception ends
                                    // the whole loop through the catch below.
                                    importPrinterIdWords = importActionInfoNodeExecuteClass.Substring(importActionInfoNodeExecuteClass.IndexOf("<b:Key>PrinterID</b:Key>"), 50);
                                    synchPrinterIdWords = synchActionInfoNodeExecuteClass.Substring(synchActionInfoNodeExecuteClass.IndexOf("<b:Key>PrinterID</b:Key>"), 50);

                                    if (synchActionType.Equals(importActionType) && importPrinterIdWords.Equals(synchPrinterIdWords))
                                    {
                                        synchActionInfoNode.ParentNode.RemoveChild(synchActionInfoNode);
                                        break;
                                    }
                                }
                            }
                        }

                        // Mail kinds compare the type plus 50-character windows that start at the
                        // UserID and UserType keys in both texts.
                        if (importActionInfoNodeExecuteClass.Contains("UserSendMailSchedulerAction") || importActionInfoNodeExecuteClass.Contains("MailAlert") || importActionInfoNodeExecuteClass.Contains("ResetUsageExpire"))
                        {
                            foreach (XmlElement synchActionInfoNode in synchActionInfoNodes)
                            {
                                synchActionInfoNodeExecuteClass = synchActionInfoNode.SelectSingleNode("ExecuteClass").InnerText;
                                if (synchActionInfoNodeExecuteClass.Contains("<b:Key>UserID</b:Key>") && synchActionInfoNodeExecuteClass.Contains("<b:Key>UserID</b:Key>"))
                                {
                                    synchActionType = synchActionInfoNodeExecuteClass.Substring(synchActionInfoNodeExecuteClass.IndexOf("<actionType") + 70, synchActionInfoNodeExecuteClass.IndexOf("</actionType>") - synchActionInfoNodeExecuteClass.IndexOf("<actionType") - 70);
                                    importUserIdWords = importActionInfoNodeExecuteClass.Substring(importActionInfoNodeExecuteClass.IndexOf("<b:Key>UserID</b:Key>"), 50);
                                    synchUserIdWords = synchActionInfoNodeExecuteClass.Substring(synchActionInfoNodeExecuteClass.IndexOf("<b:Key>UserID</b:Key>"), 50);
                                    synchUserTypeWords = importActionInfoNodeExecuteClass.Substring(importActionInfoNodeExecuteClass.IndexOf("<b:Key>UserType</b:Key>"), 50);
                                    importUserTypeWords = synchActionInfoNodeExecuteClass.Substring(synchActionInfoNodeExecuteClass.IndexOf("<b:Key>UserType</b:Key>"), 50);

                                    if (synchActionType.Equals(importActionType) && importUserIdWords.Equals(synchUserIdWords) && synchUserTypeWords.Equals(importUserTypeWords))
                                    {
                                        synchActionInfoNode.ParentNode.RemoveChild(synchActionInfoNode);
                                        break;
                                    }
                                }
                            }
                        }


                        // Any imported action whose ActionName is not already present in the
                        // current set is appended. A current action removed above no longer
                        // counts once it has no parent (the node list keeps the nodes it has read).
                        bool isMatch = false;
                        foreach (XmlNode synchActionInfoNode in synchActionInfoNodes)
                        {
                            string synchActionInfoNodeActionName = synchActionInfoNode.SelectSingleNode("ActionName").InnerText;

                            if (synchActionInfoNode.ParentNode != null && importActionInfoNode.SelectSingleNode("ActionName").InnerText == synchActionInfoNodeActionName)
                            {
                                isMatch = true;
                                break;
                            }
                        }

                        // The copy is a new ActionInfo element carrying the import row's inner
                        // XML. It is appended under the current document's last top-level node.
                        if (!isMatch)
                        {
                            XmlNode copyActionXml = null;
                            copyActionXml = importActionInfoDocument.ImportNode(importActionInfoNode, true);
                            XmlElement informXml = synchActionInfoDocument.CreateElement("ActionInfo");
                            informXml.InnerXml = copyActionXml.InnerXml;
                            synchActionInfoDocument.LastChild.AppendChild(informXml);
                        }


                    }
                    else
                    {
                        // Actions without an ExecuteClass are taken only when three things hold:
                        // the merge folder's PrinterEventAlert table has rows, an alert names the
                        // same ActionName, and no current action has that name. Unlike the branch
                        // above, a current action removed earlier still counts here.
                        if (mergePrinterAlertNodeList != null && mergePrinterAlertNodeList.Count > 0)
                        {
                            string importActionName = importActionInfoNode.SelectSingleNode("ActionName").InnerText;
                            bool isMatchPrinterAction = false;

                            foreach (XmlElement mergePrinterAlertNode in mergePrinterAlertNodeList)
                            {
                                string copyPrinterAlertActionName = mergePrinterAlertNode.SelectSingleNode("ActionName").InnerText;
                                if (importActionName.Equals(copyPrinterAlertActionName))
                                {
                                    isMatchPrinterAction = true;
                                    break;
                                }
                            }

                            bool isMatchPrinterActionWithSynch = false;

                            foreach (XmlNode synchActionInfoNode in synchActionInfoNodes)
                            {
                                string synchActionInfoNodeActionName = synchActionInfoNode.SelectSingleNode("ActionName").InnerText;
                                if (importActionName == synchActionInfoNodeActionName)
                                {
                                    isMatchPrinterActionWithSynch = true;
                                    break;
                                }
                            }

                            if (isMatchPrinterAction && !isMatchPrinterActionWithSynch)
                            {
                                XmlNode copyActionXmlTemp = null;
                                copyActionXmlTemp = importActionInfoDocument.ImportNode(importActionInfoNode, true);
                                XmlElement informXmlTemp = synchActionInfoDocument.CreateElement("ActionInfo");
                                informXmlTemp.InnerXml = copyActionXmlTemp.InnerXml;
                                synchActionInfoDocument.LastChild.AppendChild(informXmlTemp);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the action loop ends it. The error is logged, and
                // actions not yet reached are neither compared nor added.
                string importError = ex.ToString();
                #region Just log

                PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", importError));

                #endregion

            }
            #endregion

            #region

            // Every import inform entity is appended to the current InformEntity document without
            // a duplicate check. The combined document is saved as InformEntity_X.xml in
            // importDir.
            foreach (XmlElement importInformEntityNode in importInformEntityNodes)
            {
                XmlNode copyInformEntityXml = null;
                string importError = string.Empty;
                try
                {
                    copyInformEntityXml = importInformEntityDocument.ImportNode(importInformEntityNode, true);
                    XmlElement entityXml = synchInformEntityDocument.CreateElement("InformEntity");
                    entityXml.InnerXml = copyInformEntityXml.InnerXml;

                    synchInformEntityDocument.LastChild.AppendChild(entityXml);
                }
                catch (Exception ex)
                {
                    importError = ex.ToString();
                    #region Just log

                    PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", importError));

                    #endregion
                }
            }
            synchInformEntityDocument.Save(System.IO.Path.Combine(this.importDir, "InformEntity_X.xml"));

            // When the import file is that InformEntity_X.xml in importDir, as the name match
            // implies, this reload reads the combined document just saved.
            importInformEntityDocument.Load(importInformEntityFile);
            importInformEntityNodes = importInformEntityDocument.SelectNodes("/InformEntity/InformEntity");
            foreach (XmlElement importInformEntityNode in importInformEntityNodes)
            {
                string importError = string.Empty;
                try
                {
                    // Child elements named InformEntity inside each entity row are renamed
                    // InformEntityC and keep their inner XML.
                    foreach (XmlNode childNode in importInformEntityNode.ChildNodes)
                    {
                        if (childNode.Name.Equals("InformEntity"))
                        {
                            XmlElement element = importInformEntityDocument.CreateElement("InformEntityC");
                            element.InnerXml = childNode.InnerXml;
                            childNode.ParentNode.ReplaceChild(element, childNode);
                        }
                    }
                }
                catch (Exception ex)
                {
                    importError = ex.ToString();
                    #region Just log

                    PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", importError));
                    #endregion
                }
            }
            #endregion

            // The SmtpPassword value is encrypted when no DB version was found, or when VerCompare
            // of the import version against 1.0.15 returns false. An empty value is left as is.
            if (!isDBVer || !Ralmevex.Valronia.Biz.Service.Action.DoImport.VerCompare(this.importDBVer, "1.0.15"))
            {
                XmlNodeList importInformSettingNodes = informDoc.SelectNodes("/InformSetting/InformSetting");
                foreach (XmlElement importInformSettingNode in importInformSettingNodes)
                {
                    string informKeyName = importInformSettingNode.SelectSingleNode("InformKey").InnerText;
                    if (!string.IsNullOrEmpty(informKeyName) && informKeyName.Equals("SmtpPassword"))
                    {
                        string informKeyValue = importInformSettingNode.SelectSingleNode("InformValue").InnerText;
                        if (!string.IsNullOrEmpty(informKeyValue))
                        {
                            importInformSettingNode.SelectSingleNode("InformValue").InnerText = Ralmevex.Valronia.Biz.Service.Action.DoImport.EncryptedPasswordData(informKeyValue);
                        }
                    }
                }
            }
            // The schema declaration of the InformEntity column is matched as exact text. It is
            // rewritten to declare InformEntityC, with a RealName property of InformEntity,
            // matching the renamed elements. Setting InnerXml re-parses the whole document; a
            // declaration that differs in any character is left unchanged.
            importInformEntityDocument.InnerXml = importInformEntityDocument.InnerXml.Replace("<xs:element name=\"InformEntity\" msprop:IsSelectColumn=\"True\" type=\"xs:string\" minOccurs=\"0\" />", "<xs:element name=\"InformEntityC\" msprop:IsSelectColumn=\"True\" type=\"xs:string\" minOccurs=\"0\" msprop:RealName=\"InformEntity\"/>");
            #region Temp File
            // The current actions, the reloaded entity document and the settings, possibly with an
            // encrypted password, become the merged files.
            synchActionInfoDocument.Save(System.IO.Path.Combine(this.mergeDir, "ActionInfo_X.xml"));
            importInformEntityDocument.Save(System.IO.Path.Combine(this.mergeDir, "InformEntity_X.xml"));
            informDoc.Save(System.IO.Path.Combine(this.mergeDir, "InformSetting_X.xml"));
            #endregion
        }

        /// <summary>
        /// Merges the two cost files, each in its own try, so a failure in one does not stop the
        /// other; the failing part writes no file. Names are matched with only .xml removed, so the
        /// files must be named exactly cprof.xml and ccprof.xml in both the import and current
        /// folders.
        /// </summary>
        private void DoImport_Kakingaku()
        {
            try
            {
                string importCostDoc = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == "cprof");
                XmlDocument importCostXml = new XmlDocument();
                importCostXml.Load(importCostDoc);

                string synchCostDoc = this.currentFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == "cprof");
                XmlDocument synchCostXml = new XmlDocument();
                synchCostXml.Load(synchCostDoc);
                XmlNodeList synchOtherNodeList = synchCostXml.SelectNodes("/costprofile/other");

                var importNodeList = importCostXml.SelectNodes("/costprofile/other");
                // The import cost profile is kept as is unless only the current one has an other
                // section; then the first current other section is copied into it. For example,
                // current with one other and import with none gives the import plus that section.
                if (synchOtherNodeList.Count == 0 || (synchOtherNodeList.Count > 0 && importNodeList.Count > 0))
                {
                    importCostXml.Save(System.IO.Path.Combine(this.mergeDir, "cprof.xml"));
                }
                else
                {
                    XmlNode tempNode = null;

                    tempNode = importCostXml.ImportNode(synchCostXml.SelectSingleNode("/costprofile/other"), true);
                    XmlElement otherXml = importCostXml.CreateElement("other");
                    otherXml.InnerXml = tempNode.InnerXml;
                    importCostXml.LastChild.AppendChild(otherXml);

                    importCostXml.Save(System.IO.Path.Combine(this.mergeDir, "cprof.xml"));
                }
            }
            catch (Exception) { }
            try
            {
                string importCCostDoc = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == "ccprof");
                XmlDocument importCCostXml = new XmlDocument();
                importCCostXml.Load(importCCostDoc);
                XmlNodeList importCNodeList = importCCostXml.SelectNodes("/formula/cost");

                string synchCCostDoc = this.currentFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == "ccprof");
                XmlDocument synchCCostXml = new XmlDocument();
                synchCCostXml.Load(synchCCostDoc);
                XmlNodeList synchNodeList = synchCCostXml.SelectNodes("/formula/cost");

                // Cost entries pair by their id attribute. For a pair, each child of the current
                // entry takes the text of the import child with the same name. An unpaired import
                // entry is appended as a new cost element with its id and inner XML.
                foreach (XmlElement importNode in importCNodeList)
                {
                    bool isMath = false;

                    foreach (XmlElement synchNode in synchNodeList)
                    {
                        if (synchNode.GetAttribute("id").Equals(importNode.GetAttribute("id")))
                        {
                            foreach (XmlNode item in synchNode.ChildNodes)
                            {
                                XmlNode temp = importNode.SelectSingleNode(item.Name);
                                if (temp != null)
                                {
                                    item.InnerText = temp.InnerText;
                                }
                            }

                            isMath = true;
                            break;
                        }
                    }
                    if (!isMath)
                    {
                        XmlNode tempNode = null;
                        string importError = string.Empty;
                        try
                        {
                            tempNode = importCCostXml.ImportNode(importNode, true);
                            XmlElement inCostXml = synchCCostXml.CreateElement("cost");
                            XmlAttribute id = synchCCostXml.CreateAttribute("id");
                            id.Value = importNode.GetAttribute("id");
                            // The id attribute belongs to synchCCostXml and is set on inCostXml,
                            // the element that is appended.
                            ((XmlElement)tempNode).SetAttribute("id", id.Value);
                            inCostXml.InnerXml = tempNode.InnerXml;
                            inCostXml.Attributes.SetNamedItem(id);
                            synchCCostXml.LastChild.AppendChild(inCostXml);
                        }
                        catch (Exception ex)
                        {
                            importError = ex.ToString();
                            #region Just log

                            PrinterGroup.task_log(string.Format("Not Import importUserInfoNode UserID==>{0}<==.", importError));

                            #endregion
                        }
                    }
                }

                // The current formula, with paired entries updated and new entries appended,
                // becomes the merged ccprof.xml.
                synchCCostXml.Save(System.IO.Path.Combine(this.mergeDir, "ccprof.xml"));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Copies each mail template named in ExportAction.Mailtemp into mergeDir as name.xml. It
        /// takes the import folder's file when one exists and the current folder's otherwise. Files
        /// match with only .xml removed, so a name T matches T.xml. One try covers the loop, so a
        /// failure silently ends the copying of the remaining templates.
        /// </summary>
        private void DoImport_Mailtemplate()
        {
            try
            {
                KeyValuePair<string, List<string>> it = ExportAction.Mailtemp;

                foreach (string name in it.Value)
                {
                    string importFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == name);
                    string synchFile = this.currentFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[.]xml", string.Empty) == name);
                    XmlDocument copyMailXml = new XmlDocument();
                    if (string.IsNullOrEmpty(importFile))
                    {
                        copyMailXml.Load(synchFile);
                        copyMailXml.Save(System.IO.Path.Combine(this.mergeDir, name + ".xml"));
                    }
                    else
                    {
                        copyMailXml.Load(importFile);
                        copyMailXml.Save(System.IO.Path.Combine(this.mergeDir, name + ".xml"));
                    }
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Do synch printer table.
        /// </summary>
        private void DoImport_PrinterTable()
        {
            // Matches import printers to the current printers in synchDir by MAC, and moves
            // matched import printers and all related tables to the current PrinterId. Unmatched
            // printers are dropped, and matched values are copied onto the current rows.
            // PrinterInfo and every helper's tables are saved into mergeDir. Without an import
            // PrinterInfo file, the method returns and writes nothing.
            string importPrinterFile = this.importFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterInfo");
            XmlDocument importPrinterDocument = new XmlDocument();

            if (importPrinterFile != null)
                importPrinterDocument.Load(importPrinterFile);
            else
                return;
            XmlNodeList importPrinterInfoNodes = importPrinterDocument.SelectNodes("/PrinterInfo/PrinterInfo");

            string synchPrinterFile = this.synchFiles.Find((string file) => Regex.Replace(new FileInfo(file).Name, "[_]X[.]xml", string.Empty) == "PrinterInfo");
            XmlDocument synchPrinterDocument = new XmlDocument();
            // A missing current file leaves this document empty, so no printer matches and every
            // import printer is dropped below.
            if (synchPrinterFile != null)
                synchPrinterDocument.Load(synchPrinterFile);
            XmlNodeList synchPrinterInfoNodes = synchPrinterDocument.SelectNodes("/PrinterInfo/PrinterInfo");

            // DoImport_PrinterTable
            DoImportPrinterKakinlog doKakingaku = new DoImportPrinterKakinlog(this.importFiles, this.synchFiles);
            // doAlerts is passed to the group helper and doGroup to the settings helper. Both also
            // sit in the list, so they receive the calls below directly as well, in list order.
            DoImportPrinterEventAlert doAlerts = new DoImportPrinterEventAlert(this.importFiles, this.synchFiles, "");
            DoImportPrinterGroup doGroup = new DoImportPrinterGroup(this.importFiles, this.synchFiles, doAlerts);
            List<DoImport> doImports = new List<DoImport>
                                           {
                                                doGroup,
                                                new DoImportPrinterSetting(this.importFiles, this.synchFiles, doGroup),
                                                doKakingaku,
                                                DoMergeActionPrinterID.GetInstance(this.importFiles, "P_"), 
                                                new DoImportChangedCount(this.importFiles, this.synchFiles), 
                                                new DoImportConfig(this.importFiles, this.synchFiles), 
                                                new DoImportDiscovery(this.importFiles, this.synchFiles),
                                                new DoImportIsMFP(this.importFiles, this.synchFiles), 
                                                new DoImportPageCount(this.importFiles, this.synchFiles),
                                                new DoImportNumber(this.importFiles, this.synchFiles), 
                                                new DoImportStatus(this.importFiles, this.synchFiles), 
                                                new DoImportSupply(this.importFiles, this.synchFiles),
                                                new DoImportTray(this.importFiles, this.synchFiles), 
                                                new DoImportVariables(this.importFiles, this.synchFiles),
                                                doAlerts
                                           };

            if (importPrinterInfoNodes != null)
            {
                // 取得可用的打印机
                foreach (XmlElement importPrinterInfoNode in importPrinterInfoNodes)
                {
                    string importMacAddress = string.Empty;
                    string importPrinterID = string.Empty;
                    string syncPrinterID = string.Empty;

                    XmlNode importPrinterInfoNodeMacNode = importPrinterInfoNode.SelectSingleNode("Mac");
                    XmlNode importPrinterInfoNodePrinterIdNode = importPrinterInfoNode.SelectSingleNode("PrinterId");
                    if (importPrinterInfoNodeMacNode != null) { importMacAddress = importPrinterInfoNodeMacNode.InnerText; }
                    if (importPrinterInfoNodePrinterIdNode != null) { importPrinterID = importPrinterInfoNodePrinterIdNode.InnerText; }

                    // Mac
                    string tempMacAddress = string.Empty;
                    // The first current printer whose trimmed Mac equals the import printer's
                    // trimmed MAC is the match, so an empty import MAC matches a current printer
                    // whose Mac is also empty. For example, import PrinterId 12 matched to current
                    // PrinterId 3 becomes 3_S, and every helper receives MergeID with 12 and 3.
                    foreach (XmlElement synchPrinterInfoNode in synchPrinterInfoNodes)
                    {
                        XmlNode synchPrinterInfoNodeMacNode = synchPrinterInfoNode.SelectSingleNode("Mac");
                        if (synchPrinterInfoNodeMacNode != null)
                        {
                            tempMacAddress = synchPrinterInfoNodeMacNode.InnerText.Trim();
                            if (importMacAddress.Trim() == tempMacAddress)
                            {
                                XmlNode synchPrinterInfoNodePrinterIdNode = synchPrinterInfoNode.SelectSingleNode("PrinterId");
                                if (synchPrinterInfoNodePrinterIdNode != null) { syncPrinterID = synchPrinterInfoNodePrinterIdNode.InnerText; }

                                XmlNode tempPrinterID = importPrinterInfoNode.SelectSingleNode("PrinterId");
                                if (tempPrinterID != null)
                                {
                                    // 更新临时文件下数据的PrinterID
                                    // 为了保持整体系统的打印机的PrinterID一致，做系统打印机PrinterID统一更新主。
                                    tempPrinterID.InnerText = syncPrinterID + "_S";
                                }

                                // merge actionschedule
                                foreach (DoImport doImport in doImports)
                                {
                                    doImport.MergeID(importPrinterID, syncPrinterID);
                                }
                                break;
                            }
                        }
                    }

                    // Unmatched printers are only logged here; they are removed below.
                    if (string.IsNullOrEmpty(syncPrinterID))
                    {
                        #region Just log

                        PrinterGroup.task_log(string.Format("Not Import importPrinterInfoNode PrinterID==>{0}<==.", importPrinterID));

                        #endregion
                    }
                }
                // delete temp
                XmlDocument copyPrinterDocument2 = new XmlDocument();
                // The edit runs on a copy loaded from InnerXml, walking backwards so that removing
                // a node does not shift the indexes still to be visited. The copy then replaces
                // the import document's content. Every row needs a PrinterId node.
                copyPrinterDocument2.LoadXml(importPrinterDocument.InnerXml);
                XmlNodeList copyPrinterInfoNodes2 = copyPrinterDocument2.SelectNodes("/PrinterInfo/PrinterInfo");
                for (int i = copyPrinterInfoNodes2.Count - 1; i >= 0; i--)
                {
                    XmlNode importPrinterNode = copyPrinterInfoNodes2.Item(i);
                    if (!copyPrinterInfoNodes2.Item(i).SelectSingleNode("PrinterId").InnerText.Contains("_S"))
                    {
                        importPrinterNode.ParentNode.RemoveChild(importPrinterNode);
                    }
                }
                importPrinterDocument.InnerXml = copyPrinterDocument2.InnerXml;

                // Replace for "_S"
                XmlNodeList copyPrinterInfoNodes = importPrinterDocument.SelectNodes("/PrinterInfo/PrinterInfo");
                if (copyPrinterInfoNodes != null)
                {
                    foreach (XmlElement importPrinterInfoNode in copyPrinterInfoNodes)
                    {
                        XmlNode importPrinterInfoNodePrinterIdNode = importPrinterInfoNode.SelectSingleNode("PrinterId");
                        if (importPrinterInfoNodePrinterIdNode != null)
                        {
                            string importPrinterID = importPrinterInfoNodePrinterIdNode.InnerText.Replace("_S", string.Empty);
                            importPrinterInfoNodePrinterIdNode.InnerText = importPrinterID;
                        }
                    }
                }

                // All helpers run DeleteWithoutS before any helper runs DeleteS, and the group
                // helper then merges its data.
                foreach (DoImport doImport in doImports)
                {
                    doImport.DeleteWithoutS();
                }

                foreach (DoImport doImport in doImports)
                {
                    doImport.DeleteS();
                }

                doGroup.MergeData();

                // Do printerTable
                if (copyPrinterInfoNodes != null)
                {
                    // For each kept printer, the current row with the same PrinterId takes every
                    // import child value. Children it lacks are added, unlike in the user and
                    // group steps. Each helper then merges the data for that PrinterId.
                    foreach (XmlElement importPrinterInfoNode in copyPrinterInfoNodes)
                    {
                        string printerID = string.Empty;

                        XmlNode importPrinterInfoNodePrinterIdNode = importPrinterInfoNode.SelectSingleNode("PrinterId");
                        if (importPrinterInfoNodePrinterIdNode != null) { printerID = importPrinterInfoNodePrinterIdNode.InnerText; }

                        foreach (XmlElement syncPrinterInfoNode in synchPrinterInfoNodes)
                        {
                            string syncPrinterID = string.Empty;

                            XmlNode syncPrinterInfoNodePrinterIdNode = syncPrinterInfoNode.SelectSingleNode("PrinterId");
                            if (syncPrinterInfoNodePrinterIdNode != null) { syncPrinterID = syncPrinterInfoNodePrinterIdNode.InnerText; }

                            if (syncPrinterID == printerID)
                            {
                                foreach (XmlNode importPrinterInfoChildNode in importPrinterInfoNode.ChildNodes)
                                {
                                    XmlNode syncPrinterInfoChildNode = syncPrinterInfoNode.SelectSingleNode(importPrinterInfoChildNode.Name);
                                    if (syncPrinterInfoChildNode != null)
                                    {
                                        syncPrinterInfoChildNode.InnerText = importPrinterInfoChildNode.InnerText;
                                    }
                                    else
                                    {
                                        XmlElement tempXml = synchPrinterDocument.CreateElement(importPrinterInfoChildNode.Name);
                                        tempXml.InnerText = importPrinterInfoChildNode.InnerText;
                                        syncPrinterInfoNode.AppendChild(tempXml);
                                    }
                                }

                                foreach (DoImport doImport in doImports)
                                {
                                    doImport.MergeData(printerID);
                                }

                                break;
                            }
                        }

                        // An import row without a PrinterId text is only logged.
                        if (string.IsNullOrEmpty(printerID))
                        {
                            #region Just log

                            PrinterGroup.task_log(string.Format("Not Import importPrinterInfoNode PrinterID==>{0}<==.", printerID));

                            #endregion
                        }
                    }
                }
            }

            if (!System.IO.Directory.Exists(this.mergeDir))
            {
                System.IO.Directory.CreateDirectory(this.mergeDir);
            }

            // The merged current PrinterInfo and each helper's tables are written into mergeDir,
            // which is created first when missing.
            synchPrinterDocument.Save(System.IO.Path.Combine(this.mergeDir, "PrinterInfo_X.xml"));
            foreach (DoImport doImport in doImports)
            {
                doImport.Dosave(this.mergeDir);
            }
        }

        /// <summary>
        /// Do import System Setting.
        /// </summary>
        private void DoImport_SystemSetting()
        {
            // The system settings helper merges the import and synch tables itself and saves the
            // result into mergeDir.
            DoImportSystemSetting doSystemSetting = new DoImportSystemSetting(this.importFiles, this.synchFiles);
            doSystemSetting.MergeData();
            doSystemSetting.DoSave(this.mergeDir);
        }

        /// <summary>
        /// Do import Group Prior.
        /// </summary>
        private void DoImport_GroupPrior()
        {
        }



        /// <summary>
        /// Do import MailTemplate.
        /// </summary>
        private void DoImport_MailTemplate()
        {
        }

        /// <summary>
        /// Returns a cryptographically random number in [0, maxValue).
        /// </summary>
        /// <param name="maxValue">Exclusive upper bound.</param>
        /// <returns>Random number.</returns>
        private static int NextSecureInt(int maxValue)
        {
            // A new generator is created and disposed on every call. Four random bytes are read as
            // an unsigned 32-bit value and reduced modulo maxValue.
            byte[] buffer = new byte[4];
            using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(buffer);
            }

            // maxValue must be positive; 0 would divide by zero. For example, bytes 0D 00 00 00
            // read as 13 on a little-endian machine, and 13 % 10 gives 3. With maxValue 9 the
            // result indexes firstPins from '1' to '9'.
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
        }
    }
}
