using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// 添加计费器操作
    /// </summary>
    public class AddAmountConfigAction:Action
    {
        private readonly BillingAmountModel billingAmountInfo;


        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="model"></param>
        public AddAmountConfigAction(BillingAmountModel model)
        {
            // The model is stored, but DoExecute does nothing and sets no result.
            billingAmountInfo = model;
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
