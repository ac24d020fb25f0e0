/*
 * Converts RuleModel between its GUI and Biz types in both directions, copying Ldapkey, Ldapvalue
 * and Assignedrole and nothing else. Each call returns a new object and only reads its argument.
 */
namespace Ralmevex.Valronia.Pre.Common
{
    using Ralmevex.Valronia.Biz.Models;

    public static class RuleModelEx
    {
        /// <summary>
        /// A null argument throws NullReferenceException when Ldapkey is read.
        /// </summary>
        public static RuleModel ToBizModel(this Gui.Models.RuleModel obj)
        {
            var m = new RuleModel
            {
                Ldapkey = obj.Ldapkey,
                Ldapvalue = obj.Ldapvalue,
                Assignedrole = obj.Assignedrole
            };

            return m;
        }

        public static Gui.Models.RuleModel ToGuiModel(this RuleModel obj)
        {
            var m = new Gui.Models.RuleModel
            {
                Ldapkey = obj.Ldapkey,
                Ldapvalue = obj.Ldapvalue,
                Assignedrole = obj.Assignedrole
            };
            return m;
        }
    }
}
