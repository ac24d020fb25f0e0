/*
 * Serializable pair of start and end times, kept as strings, for the login log.
 */
using System;
using System.Web;

namespace Ralmevex.Valronia.Gui.Models
{
    //登陆日志模型
    [Serializable]
    public class LoginLogModel
    {
        public string StartTime { get; set; }
        public string EndTime { get; set; }
    }
}
