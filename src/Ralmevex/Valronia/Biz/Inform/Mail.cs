/*
 * Mail gathers a sender, To/CC/BCC recipients, a title, a message and attachment paths through its
 * setters, then Send checks them and builds a ComMail from the ComApi email manager. Send takes
 * the mail server settings from InformFactory when Server was not assigned. Recipient addresses
 * come from the "email" property of users and groups, plus the optional test and single addresses.
 * When the attachments together exceed the server's size limit, any file that is too large by
 * itself is dropped and each remaining file goes out in its own message. Send returns 1 only when
 * every send succeeds. Setters throw GaiaException on null input, and on empty input for the from
 * values and the title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Common.User;
using Ralmevex.Valronia.Biz.Common.Log;
using Ralmevex.Valronia.Biz.Common.SystemMonitor;
using Ralmevex.Valronia.Biz.Common.ComApi;

using Ralmevex.Valronia.Biz.Common.Setting;

namespace Ralmevex.Valronia.Biz.Inform
{
    /// <summary>
    /// Send removes oversized paths from the stored attachment list itself, so calling Send again
    /// works on the reduced list.
    /// </summary>
    public class Mail : IMail
    {
        #region Declarations

        //! @var USERPROPERTYEMAIL
        //! @brief User's Property of Mail address
        private const string USERPROPERTYEMAIL = "email";

        //! @var bcc
        private List<IUser> bcc;

        //! @var cc
        private List<IUser> cc;

        //! @var files
        private List<string> files;

        //! @var from
        private string from;

        //! @var fromAddress
        private string fromAddress;

        //! @var message
        private string message;

        //! @var title
        private string title;

        //! @var to
        private List<IUser> to;

        //! @var toGroup
        private List<IUserGroup> toGroup;
        #endregion

        #region constructors
        /**
         @brief      The constructor of Mail class
         */
        public Mail()
        {
            // The sender name and address default to the MailServer instance's DisplayName and
            // FromMailAddress until SetFrom overrides them. message starts empty, so
            // SetMailMessage is optional, but title has no default and must be set before Send.
            from=MailServer.GetInstance().DisplayName;
            fromAddress=MailServer.GetInstance().FromMailAddress;
            message=string.Empty;
        }
        #endregion 

        #region properties

        //! @property Server
        public MailServer Server {get;set;}

        //! @property TestMailAddress
        public string TestMailAddress {get;set;}

        //! @property SingleMailAddress
        public string SingleMailAddress {get;set;}

        #endregion

        #region methods

        /**
         @brief
         @param  name
         @param  address
         @return None
         */
        public void SetFrom( string name, string address )
        {
            // Both checks run before any assignment, so a rejected call leaves the previous sender
            // name and address unchanged.
            if (string.IsNullOrEmpty(name))
            {
                throw new GaiaException("fromName is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            if (string.IsNullOrEmpty(address))
            {
                throw new GaiaException("fromAddress is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }
            from = name;
            fromAddress = address;
        }

        /**
         @brief      Setting mail receiver.
         @param      user User object
         @return     Not used
         */
        public void SetTo( IUser user )
        {
            if(user == null)
            {
                 throw new GaiaException("SetTo User is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            // The recipient list is created on first use, so it stays null when no To user was
            // ever set.
            if (to == null)
            {
                to = new List<IUser>();
            }
            // A user is skipped when their GetUserID equals that of a user already listed, so
            // adding the same user twice gives one entry.
            if (!to.Any(p => p.GetUserID() == user.GetUserID()))
            {
                to.Add(user);
            }
        }

        /**
         @brief      Setting mail receivers.
         @param      userGroup User group object
         @return     Not used
         */
        public void SetTo( IUserGroup userGroup )
        {
            if(userGroup == null)
            {
                throw new GaiaException("SetTo UserGroup is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            if (to == null)
            {
                to = new List<IUser>();
            }
            // Members of the group go into the To list with the same user-ID duplicate check used
            // for single users.
            List<IUser> Temp = userGroup.GetUser();
            foreach (IUser user in Temp)
            {
                if (!to.Any(p => p.GetUserID() == user.GetUserID()))
                {
                    to.Add(user);
                }
            }
            if (toGroup==null)
            {
                toGroup = new List<IUserGroup>();
            }
            // The group itself is kept so that Send can add the group's own email property as an
            // address. Adding the same group twice stores it twice, but Send's Contains check
            // keeps its address from repeating.
            toGroup.Add(userGroup);
        }

        /**
         @brief      Setting mail receivers.
         @param      isWithUser True = setting user and futher setting group, false = setting group only
         @param      userGroup  User group object
         @return     Not used
         */
        public void SetTo(IUserGroup userGroup, bool isWithUser )
        {
            // This overload is not part of IMail. With isWithUser false, the members are not
            // added, so only the group's own email property reaches MailTo in Send.
            if (userGroup == null)
            {
                throw new GaiaException("SetTo UserGroup is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            if (to == null)
            {
                to = new List<IUser>();
            }
            if (isWithUser)
            {
                List<IUser> Temp = userGroup.GetUser();
                foreach (IUser user in Temp)
                {
                    if (!to.Any(p => p.GetUserID() == user.GetUserID()))
                    {
                        to.Add(user);
                    }
                }
            }
            if (toGroup == null)
            {
                toGroup = new List<IUserGroup>();
            }
            toGroup.Add(userGroup);
        }

        /**
         @brief      Setting mail CCreceivers.
         @param      userGroup User group object
         @return     Not used
         */
        public void SetMailCC( IUserGroup userGroup )
        {
            if (userGroup == null)
            {
                throw new GaiaException("SetMailCC UserGroup is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            if (cc == null)
            {
                cc = new List<IUser>();
            }
            List<IUser> Temp = userGroup.GetUser();
            foreach (IUser user in Temp)
            {
                // CC members are checked by user ID against the CC list only. A user can therefore
                // appear in both To and CC.
                if (!cc.Any(p => p.GetUserID() == user.GetUserID()))
                {
                    cc.Add(user);
                }
            }
        }

        /**
         @brief      Setting mail CCreceivers.
         @param      user User object
         @return     Not used
         */
        public void SetMailCC( IUser user )
        {
            if (user == null)
            {
                throw new GaiaException("SetMailCC user is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            if (cc == null)
            {
                cc = new List<IUser>();
            }
            if (!cc.Any(p => p.GetUserID() == user.GetUserID()))
            {
                cc.Add(user);
            }
        }

        /**
         @brief      Setting mail BCC receivers.
         @param      userGroup User group object
         @return     Not used
         */
        public void SetMailBCC( IUserGroup userGroup )
        {
            if (userGroup == null)
            {
                throw new GaiaException("SetMailBCC UserGroup is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            if (bcc == null)
            {
                bcc = new List<IUser>();
            }
            List<IUser> Temp = userGroup.GetUser();
            foreach (IUser user in Temp)
            {
                // BCC members are checked by user ID against the BCC list only, separately from To
                // and CC.
                if (!bcc.Any(p => p.GetUserID() == user.GetUserID()))
                {
                    bcc.Add(user);
                }
            }
        }

        /**
         @brief      Setting mail BCC receivers.
         @param      user user object
         @return     Not used
         */
        public void SetMailBCC( IUser user )
        {
            if (user == null)
            {
                throw new GaiaException("SetMailBCC user is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            if (bcc == null)
            {
                bcc = new List<IUser>();
            }            
            if (!bcc.Any(p => p.GetUserID() == user.GetUserID()))
            {
                bcc.Add(user);
            }
        }

        /**
         @brief      Setting mail title.
         @param      title Mail title.
         @return     Not used
         */
        public void SetMailTitle( string title )
        {
            
            // An empty title is rejected here, and Send checks again in case the setter was never
            // called.
            if (string.IsNullOrEmpty(title))
            {
                throw new GaiaException("title is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }
            this.title = title;
        }

        /**
         @brief      Setting the attached file of mail.
         @param      files The attached file of mail
         @return     Not used
         */
        public void SetMailFile( List<string> files )
        {
            // A null list throws, while an empty list is accepted and only creates the stored
            // list.
            if (files == null)
            {
                throw new GaiaException("files is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }

            if(this.files==null)
            {
                this.files=new List<string>();
            }
            // Only paths not yet stored are appended, in their given order. For example, stored
            // [a] plus input [a, b] gives [a, b].
            this.files.AddRange(files.FindAll(f => !this.files.Contains(f)));
        }

        /**
         @brief      Setting mail messages.
         @param      message The mail messages
         @return     Not used
         */
        public void SetMailMessage( string message )
        {
            // Only null is rejected, so an empty message body is allowed, unlike the title.
            if (message == null)
            {
                throw new GaiaException("message is null",
                                    GaiaError.PARAMETER,
                                    GaiaLevel.WARNING);
            }
            this.message = message;
        }

        /**
         @brief      Setting the sender and recipient of mail.
         @param      name The sender
         @param      address The address for mail
         @param      title The title of mail
         @param      message The contents of the mail
         @param      user The recipient of the mail
         @param      files The affix file of the mail
         @return     Not used
         */
        public void SetMailInfo( string name, string address, string title, string message, IUser user,
                                    List<string> files )
        {
            // The setters run in this order, and any one can throw. If the title is empty, the new
            // sender is already stored while the message, recipient and files stay unchanged.
            SetFrom(name, address);
            SetMailTitle(title);
            SetMailMessage(message);
            SetTo(user);
            SetMailFile(files);
        }

        /**
         @brief      Setting the sender and recipient of mail.
         @param      name The sender
         @param      address The address for mail
         @param      mailTitle The title of mail
         @param      mailMessage The contents of the mail
         @param      userGroup The group of recipient
         @param      mailFiles The affix file of the mail
         @return     Not used
         */
        public void SetMailInfo( string name, string address, string mailTitle, string mailMessage, IUserGroup userGroup,
                                    List<string> mailFiles )
        {
            SetFrom(name, address);
            SetMailTitle(mailTitle);
            SetMailMessage(mailMessage);
            SetTo(userGroup);
            SetMailFile(mailFiles);
        }

        /**
         @brief      Send the mail information.
         @param      None
         @return     result Send results:\n
                            1 (Success),\n
                            0 (Send Email failed)\n
        */
        public int Send()
        {
            // The from values can still be empty here when the MailServer defaults were empty and
            // SetFrom was never called.
            if (string.IsNullOrEmpty(from))
            {
                throw new GaiaException("fromname is null",
                                            GaiaError.SETTING_VALUEOUTOFRANGE,
                                            GaiaLevel.WARNING);
            }

            if (string.IsNullOrEmpty(fromAddress))
            {
                throw new GaiaException("fromAddress is null",
                                            GaiaError.SETTING_VALUEOUTOFRANGE,
                                            GaiaLevel.WARNING);
            }

            if (string.IsNullOrEmpty(title))
            {
                throw new GaiaException("title is null",
                                            GaiaError.SETTING_VALUEOUTOFRANGE,
                                            GaiaLevel.WARNING);
            }

            //load mail server
            if (Server == null)
            {
                // The server is fetched only when Server is unset, so a caller can assign Server
                // before Send to use different settings.
                Server = InformFactory.GetInstance().GetComponent().GetMailManager().GetMailServer();
            }

            InformFactory informFactory = InformFactory.GetInstance();
            // This handler receives the attachment-limit notices raised below.
            IInformErrorEventHandler handle = informFactory.GetComponent().GetHandler();
            bool isAttachmentVal = false;
            bool isAttachVariable = false;

            if (files != null && files.Count != 0)
            {
                // Size and count limits apply only when the server has file limits enabled and at
                // least one attachment is set.
                if (Server.FileLimitedEnabled)
                {
                    ISettingComponent setting=SettingFactory.GetInstance().GetComponent();
                    // MaxFileSize is in KB, so the byte limit is that value times 1024. For
                    // example, 1000 gives 1,024,000 bytes.
                    var size= Server.MaxFileSize * 1024;
                    // The limit is first compared with the total size. FileInfo.Length throws
                    // FileNotFoundException for a path that does not exist, so every attachment
                    // must exist at send time. For example, files of 600,000 and 500,000 bytes
                    // total 1,100,000, which is over 1,024,000, so each is sent alone.
                    var totalSize=files.Select(file => new FileInfo(file).Length).Sum(); 
                    if(totalSize> size)
                    {
                        isAttachmentVal = true;                                   //attachments exceeded upper limit, send them one by one
                        for (int i = 0; i < files.Count; i++)
                        {
                            var fileSize = new FileInfo( files[i]).Length;
                            {
                                if(fileSize > size)
                                {
                                    // A single file over the limit can never be sent, so it is
                                    // removed from the stored list and a notice is raised once
                                    // after the loop.
                                    files.Remove(files[i]);
                                    isAttachVariable = true;
                                    // Stepping i back re-examines the element that moved into
                                    // index i after the removal, so consecutive oversized files
                                    // are all caught.
                                    i--;
                                }
                            }
                        }
                    }
                    if(isAttachVariable)
                    {
                        handle.Send("File size is Exceeded",string.Empty); 
                    }

                    // Exceeding MaxFileNumber only raises a notice. The files are still attached
                    // and sent.
                    int fileNumber = Server.MaxFileNumber;
                    if (files.Count > fileNumber)
                    {
                        handle.Send("File number is Exceeded", string.Empty);
                    }

                }
            }

            ComApiFactory comApiFactory = ComApiFactory.GetInstance();
            IComApiComponent comApi = comApiFactory.GetComponent();
            IComEmailManager emailManager = comApi.GetEmailManager();
            ComMail comMail = emailManager.CreateMail();
            comMail.MailFrom = fromAddress;
            comMail.Friendly = from;
            {
                // MailTo starts as a new list. Group addresses are added first, then user
                // addresses, each skipped when empty or already present.
                comMail.MailTo = new List<string>();
                if (toGroup!=null)
                {
                    foreach (IUserGroup group in toGroup)
                    {
                        if(group.GetPropertys()!=null)
                        {
                            string val=string.Empty;
                            if(group.GetPropertys().TryGetValue(USERPROPERTYEMAIL,out val))
                            {
                                if ( !string.IsNullOrEmpty(val) && !comMail.MailTo.Contains(val))
                                {
                                    comMail.MailTo.Add(val);
                                }
                            }
                        }
                    }
                }

                if (to!=null)
                {
                    foreach (IUser user in to)
                    {
                        if (user.GetPropertys()!=null)
                        {
                            string val=string.Empty;
                            if (user.GetPropertys().TryGetValue(USERPROPERTYEMAIL, out val))
                            {
                                if (!string.IsNullOrEmpty(val) && !comMail.MailTo.Contains(val))
                                {
                                    comMail.MailTo.Add(val);
                                }
                            }
                        }
                    
                    }
                }
               
                // The test and single addresses are raw strings added after the user addresses,
                // with the same duplicate check.
                if (!string.IsNullOrEmpty(TestMailAddress)
                            && !comMail.MailTo.Contains(TestMailAddress))
                {
                    comMail.MailTo.Add(TestMailAddress);
                }
                
                if (!string.IsNullOrEmpty(SingleMailAddress)
                            && !comMail.MailTo.Contains(SingleMailAddress))
                {
                    comMail.MailTo.Add(SingleMailAddress);
                }
                
                // Copy and blind copy users are read by the same e-mail property as the To users.
                foreach (IUser user in cc ?? new List<IUser>())
                {
                    // CC and BCC addresses are added without a duplicate check, unlike MailTo.
                    string val;
                    if (user.GetPropertys() != null && user.GetPropertys().TryGetValue(USERPROPERTYEMAIL, out val) && !string.IsNullOrEmpty(val))
                    {
                        comMail.MailCC.Add(val);
                    }
                }
                foreach (IUser user in bcc ?? new List<IUser>())
                {
                    string val;
                    if (user.GetPropertys() != null && user.GetPropertys().TryGetValue(USERPROPERTYEMAIL, out val) && !string.IsNullOrEmpty(val))
                    {
                        comMail.MailBCC.Add(val);
                    }
                }
            }
            // At least one To address is required. Recipients set only through CC or BCC still
            // cause this exception.
            if (comMail.MailTo.Count == 0)
            {
                throw new GaiaException("MailTo is null",
                                            GaiaError.SETTING_VALUEOUTOFRANGE,
                                            GaiaLevel.WARNING);
            }

            comMail.Subject = title;
            // A mail with no attachments gets an empty file list rather than null.
            if (files == null)
            {
                comMail.FileList=(new List<string>());
            }
            else
            {
                comMail.FileList = files;
            }
            comMail.TextData = message;
            comMail.EnableTLS = Server.SmtpIsSupportTLS;
            comMail.ServerName = Server.SmtpServer;
            // uint.Parse throws when the configured SMTP port is not a non-negative number.
            comMail.PortNumber = uint.Parse(Server.SmtpPort);
            // Credentials are passed only when the server requires authentication.
            if (Server.MailAuth != MailAuth.NotNecessary)
            {
                comMail.SetMailAuth(Server.MailAuth, Server.SmtpUserName, Server.SmtpPassword);
            }
            comMail.TimeOut = ((uint)Server.SmtpTimeOut);

            if (isAttachmentVal)                                //send the attachment one by one.
            {
                // If the size check removed every file, nothing is sent and Send returns 0.
                if (files.Count != 0)
                {
                    var sentCount = 0;
                    foreach (var file in files)
                    {
                        var fileLists = new List<string> { file };
                        // The same ComMail is reused with only the file list replaced, so every
                        // message has the same recipients, subject and body.
                        comMail.FileList = fileLists;
                        if (comMail.Send())
                        {
                            sentCount++;
                        }
                    }
                    // A partial success still returns 0. For example, sending 3 files where 2
                    // succeed gives 0.
                    if (sentCount == files.Count)
                    {
                        return 1;
                    }
                }
            }
            else
            {
                // In the normal case, all attachments go in one message and the result of that
                // single send decides the return value.
                if (comMail.Send())
                {
                    return 1;
                }
            }
            return 0;
        }
        #endregion
    }
}
