// Stand-in for the backend, a server that commands this PC: the HTTP API under /pc/, the cloud storage under /cos/
// and the WebSocket at /ws, all on one port of 127.0.0.1. Not the real server: it answers only what the client reads.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Server
{
    /// <summary>
    /// The backend stand-in. The port's listener hands each connection, by its first line, to Mono's HttpListener
    /// (HTTP; it streams a body of known length and answers HEAD with one, which WebSocketSharp's HttpServer cannot)
    /// or to WebSocketSharp's WebSocketServer (/ws), each on a loopback port of its own.
    /// </summary>
    public class Backend
    {
        private readonly int _port;
        private readonly string _storage;
        private readonly int _bytesPerSecond;
        private readonly TextWriter _output;
        private readonly HashSet<string> _tokens = new HashSet<string>();
        private readonly Dictionary<string, int> _tasks = new Dictionary<string, int>();
        private readonly Dictionary<string, JObject> _shares = new Dictionary<string, JObject>();
        private int _lastTaskId;
        private TcpListener _front;
        private HttpListener _http;
        private WebSocketServer _ws;
        private int _httpPort;
        private int _wsPort;

        /// <summary>
        /// The computer id that the authorization answer gives.
        /// </summary>
        public int ComputerId { get; set; } = 1;

        /// <summary>
        /// The user id that the authorization answer gives.
        /// </summary>
        public int UserId { get; set; } = 1;

        /// <summary>
        /// An API path that is answered with code 101 and no data, as a backend that refuses the call; null: none.
        /// </summary>
        public string Refused { get; set; }

        /// <summary>
        /// A backend on 127.0.0.1:<paramref name="port"/>, keeping cloud objects in <paramref name="storageFolder"/>,
        /// sending them at most <paramref name="bytesPerSecond"/> (0: no cap), and printing to <paramref name="output"/>.
        /// </summary>
        public Backend(int port, string storageFolder, int bytesPerSecond, TextWriter output)
        {
            _port = port;
            _storage = storageFolder;
            _bytesPerSecond = bytesPerSecond;
            _output = TextWriter.Synchronized(output);
        }

        /// <summary>
        /// Starts listening.
        /// </summary>
        public void Start()
        {
            _httpPort = FreePort();
            _http = new HttpListener();
            _http.Prefixes.Add("http://127.0.0.1:" + _httpPort + "/");
            _http.Start();
            new Thread(AcceptHttp) { IsBackground = true }.Start();

            _wsPort = FreePort();
            // Forwarded: the Host header names the public port, not this one.
            _ws = new WebSocketServer(IPAddress.Loopback, _wsPort) { AllowForwardedRequest = true };
            _ws.AddWebSocketService<Session>("/ws", session => session.Owner = this);
            _ws.Start();

            _front = new TcpListener(IPAddress.Loopback, _port);
            _front.Start();
            new Thread(AcceptFront) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Stops listening.
        /// </summary>
        public void Stop()
        {
            _front.Stop();
            _ws.Stop();
            _http.Close();
        }

        /// <summary>
        /// Sends <paramref name="text"/> as a text frame to every connected client.
        /// </summary>
        public void Send(string text)
        {
            Log("ws< " + text);
            _ws.WebSocketServices["/ws"].Sessions.Broadcast(text);
        }

        private void Log(string line)
        {
            _output.WriteLine(line);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        #region The port: each connection to HTTP or to the WebSocket

        private void AcceptFront()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _front.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() => Pipe(client));
            }
        }

        private async Task Pipe(TcpClient client)
        {
            using (client)
            using (var inner = new TcpClient())
            {
                NetworkStream stream = client.GetStream();
                var firstLine = new List<byte>();
                int b;
                while ((b = stream.ReadByte()) >= 0)
                {
                    firstLine.Add((byte)b);
                    if (b == '\n') break;
                }
                string[] words = Encoding.ASCII.GetString(firstLine.ToArray()).Split(' ');
                bool webSocket = words.Length > 1 && words[1].Split('?')[0] == "/ws";
                try
                {
                    await inner.ConnectAsync(IPAddress.Loopback, webSocket ? _wsPort : _httpPort);
                    NetworkStream innerStream = inner.GetStream();
                    await innerStream.WriteAsync(firstLine.ToArray(), 0, firstLine.Count);
                    await Task.WhenAny(stream.CopyToAsync(innerStream), innerStream.CopyToAsync(stream));
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region HTTP

        private void AcceptHttp()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                new Thread(() => Handle(context)) { IsBackground = true }.Start();
            }
        }

        private void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string[] url = request.RawUrl.Split(new[] { '?' }, 2);
            try
            {
                if (url[0].StartsWith("/cos/"))
                {
                    Cloud(request, context.Response, Uri.UnescapeDataString(url[0].Substring(5)).TrimStart('/'));
                }
                else if (url[0].StartsWith("/pc/"))
                {
                    Api(request, context.Response, url[0], url.Length > 1 ? url[1] : "");
                }
                else
                {
                    Log(request.HttpMethod + " " + request.RawUrl + " -> 404");
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
            catch (Exception e)
            {
                Log(request.HttpMethod + " " + request.RawUrl + " stopped: " + e.Message);
                context.Response.Abort();
            }
        }

        private void Api(HttpListenerRequest request, HttpListenerResponse response, string path, string query)
        {
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            Log(request.HttpMethod + " " + request.RawUrl + (body == "" ? "" : " " + body));
            Dictionary<string, string> form = Form(query + "&" + body);
            JToken data = new JObject();
            int code = 100;
            string message = "ok";
            switch (path)
            {
                case string refused when refused == Refused:
                    code = 101;
                    message = refused + " refused";
                    data = null;
                    break;
                case "/pc/qcloudcossts/pc":
                    string token = Guid.NewGuid().ToString("N");
                    lock (_tokens) _tokens.Add(token);
                    data["sessionToken"] = token;
                    break;
                case "/pc/downloadfiletask/add":
                    lock (_tasks) data["download_file_task_id"] = _tasks[form["file_id"]] = ++_lastTaskId;
                    break;
                case "/pc/downloadfiletask/detail":
                    lock (_tasks)
                    {
                        if (form.TryGetValue("file_id", out string fileId) && _tasks.TryGetValue(fileId, out int taskId))
                        {
                            data["id"] = taskId;
                        }
                        else
                        {
                            code = 101;
                            message = "no download task for this file_id";
                            data = null;
                        }
                    }
                    break;
                case "/pc/cloudfile/file_md5_check":
                    lock (_shares) data = form.TryGetValue("file_md5", out string md5) && _shares.TryGetValue(md5, out JObject file) ? file : null;
                    break;
                case "/pc/cloudfile/shareadd":
                    lock (_shares)
                    {
                        _shares[form["file_md5"]] = new JObject
                        {
                            ["id"] = _shares.Count + 1,
                            ["user_id"] = form["user_id"],
                            ["file_key"] = form["file_key"]
                        };
                    }
                    data["encryption_key"] = Guid.NewGuid().ToString("N");
                    break;
                case "/pc/sharefilev2/addmd5":
                    data["encryption_key"] = Guid.NewGuid().ToString("N");
                    break;
            }
            string answer = new JObject { ["code"] = code, ["message"] = message, ["data"] = data }.ToString(Formatting.None);
            Log("  -> " + answer);
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static Dictionary<string, string> Form(string text)
        {
            var form = new Dictionary<string, string>();
            foreach (string pair in text.Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals > 0)
                {
                    form[WebUtility.UrlDecode(pair.Substring(0, equals))] = WebUtility.UrlDecode(pair.Substring(equals + 1));
                }
            }
            return form;
        }

        private void Cloud(HttpListenerRequest request, HttpListenerResponse response, string key)
        {
            string method = request.HttpMethod;
            string file = Path.Combine(_storage, key);
            if (method == "PUT")
            {
                string token = request.Headers["x-cos-security-token"];
                bool issued;
                lock (_tokens) issued = token != null && _tokens.Contains(token);
                if (!issued)
                {
                    Log("PUT /cos/" + key + " -> 403 (x-cos-security-token not issued)");
                    response.StatusCode = 403;
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                using (FileStream stream = File.Create(file))
                {
                    request.InputStream.CopyTo(stream);
                }
                Log("PUT /cos/" + key + " -> 200, " + new FileInfo(file).Length + " bytes stored");
                return;
            }
            string range = request.Headers["Range"];
            if (!File.Exists(file))
            {
                Log(method + " /cos/" + key + " -> 404");
                response.StatusCode = 404;
                return;
            }
            long length = new FileInfo(file).Length;
            long start = 0;
            long end = length - 1;
            if (range != null && range.StartsWith("bytes="))
            {
                string[] ends = range.Substring(6).Split('-');
                start = long.Parse(ends[0]);
                if (ends[1] != "") end = Math.Min(end, long.Parse(ends[1]));
                if (start > end)
                {
                    Log(method + " /cos/" + key + " " + range + " -> 416");
                    response.StatusCode = 416;
                    response.AddHeader("Content-Range", "bytes */" + length);
                    return;
                }
                response.StatusCode = 206;
                response.AddHeader("Content-Range", "bytes " + start + "-" + end + "/" + length);
            }
            response.AddHeader("Accept-Ranges", "bytes");
            response.ContentLength64 = end - start + 1;
            Log(method + " /cos/" + key + (range == null ? "" : " " + range) + " -> " + response.StatusCode + ", " + response.ContentLength64 + " bytes");
            if (method != "GET") return;

            using (FileStream stream = File.OpenRead(file))
            {
                stream.Position = start;
                var buffer = new byte[_bytesPerSecond > 0 ? Math.Max(1, _bytesPerSecond / 10) : 65536];
                Stopwatch clock = Stopwatch.StartNew();
                long sent = 0;
                while (sent < response.ContentLength64)
                {
                    int read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, response.ContentLength64 - sent));
                    response.OutputStream.Write(buffer, 0, read);
                    sent += read;
                    long wait = _bytesPerSecond > 0 ? sent * 1000 / _bytesPerSecond - clock.ElapsedMilliseconds : 0;
                    if (wait > 0) Thread.Sleep((int)wait);
                }
            }
        }

        #endregion

        #region WebSocket

        private class Session : WebSocketBehavior
        {
            internal Backend Owner;

            protected override void OnOpen()
            {
                Owner.Log("ws: client connected");
            }

            protected override void OnClose(CloseEventArgs e)
            {
                Owner.Log("ws: client gone (" + e.Code + ")");
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                Owner.Log("ws> " + e.Data);
                string type = null;
                try
                {
                    type = (string)JObject.Parse(e.Data)["type"];
                }
                catch (JsonException)
                {
                }
                if (type == "pc/oauth")
                {
                    Answer(new JObject
                    {
                        ["type"] = "pc/oauth",
                        ["data"] = new JObject { ["ComputerId"] = Owner.ComputerId, ["user_id"] = Owner.UserId }
                    }.ToString(Formatting.None));
                    Answer("{\"type\":\"app/online\",\"data\":{\"online\":true}}");
                }
                else if (type == "ping")
                {
                    Answer("{\"type\":\"pong\"}");
                }
            }

            private void Answer(string text)
            {
                Owner.Log("ws< " + text);
                Send(text);
            }
        }

        #endregion
    }
}
