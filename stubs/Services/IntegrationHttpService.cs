// Base of the integration HTTP stand-ins (IdmService, DoorAccessService): an HttpListener on 127.0.0.1 with a
// free port, answering each request from Handle on a background thread. Test code only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HrBLL.Tests.Services
{
    public abstract class IntegrationHttpService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private volatile bool _closed;

        /// <summary>http://127.0.0.1:port, without a trailing slash</summary>
        public string Url { get; }

        protected IntegrationHttpService()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Answers one request: the status code and the JSON body.</summary>
        protected abstract (int Status, string Json) Handle(HttpListenerRequest request, string body);

        private void Serve()
        {
            while (_listener.IsListening)
            {
                try
                {
                    HttpListenerContext context = _listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    (int status, string json) = Handle(context.Request, body);
                    byte[] bytes = Encoding.UTF8.GetBytes(json);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                // Closed under the thread (Dispose), even while a response is written: end quietly.
                catch (Exception) when (_closed) { return; }
            }
        }

        public void Dispose()
        {
            _closed = true;
            _listener.Close();
        }
    }
}
