/*
 * Fetches computer names from an AD server through the ComApi AD manager, using the path and
 * credentials given to the constructor. Any failure is swallowed, so the action's result is then
 * an empty list instead of an exception.
 */
using System.Collections.Generic;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    using ComApi = Ralmevex.Valronia.Biz.Common.ComApi;
    /// <summary>
    /// 获取计算机名称
    /// </summary>
    public class GetComputerNameAction : Action
    {
        /// <summary>
        /// Passed unchanged to GetADComputerName; nothing here checks them.
        /// </summary>
        private string adPath;
        private string loginName;
        private string adPassword;

        /// <summary>
        /// 获取计算机名称构造
        /// </summary>
        /// <param name="adPath">ad服务器的ip</param>
        /// <param name="loginName">登录名</param>
        /// <param name="adPassword">ad服务器密码</param>
        public GetComputerNameAction(string adPath, string loginName, string adPassword)
        {
            this.adPath = adPath;
            this.loginName = loginName;
            this.adPassword = adPassword;
        }

        /// <summary>
        /// DoExecute
        /// </summary>
        /// <param name="act">Action参数</param>
        public override void DoExecute(Action act)
        {
            List<string> computerNameList = new List<string>();
            try
            {
                // If getting the component or running the query throws, computerNameList keeps its
                // empty initial value.
                ComApi.IComAdManager component = ComApi.ComApiFactory.GetInstance().GetComponent().GetAdManager();
                computerNameList = component.GetADComputerName(adPath, loginName, adPassword);
            }
            catch
            {
            }

            act.SetResult(computerNameList);
        }
    }
}
