/*
 * Converts an LDAP authentication setup between the GUI model and the business model, copying the
 * six scalar fields directly and turning each rule in the rule list into its counterpart through
 * the RuleModel ToBizModel or ToGuiModel extensions.
 */
using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Models;

namespace Ralmevex.Valronia.Pre.Common
{
    public static class LdapauthsetupModelEx
    {
        public static Ralmevex.Valronia.Biz.Models.LdapauthsetupModel ToBizModel(this Ralmevex.Valronia.Gui.Models.LdapauthsetupModel obj)
        {
            LdapauthsetupModel model = new LdapauthsetupModel()
            {
                Displayname = obj.Displayname, 
                Mailaddress = obj.Mailaddress, 
                Language = obj.Language, 
                Group = obj.Group, 
                Cardinfo = obj.Cardinfo,
                Assignedpin = obj.Assignedpin,
                RuleModelList =new List<RuleModel>()
            };

            // The result list always starts empty, so a null source list yields an empty list
            // rather than null, and a round trip does not bring the null back.
            if (obj.RuleModelList != null)
            {
                foreach (Gui.Models.RuleModel item in obj.RuleModelList)
                {
                    model.RuleModelList.Add(item.ToBizModel());
                }
            }

            return model;
        }

        public static Gui.Models.LdapauthsetupModel ToGuiModel(this Ralmevex.Valronia.Biz.Models.LdapauthsetupModel obj)
        {
            Gui.Models.LdapauthsetupModel model = new Gui.Models.LdapauthsetupModel()
            {
                Displayname = obj.Displayname,
                Mailaddress = obj.Mailaddress,
                Language = obj.Language,
                Group = obj.Group,
                Cardinfo = obj.Cardinfo,
                Assignedpin=obj.Assignedpin,
                RuleModelList = new List<Gui.Models.RuleModel>()
            };

            if (obj.RuleModelList != null)
            {
                // Rules are converted one by one in order, so the output list keeps the source
                // order and count.
                foreach (RuleModel item in obj.RuleModelList)
                {
                    model.RuleModelList.Add(item.ToGuiModel());
                }
            }

            return model;
        }
    }
}
