// Stand-in for the QuickCPU update server: an HttpListener on 127.0.0.1 that compares the asked version with the latest one.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace UpdateServer
{
    public class UpdateListener
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Version _latestVersion;
        private Thread _thread;

        public UpdateListener(int port, Version latestVersion)
        {
            _latestVersion = latestVersion ?? throw new ArgumentNullException(nameof(latestVersion));
            _listener.Prefixes.Add("http://" + IPAddress.Loopback + ":" + port + "/");
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            int status = 200;
            string body;
            string contentType = "text/plain";
            NameValueCollection fields = ReadFields(context.Request);
            if (context.Request.Url.AbsolutePath == "/")
            {
                // The root is the download page that the program's "new version" links open.
                contentType = "text/html";
                body = "<html><body><h1>QuickCPU " + _latestVersion + "</h1><p>QuickCPU " + _latestVersion + " is the latest version.</p></body></html>";
            }
            else if (context.Request.Url.AbsolutePath.TrimEnd('/') != "/update")
            {
                status = 404;
                body = "error=unknown path " + context.Request.Url.AbsolutePath;
            }
            else if (!Version.TryParse(fields["version"], out Version asked))
            {
                status = 400;
                body = "error=missing or invalid version";
            }
            else
            {
                bool newer = _latestVersion > asked;
                body = "available=" + (newer ? "1" : "0") + "\nlatest=" + _latestVersion;
            }
            Console.WriteLine("{0} {1} version={2} -> {3}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, fields["version"], body.Replace('\n', ' '));
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static NameValueCollection ReadFields(HttpListenerRequest request)
        {
            NameValueCollection fields = new NameValueCollection(request.QueryString);
            if (request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    fields.Add(HttpUtility.ParseQueryString(reader.ReadToEnd()));
                }
            }
            return fields;
        }
    }
}
