using System.Collections.Generic;
using Ralmevex.Valronia.Biz.Common.ComApi;
using Ralmevex.Valronia.Biz.Common.Log;

namespace Ralmevex.Valronia.Biz.Printer
{
    /// <summary>
    /// 通过com访问印刷所得到的数据
    /// </summary>
    public class PJLInfoGetter
    {
        /// <summary>
        /// Gets the PJL info.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="hasResponse">if set to <c>true</c> [has response].</param>
        /// <returns></returns>
        public static string GetPJLInfo(string ip, string command,bool hasResponse=true)
        {
            // The command is sent ending in CRLF, which is appended only when not already present.
            // Example: "@PJL INFO STATUS" becomes "@PJL INFO STATUS\r\n". A command ending in a
            // bare "\n" still gets "\r\n" added. A null command throws here, outside any catch.
            if (command.EndsWith("\r\n"))
            {
                return GetPJLInfoNoRn(ip, command, hasResponse);
            }
            else
            {
                return GetPJLInfoNoRn(ip, command + "\r\n", hasResponse);
            }
        }


        /// <summary>
        /// Gets the PJL info.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="hasResponse">if set to <c>true</c> [has response].</param>
        /// <returns></returns>
        public static string GetPJLInfo(IComPjlSender sender, string ip, string command, bool hasResponse = true)
        {
            // Same as the overload above, except that the sender is passed through to the manager.
            if (command.EndsWith("\r\n"))
            {
                return GetPJLInfoNoRn(sender, ip, command, hasResponse);
            }
            else
            {
                return GetPJLInfoNoRn(sender, ip, command + "\r\n", hasResponse);
            }
        }

