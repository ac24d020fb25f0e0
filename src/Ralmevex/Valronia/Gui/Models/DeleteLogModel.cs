/*
 * Holds delete-log form values with defaults: IsAlive reads "false" and Execute reads "add"
 * whenever their backing fields are null, and DelLogDate starts as "30".
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Delete log model
    /// </summary>
    public class DeleteLogModel
    {
        /// <summary>
        /// Unlike isAlive and execute, this has no null fallback in its getter, so assigning null
        /// makes DelLogDate return null rather than "30".
        /// </summary>
        private string delLogDate = "30";
        private string isAlive;
        private string execute;
        public string IsAlive
        {
            get
            {
                // Null becomes "false", but an empty string is returned unchanged.
                return this.isAlive ?? "false";

            }
            set
            {
                this.isAlive = value;
            }
        }
        /// <summary>
        /// Get or Set execute
        /// </summary>
        public string Execute
        {
            get
            {
                return this.execute ?? "add";
            }
            set
            {
                this.execute = value;
            }
        }
        /// <summary>
        /// Get or Set DelLogDate
        /// </summary>
        public string DelLogDate
        {
            get
            {
                return this.delLogDate;
            }
            set
            {
                this.delLogDate = value;
            }
        }

        public string ConnetFlagKey { get; set; }
    }
}
