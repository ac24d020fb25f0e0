// Stand-in for the outside helper library ISCommonTool, which no package registry serves. Only the member that
// IsExistIISWebserverPortAction calls: CheckPort tells whether a TCP port on this machine is already taken.
using System.Net;
using System.Net.Sockets;

namespace ISCommonTool
{
    public class ISCommon
    {
        /// <summary>1 when the port is in use, 0 when it is free.</summary>
        public int CheckPort(string port)
        {
            var listener = new TcpListener(IPAddress.Any, int.Parse(port));
            try
            {
                listener.Start();
                return 0;
            }
            catch (SocketException)
            {
                return 1;
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
