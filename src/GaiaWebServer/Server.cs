/*
 * Serves HTTP requests through ASP.NET without a separate web server. Server stays in the caller's
 * domain and asks ApplicationHost to create an ASP.NET application domain with a Host inside it.
 * Host opens an HttpListener on the port and virtual path, and hands each incoming context to
 * HttpRuntime on a thread-pool thread, wrapped in a ListenerWorkerRequest. That worker request
 * answers ASP.NET's questions from the listener's request and buffers every response header and
 * body byte until the final flush. When ASP.NET unloads its domain, Host's unload handler closes
 * the listener and calls back Server.Restart, which builds a fresh domain. Server.Stop clears both
 * references first, so that call-back starts nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace GaiaWebServer
{
    /// <summary>
    /// The embedded web server (EWS) that serves the web GUI when UseEWS is true: an HttpListener on the port,
    /// whose requests run through ASP.NET in an application domain rooted at the web root.
    /// </summary>
    public class Server : MarshalByRefObject
    {
        private readonly int _port;
        private readonly string _virtualPath;
        private readonly string _physicalPath;
        /// <summary>
        /// Proxy to the Host in the current ASP.NET domain. It is null before Start and after Stop,
        /// and Restart reads it to decide whether to serve on.
        /// </summary>
        private Host _host;

        /// <summary>
        /// physicalPath must not be null. On Windows, "C:\web" becomes "C:\web\" and "C:\web\" is
        /// kept as it is.
        /// </summary>
        public Server(int port, string virtualPath, string physicalPath)
        {
            _port = port;
            _virtualPath = virtualPath;
            // ASP.NET needs the physical path of the application to end with a separator.
            _physicalPath = physicalPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? physicalPath : physicalPath + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// A null lease never expires, so the Host in the other domain can keep calling Restart
        /// through this object for as long as the server runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start()
        {
            // The returned object is a remoting proxy to a Host created inside the new domain,
            // which is rooted at the physical path.
            _host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), _virtualPath, _physicalPath);
            // Passing this lets the Host reach Restart across the domain boundary.
            _host.Start(_port, _virtualPath, _physicalPath, this);
        }

        /// <summary>
        /// ASP.NET unloads the application domain when bin or a config file changes: serve on from a new one.
        /// </summary>
        public void Restart()
        {
            // The work is queued so that the unload handler in the dying domain returns at once
            // instead of waiting while a new domain and listener are built. Start replaces the old
            // proxy.
            ThreadPool.QueueUserWorkItem(state =>
            {
                if (_host != null)
                {
                    Start();
                }
            });
        }

        public void Stop()
        {
            Host host = _host;
            // Clearing the field before the unload makes a queued Restart do nothing. Host.Stop
            // below also clears the listener, so the DomainUnload handler skips its restart too.
            _host = null;
            if (host != null)
            {
                try
                {
                    // Unloaded here and not through HttpRuntime.UnloadAppDomain, which only queues the unload: the
                    // process may end once Stop returns, and Mono's exit hangs while a domain is being unloaded.
                    AppDomain.Unload(host.Stop());
                }
                catch (AppDomainUnloadedException)
                {
                    // ASP.NET already unloaded the application (a change in bin or Web.config), listener included.
                }
            }
        }
    }

    /// <summary>
    /// Lives in the ASP.NET application domain: takes the listener's requests and hands each to HttpRuntime.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        /// <summary>
        /// Null once Stop or the domain unload has closed it. OnContext reads it to tell an open
        /// listener from a closed one.
        /// </summary>
        private HttpListener _listener;
        private string _virtualPath;
        private string _physicalPath;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start(int port, string virtualPath, string physicalPath, Server server)
        {
            // The handler restarts only while the listener is still open, which means ASP.NET
            // itself is unloading the domain. After Stop, the listener is already null and nothing
            // restarts.
            AppDomain.CurrentDomain.DomainUnload += (sender, e) =>
            {
                HttpListener listener = _listener;
                _listener = null;
                if (listener != null)
                {
                    listener.Close();
                    server.Restart();
                }
            };
            _virtualPath = virtualPath;
            _physicalPath = physicalPath;
            _listener = new HttpListener();
            _listener.Prefixes.Add(string.Format("http://*:{0}{1}", port, virtualPath.EndsWith("/") ? virtualPath : virtualPath + "/"));
            _listener.Start();
            // Only one accept is pending at a time. Each completed accept in OnContext posts the
            // next one.
            _listener.BeginGetContext(OnContext, null);
        }

        /// <summary>
        /// Returns its own domain so that Server, in the other domain, can unload it itself.
        /// </summary>
        public AppDomain Stop()
        {
            HttpListener listener = _listener;
            _listener = null;
            if (listener != null)
            {
                listener.Close();
            }
            return AppDomain.CurrentDomain;
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListener listener = _listener;
            // Close completes the pending accept, and that callback ends here once the field is
            // null.
            if (listener == null)
            {
                return;
            }
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                // The next accept is posted before this request is processed, so requests run
                // concurrently.
                listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                // EndGetContext throws if the listener closed after the null check; returning ends
                // the accept loop without posting another accept.
                return;
            }
            // Each request is processed on its own pool thread, outside the listener's callback.
            ThreadPool.QueueUserWorkItem(state => HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context, _virtualPath, _physicalPath)));
        }
    }

    /// <summary>
    /// An ASP.NET worker request over one HttpListener context.
    /// </summary>
    public class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext _context;
        private readonly string _virtualPath;
        private readonly string _physicalPath;
        /// <summary>
        /// Headers and body are held in memory until FlushResponse with finalFlush true; nothing
        /// reaches the client before that.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _responseHeaders = new List<KeyValuePair<string, string>>();
        private readonly MemoryStream _body = new MemoryStream();

        public ListenerWorkerRequest(HttpListenerContext context, string virtualPath, string physicalPath)
        {
            _context = context;
            _virtualPath = virtualPath;
            _physicalPath = physicalPath;
        }

        public override string GetUriPath() { return _context.Request.Url.AbsolutePath; }

        public override string GetQueryString()
        {
            string query = _context.Request.Url.Query;
            // Url.Query includes the leading "?", which ASP.NET's query string leaves out: "?a=1"
            // becomes "a=1".
            return query.StartsWith("?") ? query.Substring(1) : query;
        }

        public override string GetRawUrl() { return _context.Request.RawUrl; }

        public override string GetHttpVerbName() { return _context.Request.HttpMethod; }

        public override string GetHttpVersion() { return "HTTP/" + _context.Request.ProtocolVersion; }

        public override string GetRemoteAddress() { return _context.Request.RemoteEndPoint.Address.ToString(); }

        public override int GetRemotePort() { return _context.Request.RemoteEndPoint.Port; }

        public override string GetLocalAddress() { return _context.Request.LocalEndPoint.Address.ToString(); }

        public override int GetLocalPort() { return _context.Request.LocalEndPoint.Port; }

        public override string GetServerName() { return _context.Request.Url.Host; }

        public override string GetAppPath() { return _virtualPath; }

        public override string GetAppPathTranslated() { return _physicalPath; }

        /// <summary>
        /// The whole URI path counts as the file path, and GetPathInfo reports no extra path info.
        /// </summary>
        public override string GetFilePath() { return GetUriPath(); }

        public override string GetFilePathTranslated() { return MapPath(GetUriPath()); }

        public override string GetPathInfo() { return string.Empty; }

        public override string MapPath(string virtualPath)
        {
            // With virtual path "/gaia" and physical path "C:\web\", "/gaia/css/a.css" gives
            // relative "/css/a.css" and maps to "C:\web\css\a.css". A path outside the virtual
            // path is placed whole under the physical root.
            string relative = virtualPath.StartsWith(_virtualPath) ? virtualPath.Substring(_virtualPath.Length) : virtualPath;
            return Path.Combine(_physicalPath, relative.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index)
        {
            // ASP.NET asks by index; the index is turned into the header name, and a missing
            // header gives null.
            return _context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return _context.Request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new List<string[]>();
            foreach (string name in _context.Request.Headers.AllKeys)
            {
                // Headers that have a known index are left out, because ASP.NET reads those
                // through GetKnownRequestHeader.
                if (GetKnownRequestHeaderIndex(name) < 0)
                {
                    headers.Add(new[] { name, _context.Request.Headers[name] });
                }
            }
            return headers.ToArray();
        }

        public override string GetServerVariable(string name)
        {
            // Only these two variables are answered; every other name gives null.
            switch (name)
            {
                case "HTTPS": return _context.Request.IsSecureConnection ? "on" : "off";
                case "HTTP_USER_AGENT": return _context.Request.UserAgent;
                default: return null;
            }
        }

        /// <summary>
        /// Nothing is preloaded, so ASP.NET reads the whole entity body through ReadEntityBody.
        /// Read returns 0 at the end of the body.
        /// </summary>
        public override byte[] GetPreloadedEntityBody() { return null; }

        public override bool IsEntireEntityBodyIsPreloaded() { return false; }

        public override int ReadEntityBody(byte[] buffer, int size)
        {
            return _context.Request.InputStream.Read(buffer, 0, size);
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _context.Response.StatusCode = statusCode;
            _context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            // Headers are kept in the order ASP.NET sends them and applied only in FlushResponse.
            _responseHeaders.Add(new KeyValuePair<string, string>(GetKnownResponseHeaderName(index), value));
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            _responseHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            _body.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            // The file's bytes are copied into the memory body rather than sent straight to the
            // client.
            using (var file = File.OpenRead(filename))
            {
                SendResponseFromStream(file, offset, length);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException();
        }

        private void SendResponseFromStream(Stream stream, long offset, long length)
        {
            stream.Seek(offset, SeekOrigin.Begin);
            var buffer = new byte[64 * 1024];
            // On a 1000-byte file, offset 100 with length -1 copies 900 bytes, and length 300
            // copies bytes 100 to 399. The loop stops early if the stream ends first.
            long left = length < 0 ? stream.Length - offset : length;
            int read;
            while (left > 0 && (read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, left))) > 0)
            {
                _body.Write(buffer, 0, read);
                left -= read;
            }
        }

        public override void FlushResponse(bool finalFlush)
        {
            // Partial flushes do nothing; all headers and the whole body go out at the final
            // flush.
            if (!finalFlush)
            {
                return;
            }
            HttpListenerResponse response = _context.Response;
            foreach (var header in _responseHeaders)
            {
                switch (header.Key.ToLowerInvariant())
                {
                    case "content-length":
                        // ASP.NET's Content-Length is dropped because the length is set from the
                        // buffered body below.
                        break;
                    case "content-type":
                        response.ContentType = header.Value;
                        break;
                    case "location":
                        response.RedirectLocation = header.Value;
                        break;
                    case "set-cookie":
                        // Added rather than assigned, so each cookie keeps its own header line.
                        // Assigning by key would keep only the last cookie.
                        response.Headers.Add(header.Key, header.Value);
                        break;
                    default:
                        // For any other header, a later value replaces an earlier one of the same
                        // name.
                        response.Headers[header.Key] = header.Value;
                        break;
                }
            }
            // The length has to be set before the first write to OutputStream.
            response.ContentLength64 = _body.Length;
            _body.WriteTo(response.OutputStream);
        }

        public override void EndOfRequest()
        {
            // FlushResponse has already written the body; Close sends it and ends the response.
            _context.Response.Close();
        }
    }
}
