/*
 * Test HTTP stub. The constructor picks a free loopback port, starts an HttpListener on it,
 * publishes its URL in the named environment variable and starts a background thread running
 * Serve. That loop records each request as a Seen in Requests and replies with the handler's
 * status and bytes. Dispose clears the variable and closes the listener, which ends the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests.Clients
{
    /// <summary>
    /// HttpListener on a free port of 127.0.0.1 that answers each request with what the handler
    /// returns and records the requests it saw. Setting the client's URL setting to Url points
    /// the client here for the life of the server.
    /// </summary>
    public sealed class LocalServer : IDisposable
    {
        public class Seen
        {
            public string Method;
            public Uri Url;
            public WebHeaderCollection Headers;
            public string Body;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<Seen, Tuple<int, byte[]>> _handler;
        private readonly string _setting;
        private readonly Thread _thread;
        public readonly List<Seen> Requests = new List<Seen>();
        public string Url { get; }

        /// <summary>
        /// Wraps a string handler so text answers are sent as UTF-8 bytes; a null body becomes an
        /// empty response.
        /// </summary>
        public LocalServer(string setting, Func<Seen, Tuple<int, string>> handler)
            : this(setting, seen => { Tuple<int, string> answer = handler(seen); return Tuple.Create(answer.Item1, Encoding.UTF8.GetBytes(answer.Item2 ?? "")); })
        {
        }

        /// <summary>For handlers that answer bytes (a ZIP file, say).</summary>
        public LocalServer(string setting, Func<Seen, Tuple<int, byte[]>> handler)
        {
            // Binding a TcpListener to port 0 lets the OS choose a free port; it is stopped at
            // once so HttpListener can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            _handler = handler;
            _setting = setting;
            // Clients under test take their base URL from this variable, so it is set before the
            // serving thread starts.
            Environment.SetEnvironmentVariable(_setting, Url);
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext blocks until a request arrives and throws once Dispose closes the
                // listener; returning on that exception ends the thread.
                try { context = _listener.GetContext(); }
                catch (Exception) { return; }
                // A failure while answering one request is written to the console, and the loop
                // goes on to the next request.
                try { Answer(context); }
                catch (Exception ex) { Console.WriteLine("LocalServer: " + ex); }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            {
                var seen = new Seen { Method = context.Request.HttpMethod, Url = context.Request.Url, Headers = new WebHeaderCollection() };
                seen.Headers.Add(context.Request.Headers);
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    seen.Body = reader.ReadToEnd();
                // Requests is locked because this thread adds to it while the test thread reads
                // it.
                lock (Requests) Requests.Add(seen);
                Tuple<int, byte[]> answer = _handler(seen);
                byte[] data = answer.Item2;
                context.Response.StatusCode = answer.Item1;
                // Every answer is labeled JSON, including those built from byte handlers.
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
        }

        public static Tuple<int, string> Answer(int status, string body)
        {
            return Tuple.Create(status, body);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable(_setting, null);
            _listener.Close();
        }
    }
}
