/*
 * Mails a scheduled action: the template chosen by action type gives header and footer, the
 * object's comment becomes the body, and the id under "user" picks the recipient.
 */
namespace Ralmevex.Valronia.Biz.Service.Action.ServiceAction
{
	using System;
	using Ralmevex.Valronia.Biz.Inform;
	using Ralmevex.Valronia.Biz.Common.Inform;
	using Ralmevex.Valronia.Biz.Common.User;
	using System.Runtime.Serialization;

	[DataContract]
	public class PageCountMailSchedulerAction : SchedulerAction
	{
		public PageCountMailSchedulerAction(Ralmevex.Valronia.Biz.Models.SchedulerObject obj, string sessionid)
			: base(obj, sessionid)
		{
		}

		public override void DoExecute(SchedulerAction act)
		{
			InformComponent component = InformFactory.GetInstance().GetComponent();
			// Casting to the concrete manager and mail types throws InvalidCastException for any
			// other implementation.
			MailManager manager = (MailManager)component.GetMailManager();
			IMailTemplate mailTemplate = manager.GetMailTemplate(obj.ActionType);
			Mail mail = (Mail)mailTemplate.CreateMail();
			IUserComponent component2 = UserFactory.GetInstance().GetComponent();
			// int.Parse throws unless the stored id is a whole number.
			mail.SetTo(component2.GetUser(int.Parse(dic["user"])));
			// A null comment leaves an empty middle line, e.g. "Header\n\nFooter".
			mail.SetMailMessage(String.Format("{0}\n{1}\n{2}", mailTemplate.Header, obj.Comment ?? String.Empty, mailTemplate.Footer));
			mail.Server = manager.GetMailServer();
			mail.Send();
		}
	}
}
