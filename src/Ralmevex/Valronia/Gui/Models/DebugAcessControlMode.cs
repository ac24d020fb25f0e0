using System.Collections.Generic;
using System.Web.Mvc;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// Debug Acess Control Model.
    /// </summary>
    public class DebugAcessControlMode
    {
        /// <summary>
        /// Get or Set PrinterID.
        /// </summary>
        public IEnumerable<SelectListItem> PrinterID
        {
            // Holds the choices for a drop-down list, while PrinterIDSelected holds the chosen
            // value; neither is set by this class, so both start null.
            get;
            set;
        }

        /// <summary>
        /// Get or Set PrinterIDSelected.
        /// </summary>
        public string PrinterIDSelected
        {
            // A plain string, so the selected value is not checked against the choices in
            // PrinterID.
            get;
            set;
        }

        /// <summary>
        /// Get or Set PrinterGroupID.
        /// </summary>
        public IEnumerable<SelectListItem> PrinterGroupID
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set PrinterGroupIDSelected.
        /// </summary>
        public string PrinterGroupIDSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set UserID.
        /// </summary>
        public IEnumerable<SelectListItem> UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set UserIDSelected.
        /// </summary>
        public string UserIDSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set UserGroupID.
        /// </summary>
        public IEnumerable<SelectListItem> UserGroupID
        {
            get;
            set;
        }
        
        /// <summary>
        /// Get or Set UserGroupIDSelected.
        /// </summary>
        public string UserGroupIDSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set Method.
        /// </summary>
        public IEnumerable<SelectListItem> Method
        {
            // Like the other ID lists, Method starts null; a view that enumerates it needs it
            // filled first.
            get;
            set;
        }

        /// <summary>
        /// Get or Set MethodSelected.
        /// </summary>
        public string MethodSelected
        {
            get;
            set;
        }

        /// <summary>
        /// Get or Set InputText.
        /// </summary>
        public string InputText
        {
            // Free text with no length or format limit in this model.
            get;
            set;
        }

        /// <summary>
        /// Get or Set OutputText.
        /// </summary>
        public string OutputText
        {
            // Not validated here; it is filled in by the code that uses this model.
            get;
            set;
        }
    }
}
