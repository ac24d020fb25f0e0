/*
 * Checks whether the path given at construction exists as a file and stores the true-or-false
 * answer on the supplied action.
 */
using System;
using System.IO;
namespace Ralmevex.Valronia.Biz.Service.Action.OptionAction
{
    internal class CheckFileExistAction : Action
    {
        private readonly string path;
        public CheckFileExistAction(string path)
        {
            this.path = path;
        }
        public override void DoExecute(Action act)
        {
            // File.Exists gives false instead of throwing for null, empty or unreadable paths.
            act.SetResult(File.Exists(path));
        }
    }
}
