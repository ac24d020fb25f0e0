/*
 * Report columns as key/value pairs, split into shown and hidden lists with a default version of
 * each, plus the selected keys as a single string.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;

namespace Ralmevex.Valronia.Gui.Models
{
    public class ReportColumnAmount
    {
        public List<KeyValuePair<string, string>> ShowItems { get; set; }
        public List<KeyValuePair<string, string>> UnShowItems { get; set; }
        public List<KeyValuePair<string, string>> ShowItemsDefault { get; set; }
        public List<KeyValuePair<string, string>> UnShowItemsDefault { get; set; }
        public string SelKeys { get; set; }
    }
}
