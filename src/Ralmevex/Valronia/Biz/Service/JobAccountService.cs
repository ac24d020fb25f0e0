/*
 * Hosts JobAccountServiceAction as a WCF service named JobAccountService under the GaiaService
 * path.
 */
using System;
using System.ServiceModel;
using Ralmevex.Valronia.Biz.Service;

namespace Ralmevex.Valronia.Biz.Service
{
    /// <summary>
    /// 作业账务服务
    /// </summary>
    public class JobAccountService : BizService
    {
        protected override Type GetActionType()
        {
            return typeof(JobAccountServiceAction);
        }
    }
}
