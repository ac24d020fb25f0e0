/*
 * Replaces the POP3 and SMTP passwords on the mail server object returned by the mail manager with
 * the output of DecryptedPasswordData; this action sets no result on act.
 */
using Ralmevex.Valronia.Biz.Common.Inform;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 恢复成功登录密码事件
    /// </summary>
    public class RecoverMailServerAction : Action
    {
        public RecoverMailServerAction()
        {
        }

        public override void DoExecute(Action act)
        {
            var inform = InformFactory.GetInstance().GetComponent();
            var mailManager = inform.GetMailManager();
            var mailServer = mailManager.GetMailServer();
            mailServer.Pop3Password = DecryptedPasswordData(mailServer.Pop3Password);
            mailServer.SmtpPassword = DecryptedPasswordData(mailServer.SmtpPassword);
        }
    }
}
