/*
 * Plain data holder with four string properties describing one access-control outcome, and no
 * logic.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public class AccessControlResult
    {
        public string ItemType { get; set; }

        public string ID { get; set; }

        public string Process { get; set; }

        public string Result { get; set; }
    }
}
