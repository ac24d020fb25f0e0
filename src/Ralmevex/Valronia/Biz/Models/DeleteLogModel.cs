/*
 * Holds delete-log settings as strings. IsAlive falls back to "fasle" and Execute falls back to
 * "add" whenever their backing field is null.
 */
namespace Ralmevex.Valronia.Biz.Models
{
    public class DeleteLogModel
    {
        public string IsAlive
        {
            get { return isAlive ?? "fasle"; }
            set { isAlive = value; }
        }

        public string Execute
        {
            get { return execute ?? "add"; }
            set { execute = value; }
        }

        public string DelLogDate { get; set; }

        public string ConnetFlagKey { get; set; }

        private string isAlive;
        private string execute;
    }
}
