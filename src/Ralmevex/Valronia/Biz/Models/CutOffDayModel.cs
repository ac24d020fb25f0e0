namespace Ralmevex.Valronia.Biz.Models
{
    public class CutOffDayModel
    {
        /// <summary>
        /// Stays null until set, so Execute reads "add" by default.
        /// </summary>
        private string execute;
        public string CutOffDay { get; set; }
        public string CutToNextMonth { get; set; }
        public string Protocol { get; set; }
        public string MailAddress { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Getter falls back to "add" whenever the field is null, including after assigning null
        /// explicitly.
        /// </summary>
        public string Execute { get { return execute ?? "add"; } set { execute = value; } }

    }
}
