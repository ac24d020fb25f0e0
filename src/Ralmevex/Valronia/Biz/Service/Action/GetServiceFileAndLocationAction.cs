/*
 * Returns, as the action result, the base directory of the current application domain, from which
 * the running program's assemblies are loaded.
 */
using System;

namespace Ralmevex.Valronia.Biz.Service.Action
{
    /// <summary>
    /// サービスの実行ファイルがあるフォルダ（例：site\bin\）を返すアクション
    /// </summary>
    public class GetServiceFileAndLocationAction : Action
    {
        private GetServiceFileAndLocationAction()
        {
        }

        /// <summary>
        /// Returns a new instance on every call.
        /// </summary>
        public static GetServiceFileAndLocationAction GetActionInstance()
        {
            return new GetServiceFileAndLocationAction();
        }

        public override void DoExecute(Action act)
        {
            act.SetResult(AppDomain.CurrentDomain.BaseDirectory);
        }
    }
}
