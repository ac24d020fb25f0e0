/*
 * Holds a mail server model for a POP receive test. DoExecute has an empty body and sets no
 * result.
 */
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    public class TestPopReceiveMailAction:Action
    {
        private readonly MailServerModel mailServerInfo;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="model"></param>
        public TestPopReceiveMailAction(MailServerModel model)
        {
            mailServerInfo = model;
        }

        /// <summary>
        /// 执行操作
        /// </summary>
        /// <param name="act"></param>
        public override void DoExecute(Action act)
        {
             
        }
    }
}
