/*
 * Applies string key-value pairs to the mail server settings obtained from the inform component
 * and persists them with one Save call. Values are parsed into an attachment count, an attachment
 * size and a file-limit flag before being assigned.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.Inform;
using Ralmevex.Valronia.Biz.Inform;
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class SaveMailConfigAction : Action {

        private readonly Dictionary<string, string> _dic;

        /// <summary>
        /// The dictionary is stored as given; if it is null or empty, DoExecute only fetches the
        /// mail server and changes nothing.
        /// </summary>
        public SaveMailConfigAction(Dictionary<string, string> dic) 
        {
            this._dic = dic;
        }

        public override void DoExecute(Action act) 
        {
            InformComponent inform = InformFactory.GetInstance().GetComponent();
            IMailManager mailMng = inform.GetMailManager();
            MailServer mailServer = mailMng.GetMailServer();
            // Only the three recognised keys (case-insensitive) are applied. An empty or
            // unparsable value leaves the current setting unchanged. Save runs only when at least
            // one key is present.
            if (this._dic != null && this._dic.Count > 0)
            {
                int i = 0;
                bool boolean = false;
                // Keys differing only in case map to the same setting, so if both
                // "MaxAttachmentCount" and "maxattachmentcount" are present, the one enumerated
                // later wins.
                foreach (var key in this._dic.Keys)
                {
                    switch (key.ToLowerInvariant()) 
                    {
                        case "maxattachmentcount":
                            // Here continue moves on to the next key, the same outcome as break,
                            // since nothing follows the switch.
                            if (string.IsNullOrEmpty(this._dic[key]))
                                continue;
                            if (!int.TryParse(this._dic[key], out i))
                                continue;
                            mailServer.MaxFileNumber = i;
                            break;
                        case "maxattachmentsize":
                            if (string.IsNullOrEmpty(this._dic[key]))
                                continue;
                            if (!int.TryParse(this._dic[key], out i))
                                continue;
                            mailServer.MaxFileSize = i;
                            break;
                        case "filelimitedenabled":
                            if (!string.IsNullOrEmpty(this._dic[key]))
                                if (bool.TryParse(this._dic[key], out boolean))
                                    mailServer.FileLimitedEnabled = boolean;
                            break;
                    }
                }
                // Save runs even when no key was recognised or every value failed to parse; for
                // example, {"MaxAttachmentSize":"abc"} leaves MaxFileSize unchanged and still
                // saves.
                mailServer.Save();
            }
        }
    }
}
