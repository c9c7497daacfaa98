// Stand-in for IIS: serves an ASP.NET application folder on http://127.0.0.1:<port>/ through HttpListener and System.Web hosting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace MiniAspHost
{
    /// <summary>Lives in the application's AppDomain and hands each listener request to the ASP.NET runtime.</summary>
    public sealed class Bridge : MarshalByRefObject
    {
        HttpListener listener;

        public override object InitializeLifetimeService() { return null; }

        public void Start(string prefix)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // ASP.NET unloads the application's AppDomain when Web.config or bin/ changes; the port is then freed for the next one.
            AppDomain.CurrentDomain.DomainUnload += (s, e) => listener.Close();
            Console.WriteLine("listening on " + prefix + " app=" + HttpRuntime.AppDomainAppPath);
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop() { listener?.Close(); }

        public bool IsListening => listener.IsListening;

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    var wr = new ListenerWorkerRequest(ctx);
                    try { HttpRuntime.ProcessRequest(wr); wr.WaitDone(); }
                    catch (Exception e) { Console.WriteLine(e); try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch { } }
                });
            }
        }

        /// <summary>Creates the application's AppDomain for <paramref name="appDir"/> and starts listening on 127.0.0.1.</summary>
        public static Bridge Run(string appDir, int port)
        {
            var dir = Path.GetFullPath(appDir).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            // The new AppDomain probes only the application's bin folder, so the host assembly must be there.
            var self = typeof(Bridge).Assembly.Location;
            var target = Path.Combine(dir, "bin", Path.GetFileName(self));
            if (!string.Equals(Path.GetFullPath(self), Path.GetFullPath(target), StringComparison.Ordinal))
                File.Copy(self, target, true);
            var bridge = (Bridge)ApplicationHost.CreateApplicationHost(typeof(Bridge), "/", dir);
            bridge.Start("http://127.0.0.1:" + port + "/");
            return bridge;
        }
    }

    sealed class ListenerWorkerRequest : HttpWorkerRequest
    {
        readonly HttpListenerContext c;
        readonly ManualResetEvent done = new ManualResetEvent(false);
        readonly MemoryStream body = new MemoryStream();
        byte[] reqBody;

        public ListenerWorkerRequest(HttpListenerContext c) { this.c = c; }
        public void WaitDone() { done.WaitOne(TimeSpan.FromMinutes(2)); }
        string AppPath => HttpRuntime.AppDomainAppVirtualPath;
        public override string GetUriPath() => Uri.UnescapeDataString(c.Request.Url.AbsolutePath);
        public override string GetQueryString() { var q = c.Request.Url.Query; return q.Length > 0 ? q.Substring(1) : ""; }
        public override string GetRawUrl() => c.Request.RawUrl;
        public override string GetHttpVerbName() => c.Request.HttpMethod;
        public override string GetHttpVersion() => "HTTP/" + c.Request.ProtocolVersion;
        public override string GetRemoteAddress() => c.Request.RemoteEndPoint.Address.ToString();
        public override int GetRemotePort() => c.Request.RemoteEndPoint.Port;
        public override string GetLocalAddress() => c.Request.LocalEndPoint.Address.ToString();
        public override int GetLocalPort() => c.Request.LocalEndPoint.Port;
        public override string GetServerName() => c.Request.Url.Host;
        public override string GetAppPath() => AppPath;
        public override string GetAppPathTranslated() => HttpRuntime.AppDomainAppPath;
        public override string GetFilePath() => GetUriPath();
        public override string GetFilePathTranslated() => MapPath(GetFilePath());
        /// <summary>
        /// Path info is always empty here, so nothing after a page name is split off; under IIS a
        /// URL such as /page.aspx/extra gives PathInfo /extra.
        /// </summary>
        public override string GetPathInfo() => "";
        public override string MapPath(string virtualPath)
        {
            var rel = virtualPath.StartsWith(AppPath, StringComparison.Ordinal) ? virtualPath.Substring(AppPath.Length) : virtualPath;
            return Path.Combine(HttpRuntime.AppDomainAppPath, rel.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
        }
        public override string GetKnownRequestHeader(int index) => c.Request.Headers[GetKnownRequestHeaderName(index)];
        public override string GetUnknownRequestHeader(string name) => c.Request.Headers[name];
        public override string[][] GetUnknownRequestHeaders()
        {
            var list = new List<string[]>();
            foreach (string k in c.Request.Headers.AllKeys)
                if (GetKnownRequestHeaderIndex(k) < 0) list.Add(new[] { k, c.Request.Headers[k] });
            return list.ToArray();
        }
        /// <summary>
        /// Only SERVER_SOFTWARE has a value here and every other server variable gives null,
        /// whereas IIS answers the standard CGI variables.
        /// </summary>
        public override string GetServerVariable(string name) => name == "SERVER_SOFTWARE" ? "MiniAspHost" : null;
        byte[] Body()
        {
            if (reqBody == null)
            {
                var ms = new MemoryStream();
                if (c.Request.HasEntityBody) c.Request.InputStream.CopyTo(ms);
                reqBody = ms.ToArray();
            }
            return reqBody;
        }
        public override byte[] GetPreloadedEntityBody() => Body();
        public override int GetPreloadedEntityBodyLength() => Body().Length;
        public override bool IsEntireEntityBodyIsPreloaded() => true;
        public override int ReadEntityBody(byte[] buffer, int size) => 0;
        public override void SendStatus(int statusCode, string statusDescription) { c.Response.StatusCode = statusCode; c.Response.StatusDescription = statusDescription; }
        public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase)) return;
            if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase)) { c.Response.ContentType = value; return; }
            if (string.Equals(name, "Location", StringComparison.OrdinalIgnoreCase)) { c.Response.RedirectLocation = value; return; }
            if (string.Equals(name, "Set-Cookie", StringComparison.OrdinalIgnoreCase)) { c.Response.Headers.Add("Set-Cookie", value); return; }
            c.Response.AddHeader(name, value);
        }
        public override void SendResponseFromMemory(byte[] data, int length) { body.Write(data, 0, length); }
        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var f = File.OpenRead(filename))
            {
                f.Seek(offset, SeekOrigin.Begin);
                var b = new byte[length];
                int n = f.Read(b, 0, b.Length);
                body.Write(b, 0, n);
            }
        }
        /// <summary>
        /// Sending a file by handle throws here, where IIS sends the file.
        /// </summary>
        public override void SendResponseFromFile(IntPtr handle, long offset, long length) { throw new NotSupportedException(); }
        /// <summary>
        /// Flushing does nothing: output collects in body and reaches the client only at
        /// EndOfRequest, while IIS sends flushed output at once.
        /// </summary>
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest()
        {
            try { c.Response.ContentLength64 = body.Length; body.Position = 0; body.CopyTo(c.Response.OutputStream); c.Response.Close(); }
            finally { done.Set(); }
        }
    }

    static class Program
    {
        // usage: mono MiniAspHost.exe <applicationDir> [port]
        static void Main(string[] args)
        {
            var port = args.Length > 1 ? int.Parse(args[1]) : 8099;
            var bridge = Bridge.Run(args[0], port);
            while (true)
            {
                Thread.Sleep(1000);
                bool alive;
                try { alive = bridge.IsListening; }
                catch (AppDomainUnloadedException) { alive = false; }
                if (!alive)
                {
                    Console.WriteLine("application restarted");
                    bridge = Bridge.Run(args[0], port);
                }
            }
        }
    }
}
