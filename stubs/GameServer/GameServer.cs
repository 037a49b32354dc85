// Stand-in for the game's server: it computes no game rules; it answers each command with the reply it holds
// (set by SetReply/SetError or loaded from a replies file), serves the config tables of a data folder as the
// config cache over HTTP, and records every request it receives. It is NOT the real game server.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
    static readonly JsonSerializerOptions JsonOut = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    const int MaxFrame = 64 * 1024 * 1024;

    readonly object _lock = new object();
    readonly string _dataDir, _repliesFile;
    readonly Socket _httpSocket, _tcpSocket;
    readonly Dictionary<string, string> _replies = new Dictionary<string, string>();   // cmd -> data JSON text
    readonly Dictionary<string, int> _errors = new Dictionary<string, int>();
    readonly HashSet<string> _setBeforeStart = new HashSet<string>();                 // set by hand before Start: wins over the file
    readonly List<KeyValuePair<string, string>> _received = new List<KeyValuePair<string, string>>();
    readonly List<string> _httpRequests = new List<string>();
    readonly List<Client> _clients = new List<Client>();
    bool _started;
    volatile bool _disposed;

    sealed class Client
    {
        public Socket Socket;
        public NetworkStream Stream;
        public readonly object WriteLock = new object();
    }

    public GameServer(string dataDir, string repliesFile = null, int httpPort = 0, int socketPort = 0)
    {
        _dataDir = dataDir ?? ".";
        _repliesFile = repliesFile;
        // Bound here so that HttpUrl and SocketPort are known at once; they listen from Start on.
        _httpSocket = Bind(httpPort);
        try { _tcpSocket = Bind(socketPort); }
        catch { _httpSocket.Dispose(); throw; }
        HttpUrl = "http://127.0.0.1:" + ((IPEndPoint)_httpSocket.LocalEndPoint).Port;
        SocketPort = ((IPEndPoint)_tcpSocket.LocalEndPoint).Port;
    }

    static Socket Bind(int port)
    {
        var s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        try { s.Bind(new IPEndPoint(IPAddress.Loopback, port)); }
        catch { s.Dispose(); throw; }
        return s;
    }

    public string HttpUrl { get; }
    public int SocketPort { get; }

    public List<KeyValuePair<string, string>> Received { get { lock (_lock) return new List<KeyValuePair<string, string>>(_received); } }
    public List<string> HttpRequests { get { lock (_lock) return new List<string>(_httpRequests); } }

    public void Start()
    {
        lock (_lock)
        {
            if (_started || _disposed) return;
            _started = true;
            LoadRepliesFile();
        }
        _httpSocket.Listen(64);
        _tcpSocket.Listen(64);
        new Thread(() => AcceptLoop(_httpSocket, s => Task.Run(() => ServeHttp(s)))) { IsBackground = true, Name = "GameServer http" }.Start();
        new Thread(() => AcceptLoop(_tcpSocket, s => new Thread(() => ServeClient(s)) { IsBackground = true, Name = "GameServer client" }.Start())) { IsBackground = true, Name = "GameServer socket" }.Start();
    }

    void LoadRepliesFile()
    {
        if (string.IsNullOrEmpty(_repliesFile) || !File.Exists(_repliesFile)) return;
        var root = JsonNode.Parse(File.ReadAllText(_repliesFile), documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }) as JsonObject;
        if (root == null) throw new InvalidDataException("replies file must hold a JSON object: " + _repliesFile);
        foreach (var kv in root)
        {
            if (kv.Key == "errors" && kv.Value is JsonObject errs)
            {
                foreach (var e in errs)
                {
                    if (_setBeforeStart.Contains("error:" + e.Key) || e.Value == null) continue;
                    int code = e.Value.GetValue<int>();
                    if (code == 0) _errors.Remove(e.Key); else _errors[e.Key] = code;
                }
            }
            else if (!_setBeforeStart.Contains(kv.Key))
                _replies[kv.Key] = kv.Value?.ToJsonString(JsonOut) ?? "null";
        }
    }

    public void SetReply(string cmd, string dataJson)
    {
        if (cmd == null) throw new ArgumentNullException(nameof(cmd));
        string text = dataJson == null ? null : (JsonNode.Parse(dataJson)?.ToJsonString(JsonOut) ?? "null"); // throws on bad JSON
        lock (_lock)
        {
            if (!_started) _setBeforeStart.Add(cmd);
            if (text == null) _replies.Remove(cmd); else _replies[cmd] = text;
        }
    }

    public void SetError(string cmd, int code)
    {
        if (cmd == null) throw new ArgumentNullException(nameof(cmd));
        lock (_lock)
        {
            if (!_started) _setBeforeStart.Add("error:" + cmd);
            if (code == 0) _errors.Remove(cmd); else _errors[cmd] = code;
        }
    }

    public void Push(string cmd, string dataJson)
    {
        var msg = new JsonObject { ["cmd"] = cmd, ["code"] = 0, ["data"] = dataJson == null ? null : JsonNode.Parse(dataJson) };
        byte[] frame = Frame(msg.ToJsonString(JsonOut));
        Client[] clients;
        lock (_lock) clients = _clients.ToArray();
        foreach (var c in clients) Send(c, frame);
    }

    public void Dispose()
    {
        Client[] clients;
        lock (_lock)
        {
            if (_disposed) return;
            _disposed = true;
            clients = _clients.ToArray();
            _clients.Clear();
        }
        _httpSocket.Dispose();
        _tcpSocket.Dispose();
        foreach (var c in clients) Close(c.Socket);
    }

    static void Close(Socket s)
    {
        try { s.Shutdown(SocketShutdown.Both); } catch (Exception) { }
        s.Dispose();
    }

    void AcceptLoop(Socket listener, Action<Socket> serve)
    {
        while (true)
        {
            Socket s;
            try { s = listener.Accept(); }
            catch (Exception) { if (_disposed) return; Thread.Sleep(10); continue; }
            s.NoDelay = true;
            serve(s);
        }
    }

    // ---- socket: 4-byte big-endian length + UTF-8 JSON, both ways ----

    void ServeClient(Socket s)
    {
        var c = new Client { Socket = s, Stream = new NetworkStream(s, true) };
        lock (_lock)
        {
            if (_disposed) { s.Dispose(); return; }
            _clients.Add(c);
        }
        try
        {
            var head = new byte[4];
            while (ReadExact(c.Stream, head, 4))
            {
                int len = BinaryPrimitives.ReadInt32BigEndian(head);
                if (len < 0 || len > MaxFrame) break;
                var body = new byte[len];
                if (!ReadExact(c.Stream, body, len)) break;
                string reply = Answer(Encoding.UTF8.GetString(body));
                if (reply != null && !Send(c, Frame(reply))) break;
            }
        }
        catch (Exception) { /* client gone or server stopping */ }
        finally
        {
            lock (_lock) _clients.Remove(c);
            c.Stream.Dispose();
        }
    }

    string Answer(string requestJson)
    {
        JsonObject req;
        try { req = JsonNode.Parse(requestJson) as JsonObject; }
        catch (JsonException) { return null; }
        if (req == null) return null;
        var cmdNode = req["cmd"];
        string cmd = cmdNode is JsonValue v && v.TryGetValue(out string str) ? str : cmdNode?.ToJsonString() ?? "";
        string data = req["data"]?.ToJsonString(JsonOut) ?? "null";
        string held; int code;
        bool hasError, hasReply;
        lock (_lock)
        {
            _received.Add(new KeyValuePair<string, string>(cmd, data));
            hasError = _errors.TryGetValue(cmd, out code);
            hasReply = _replies.TryGetValue(cmd, out held);
        }
        var reply = new JsonObject { ["cmd"] = cmd };
        if (hasError) reply["code"] = code;
        else if (hasReply)
        {
            var node = JsonNode.Parse(held);
            if (cmd == "Role_logins" && node is JsonObject o) o["cache_url"] = HttpUrl + "/cache/";
            reply["code"] = 0;
            reply["data"] = node;
        }
        else reply["code"] = 1;
        return reply.ToJsonString(JsonOut);
    }

    static byte[] Frame(string json)
    {
        byte[] body = Encoding.UTF8.GetBytes(json);
        var frame = new byte[4 + body.Length];
        BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
        body.CopyTo(frame, 4);
        return frame;
    }

    bool Send(Client c, byte[] frame)
    {
        try
        {
            lock (c.WriteLock) c.Stream.Write(frame, 0, frame.Length);
            return true;
        }
        catch (Exception)
        {
            lock (_lock) _clients.Remove(c);
            Close(c.Socket);
            return false;
        }
    }

    static bool ReadExact(Stream s, byte[] buf, int count)
    {
        int got = 0;
        while (got < count)
        {
            int n = s.Read(buf, got, count - got);
            if (n <= 0) return false;
            got += n;
        }
        return true;
    }

    // ---- HTTP/1.1, one request per connection ----

    void ServeHttp(Socket s)
    {
        try
        {
            s.ReceiveTimeout = 30000;
            using var ns = new NetworkStream(s, true);
            var input = new BufferedStream(ns);
            string requestLine = ReadLine(input);
            if (string.IsNullOrEmpty(requestLine)) return;
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (string line; !string.IsNullOrEmpty(line = ReadLine(input));)
            {
                int colon = line.IndexOf(':');
                if (colon > 0) headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
            }
            if (headers.TryGetValue("Expect", out var expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                ns.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
            SkipBody(input, headers); // a POST form body is read and ignored

            var parts = requestLine.Split(' ');
            string target = parts.Length > 1 ? parts[1] : "/";
            if (target.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || target.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                target = new Uri(target).PathAndQuery;
            int q = target.IndexOf('?');
            string path = q >= 0 ? target.Substring(0, q) : target;
            lock (_lock) _httpRequests.Add(path);

            Route(path, out int status, out string type, out byte[] body);
            string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n" +
                          "Content-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            ns.Write(Encoding.ASCII.GetBytes(head));
            ns.Write(body);
            ns.Flush();
            // Let the client close first, so the server's port is not left in TIME_WAIT.
            s.Shutdown(SocketShutdown.Send);
            s.ReceiveTimeout = 2000;
            var sink = new byte[1024];
            while (ns.Read(sink, 0, sink.Length) > 0) { }
        }
        catch (Exception) { /* client gone, timed out, or server stopping */ }
        finally { s.Dispose(); }
    }

    void Route(string path, out int status, out string type, out byte[] body)
    {
        status = 200; type = "text/plain"; body = Encoding.ASCII.GetBytes("ok");
        var seg = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < seg.Length; i++) seg[i] = Uri.UnescapeDataString(seg[i]);
        if (seg.Length >= 2 && Eq(seg[0], "Tool_Version") && Eq(seg[1], "getServers"))
        {
            string pf = "";
            for (int i = 2; i + 1 < seg.Length; i += 2) if (Eq(seg[i], "pf")) pf = seg[i + 1];
            type = "application/octet-stream";
            body = Gzip(Encoding.UTF8.GetBytes(ServerList(pf)));
        }
        else if (seg.Length >= 2 && Eq(seg[0], "Tool_Version") && Eq(seg[1], "loginServer")) { }
        else if (seg.Length >= 2 && Eq(seg[0], "Tool_Stat") && Eq(seg[1], "up")) { }
        else if (seg.Length == 2 && Eq(seg[0], "cache") && IsPlainFileName(seg[1]) && File.Exists(Path.Combine(_dataDir, seg[1])))
        {
            type = "application/json";
            body = File.ReadAllBytes(Path.Combine(_dataDir, seg[1]));
        }
        else { status = 404; body = Encoding.ASCII.GetBytes("not found"); }
    }

    static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    static bool IsPlainFileName(string name) =>
        name.Length > 0 && name != "." && name != ".." && name.IndexOfAny(new[] { '/', '\\', '\0' }) < 0;

    string ServerList(string pf)
    {
        string held;
        lock (_lock) _replies.TryGetValue("getServers", out held);
        JsonNode root = held != null ? JsonNode.Parse(held) : new JsonObject
        {
            ["list"] = new JsonObject
            {
                ["1"] = new JsonObject
                {
                    ["id"] = "1", ["pf"] = pf, ["open"] = "1", ["status"] = "1", ["pay_status"] = "1",
                    ["title"] = "Server 1", ["short"] = "s1", ["server"] = "", ["pay"] = "", ["tips"] = "",
                    ["time"] = 0, ["date"] = "",
                },
            },
        };
        if (root is JsonObject o)
        {
            string addr = "127.0.0.1:" + SocketPort;
            FillServer(o["list"], addr);
            FillServer(o["self"], addr);
        }
        return root?.ToJsonString(JsonOut) ?? "null";
    }

    // Sets "server" on a server object, or on each server object of an array or of an id -> server map.
    static void FillServer(JsonNode node, string addr)
    {
        if (node is JsonArray arr)
        {
            foreach (var item in arr) if (item is JsonObject so) SetServerField(so, addr);
        }
        else if (node is JsonObject obj)
        {
            if (obj.ContainsKey("id") || obj.ContainsKey("server")) SetServerField(obj, addr);
            else foreach (var kv in obj) if (kv.Value is JsonObject so) SetServerField(so, addr);
        }
    }

    static void SetServerField(JsonObject server, string addr)
    {
        var cur = server["server"];
        if (cur == null || (cur is JsonValue v && v.TryGetValue(out string s) && s.Length == 0)) server["server"] = addr;
    }

    static byte[] Gzip(byte[] data)
    {
        using var ms = new MemoryStream();
        using (var gz = new GZipStream(ms, CompressionLevel.Fastest, true)) gz.Write(data, 0, data.Length);
        return ms.ToArray();
    }

    static string ReadLine(Stream s)
    {
        var sb = new StringBuilder();
        while (true)
        {
            int b = s.ReadByte();
            if (b < 0) return sb.Length > 0 ? sb.ToString() : null;
            if (b == '\n') break;
            if (sb.Length > 65536) throw new IOException("header line too long");
            sb.Append((char)b);
        }
        if (sb.Length > 0 && sb[sb.Length - 1] == '\r') sb.Length--;
        return sb.ToString();
    }

    static void SkipBody(Stream s, Dictionary<string, string> headers)
    {
        if (headers.TryGetValue("Transfer-Encoding", out var te) && te.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
        {
            while (true)
            {
                string sizeLine = ReadLine(s) ?? throw new IOException("truncated chunked body");
                int semi = sizeLine.IndexOf(';');
                long size = Convert.ToInt64((semi >= 0 ? sizeLine.Substring(0, semi) : sizeLine).Trim(), 16);
                if (size == 0) { while (!string.IsNullOrEmpty(ReadLine(s))) { } return; }
                Skip(s, size);
                ReadLine(s);
            }
        }
        if (headers.TryGetValue("Content-Length", out var cl) && long.TryParse(cl, out long n) && n > 0) Skip(s, n);
    }

    static void Skip(Stream s, long count)
    {
        var buf = new byte[8192];
        while (count > 0)
        {
            int n = s.Read(buf, 0, (int)Math.Min(buf.Length, count));
            if (n <= 0) throw new IOException("truncated body");
            count -= n;
        }
    }
}
