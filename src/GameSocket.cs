/*
 * Keeps one TCP connection on a singleton object that persists across scenes. connect starts a
 * background thread that reads length-prefixed frames, parses each one as JSON and puts it on a
 * concurrent queue. Update drains that queue on the main thread and dispatches each message. A
 * reply with a nonzero code only shows its error text. Otherwise the data first goes to
 * DataManager, then to one queued one-shot callback for the command, then to every callback added
 * for it. Panels add their callbacks when enabled and remove them when disabled.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;
using UnityEngine;

/// <summary>
/// The connection to the game server. Each message is a 4-byte big-endian length followed by
/// UTF-8 JSON: requests are {cmd, data}, replies and pushes {cmd, code, data}. Replies are handed
/// to the callbacks added for their command on the main thread; an error code shows its text.
/// </summary>
public class GameSocket : MonoBehaviour
{
    private static GameSocket instance;

    public static GameSocket Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first use as its own GameObject, which DontDestroyOnLoad keeps across
                // scene loads.
                GameObject go = new GameObject("GameSocket");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<GameSocket>();
            }
            return instance;
        }
    }

    private readonly Dictionary<string, List<Action<JsonData>>> handlers = new Dictionary<string, List<Action<JsonData>>>();
    /// <summary>
    /// One-shot callbacks for each command, used in the order the requests were sent; each reply
    /// takes at most one.
    /// </summary>
    private readonly Dictionary<string, Queue<Action<JsonData>>> once = new Dictionary<string, Queue<Action<JsonData>>>();
    /// <summary>
    /// The reader thread fills this queue and Update empties it; it is the only state the reader
    /// thread shares.
    /// </summary>
    private readonly ConcurrentQueue<JsonData> received = new ConcurrentQueue<JsonData>();
    private TcpClient client;
    private NetworkStream stream;

    public bool isConnected
    {
        get { return client != null && client.Connected; }
    }

    /// <summary>
    /// Connects to "host:port", closing any earlier connection.
    /// </summary>
    public bool connect(string address)
    {
        Close();
        string[] parts = StringUtil.Split(address, ":");
        try
        {
            client = new TcpClient();
            client.Connect(parts[0], Convert.ToInt32(parts[1]));
            stream = client.GetStream();
        }
        catch (Exception e)
        {
            Debug.LogError("connect " + address + ": " + e.Message);
            client = null;
            return false;
        }
        // The reader is handed this connection's stream, so after Close or a reconnect the old
        // thread ends when its stream fails, rather than reading from the new one.
        Thread reader = new Thread(() => read(stream));
        // A background thread does not keep the process alive.
        reader.IsBackground = true;
        reader.Start();
        return true;
    }

    public void Close()
    {
        if (client != null)
        {
            client.Close();
            client = null;
            stream = null;
        }
    }

    /// <summary>
    /// Drops every callback, so a new stage starts with none.
    /// </summary>
    public void InitHandler()
    {
        handlers.Clear();
        once.Clear();
    }

    public void addCallBack(string cmd, Action<JsonData> callBack)
    {
        List<Action<JsonData>> list;
        if (!handlers.TryGetValue(cmd, out list))
        {
            list = new List<Action<JsonData>>();
            handlers[cmd] = list;
        }
        if (!list.Contains(callBack))
        {
            list.Add(callBack);
        }
    }

    public void removeCallBack(string cmd, Action<JsonData> callBack)
    {
        List<Action<JsonData>> list;
        if (handlers.TryGetValue(cmd, out list))
        {
            list.Remove(callBack);
        }
    }

    public void Send(string cmd)
    {
        Send(cmd, null, null);
    }

    public void Send(string cmd, JsonData data)
    {
        Send(cmd, data, null);
    }

    /// <summary>
    /// Sends the command; callBack, when given, gets this command's next reply once.
    /// </summary>
    public void Send(string cmd, JsonData data, Action<JsonData> callBack)
    {
        if (callBack != null)
        {
            if (!once.ContainsKey(cmd))
            {
                once[cmd] = new Queue<Action<JsonData>>();
            }
            once[cmd].Enqueue(callBack);
        }
        if (stream == null)
        {
            Debug.LogError("not connected, " + cmd + " not sent");
            return;
        }
        JsonData msg = new JsonData();
        msg["cmd"] = cmd;
        msg["data"] = data;
        byte[] body = Encoding.UTF8.GetBytes(msg.ToJson());
        byte[] frame = new byte[body.Length + 4];
        // The length is written big-endian: a 300-byte body gives the header bytes 0, 0, 1, 44.
        frame[0] = (byte)(body.Length >> 24);
        frame[1] = (byte)(body.Length >> 16);
        frame[2] = (byte)(body.Length >> 8);
        frame[3] = (byte)body.Length;
        Buffer.BlockCopy(body, 0, frame, 4, body.Length);
        try
        {
            stream.Write(frame, 0, frame.Length);
        }
        catch (Exception e)
        {
            Debug.LogError("send " + cmd + ": " + e.Message);
        }
    }

    private void read(NetworkStream from)
    {
        // Any read or parse error ends the thread quietly; messages already queued are still
        // dispatched.
        try
        {
            byte[] head = new byte[4];
            while (readFully(from, head))
            {
                // Rebuilds the big-endian length, so the header 0, 0, 1, 44 reads as 300.
                int length = (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3];
                byte[] body = new byte[length];
                // A stream that ends in the middle of a body stops the reader.
                if (!readFully(from, body))
                {
                    break;
                }
                received.Enqueue(JsonMapper.ToObject(Encoding.UTF8.GetString(body)));
            }
        }
        catch (Exception)
        {
        }
    }

    private static bool readFully(Stream from, byte[] buffer)
    {
        int read = 0;
        while (read < buffer.Length)
        {
            // Read can return fewer bytes than asked for, so the loop continues until the buffer
            // is full; a return of 0 means the peer closed.
            int n = from.Read(buffer, read, buffer.Length - read);
            if (n <= 0)
            {
                return false;
            }
            read += n;
        }
        return true;
    }

    void Update()
    {
        JsonData msg;
        // Handles every queued message each frame, so callbacks always run on the main thread.
        while (received.TryDequeue(out msg))
        {
            dispatch(msg);
        }
    }

    private void dispatch(JsonData msg)
    {
        string cmd = msg["cmd"].ToString();
        // A message without a code counts as success.
        int code = msg.ContainsKey("code") ? (int)msg["code"] : 0;
        if (code != 0)
        {
            Tip.Instance.show(UnitySingleton<GameManager>.Instance.Language.getError(code));
            return;
        }
        //角色和背包的变化先记下，回调看到的是新值
        DataManager.Instance.update(msg.ContainsKey("data") ? msg["data"] : null);
        Queue<Action<JsonData>> queue;
        if (once.TryGetValue(cmd, out queue) && queue.Count > 0)
        {
            // The one-shot callback runs before the standing callbacks.
            call(queue.Dequeue(), msg);
        }
        List<Action<JsonData>> list;
        if (handlers.TryGetValue(cmd, out list))
        {
            // The loop iterates over a copy, so a callback can add or remove callbacks for this
            // command without breaking it.
            foreach (Action<JsonData> callBack in list.ToArray())
            {
                call(callBack, msg);
            }
        }
    }

    private static void call(Action<JsonData> callBack, JsonData msg)
    {
        try
        {
            // An exception in one callback is logged and swallowed, so the other callbacks still
            // run.
            callBack(msg);
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Unpacks the gzip-compressed server list.
    /// </summary>
    public static byte[] decompression(byte[] data)
    {
        // Decompresses the whole gzip stream into memory; input that is not gzip throws.
        using (MemoryStream output = new MemoryStream())
        {
            using (GZipStream gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                gzip.CopyTo(output);
            }
            return output.ToArray();
        }
    }
}