        /// <summary>
        /// Gets the PJL info NO rn.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="hasResponse">if set to <c>true</c> [has response].</param>
        /// <returns></returns>
        public static string GetPJLInfoNoRn(string ip, string command, bool hasResponse=true)
        {
            // Sends the command exactly as given, with no CRLF added. Any exception, including one
            // from getting the component, is caught. The IP and command go to the debug log and an
            // empty string is returned, so to the caller a failed send looks the same as an empty
            // reply.
            try
            {
                
                IComApiComponent com = ComApiFactory.GetInstance().GetComponent();
                IComPjlManager pjlManager = com.GetPjlManager();
                return pjlManager.PjlPostMessage(ip, command,hasResponse);
            }
            catch (System.Exception)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "Printer's IP is " + ip + ": Command = " + command);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the PJL info NO rn.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="hasResponse">if set to <c>true</c> [has response].</param>
        /// <returns></returns>
        public static string GetPJLInfoNoRn(IComPjlSender sender, string ip, string command, bool hasResponse = true)
        {
            // Same contract as the overload above. The sender is passed through, and every failure
            // yields an empty string after a debug log entry.
            try
            {
                IComApiComponent com = ComApiFactory.GetInstance().GetComponent();
                IComPjlManager pjlManager = com.GetPjlManager();
                return pjlManager.PjlPostMessage(sender, ip, command, hasResponse);
            }
            catch (System.Exception)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "Printer's IP is " + ip + ": Command = " + command);
                return string.Empty;
            }
        }

        /// <summary>
        /// PJLs the post bytes.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="bytes">The bytes.</param>
        /// <returns></returns>
        public static List<byte> PjlPostBytes(string ip, string command, byte[] bytes)
        {
            // A reply is always requested here, since hasResponse is fixed to true. On any
            // exception the call is logged and a new empty list is returned.
            try
            {
                IComApiComponent com = ComApiFactory.GetInstance().GetComponent();
                IComPjlManager pjlManager = com.GetPjlManager();
                return pjlManager.PjlPostBytesEx(ip, command, bytes, true);
            }
            catch (System.Exception)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "Printer's IP is " + ip + ": Command = " + command);
                return new List<byte>();
            }

        }

        /// <summary>
        /// PJLs the post bytes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="bytes">The bytes.</param>
        /// <returns></returns>
        public static List<byte> PjlPostBytes(IComPjlSender sender, string ip, string command, byte[] bytes)
        {
            // Sender overload of the method above, with the same failure handling.
            try
            {
                IComApiComponent com = ComApiFactory.GetInstance().GetComponent();
                IComPjlManager pjlManager = com.GetPjlManager();
                return pjlManager.PjlPostBytesEx(sender, ip, command, bytes, true);
            }
            catch (System.Exception)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "Printer's IP is " + ip + ": Command = " + command);
                return new List<byte>();
            }

        }


        /// <summary>
        /// Getpjls the info.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="data">The data.</param>
        /// <param name="hasResponse">if set to <c>true</c> [has response].</param>
        /// <returns></returns>
        public static List<byte> GetPJLInfoWithBytesDataEx(string ip, string command,byte[] data, bool hasResponse = true)
        {
            // Like PjlPostBytes, but the caller decides whether a reply is awaited. The raw reply
            // bytes are returned, or an empty list after logging on failure.
            try
            {
                IComApiComponent com = ComApiFactory.GetInstance().GetComponent();
                IComPjlManager pjlManager = com.GetPjlManager();
                return pjlManager.PjlPostBytesEx(ip, command, data, hasResponse);
            }
            catch (System.Exception)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "Printer's IP is " + ip + ": Command = " + command);
                return new List<byte>();
            }
        }


        /// <summary>
        /// Getpjls the info.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="data">The data.</param>
        /// <param name="hasResponse">if set to <c>true</c> [has response].</param>
        /// <returns></returns>
        public static List<byte> GetPJLInfoWithBytesDataEx(IComPjlSender sender, string ip, string command, byte[] data, bool hasResponse = true)
        {
            // Sender overload of the method above, with the same failure handling.
            try
            {
                IComApiComponent com = ComApiFactory.GetInstance().GetComponent();
                IComPjlManager pjlManager = com.GetPjlManager();
                return pjlManager.PjlPostBytesEx(sender, ip, command, data, hasResponse);
            }
            catch (System.Exception)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "Printer's IP is " + ip + ": Command = " + command);
                return new List<byte>();
            }
        }


        /// <summary>
        /// Gets the pjl info.
        /// </summary>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="data">The data.</param>
        /// <param name="hasResponse">if set to <c>true</c> [has response].</param>
        /// <returns></returns>
        public static string GetPJLInfoWithBytesData(string ip, string command, byte[] data, bool hasResponse = true)
        {
            // Sends the command with a byte payload and returns the reply as a string. No CRLF is
            // appended to the command. Failures are logged and give an empty string.
            try
            {
                IComApiComponent com = ComApiFactory.GetInstance().GetComponent();
                IComPjlManager pjlManager = com.GetPjlManager();
                return pjlManager.PjlPostMessage(ip, command, data, hasResponse);
            }
            catch (System.Exception)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "Printer's IP is " + ip + ": Command = " + command);
                return string.Empty;
            }
        }


        /// <summary>
        /// Gets the pjl info.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="ip">The ip.</param>
        /// <param name="command">The command.</param>
        /// <param name="data">The data.</param>
        /// <param name="hasResponse">if set to <c>true</c> [has response].</param>
        /// <returns></returns>
        public static string GetPJLInfoWithBytesData(IComPjlSender sender, string ip, string command, byte[] data, bool hasResponse = true)
        {
            // Sender overload of the method above, with the same string result and failure
            // handling.
            try
            {
                IComApiComponent com = ComApiFactory.GetInstance().GetComponent();
                IComPjlManager pjlManager = com.GetPjlManager();
                return pjlManager.PjlPostMessage(sender, ip, command, data, hasResponse);
            }
            catch (System.Exception)
            {
                LogFactory.GetInstance().GetBasicComponent().GetDebugLogger().AddDebugLog(
                    "Printer's IP is " + ip + ": Command = " + command);
                return string.Empty;
            }
        }
    }

    

}
