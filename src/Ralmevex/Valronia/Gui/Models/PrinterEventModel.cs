/*
 * Holds the event list for the communication log view as one string.
 */
using System.Web;

namespace Ralmevex.Valronia.Gui.Models
{
    /// <summary>
    /// 通信ログのModel
    /// </summary>
    public class PrinterEventModel
    {
        public string EventList { get; set; }
    }
}
