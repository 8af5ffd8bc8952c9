/*
 * Runs TCP connections for Lua scripts on two threads. A socket thread (NetWork_UpdateThread,
 * looping while Run is set) finishes connects, reads bytes and splits them into frames, and posts
 * connect, disconnect and receive events to a concurrent queue. The Lua thread drains that queue
 * in NetWork_Update and calls the registered functions. Both threads share Connections and touch
 * it only under its own lock. Outgoing frames are built and sent on the calling thread, from a raw
 * string or from values packed with a per-command string.pack format registered from Lua.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using KeraLua;

namespace GamePlugins
{
    /// <summary>
    /// The game's native network plugin, written in C#. A frame on the wire is the payload's length
    /// (4 bytes), the command id (4 bytes), both little-endian, then the payload.
    /// </summary>
    public static class NetWorkDll
    {
        class Connection
        {
            public int Id;
            public TcpClient Tcp = new TcpClient();
            /// <summary>
            /// The asynchronous connect, until it ends.
            /// </summary>
            public Task Pending;
            /// <summary>
            /// Read only while Pending is set.
            /// </summary>
            public DateTime Deadline;
            /// <summary>
            /// Holds received bytes that do not yet form a whole frame; RecvLength counts them from
            /// index 0. The buffer grows as needed and never shrinks.
            /// </summary>
            public byte[] RecvBuffer = new byte[4096];
            public int RecvLength;
        }

        class Net
        {
            public Lua LuaState;
            public int ErrFunc, OnConnect, OnDisconnect, OnRecv, NextId;
            /// <summary>
            /// Volatile because the Lua thread writes it and the socket thread's loop condition
            /// reads it.
            /// </summary>
            public volatile bool Run;
            public Dictionary<int, Connection> Connections = new Dictionary<int, Connection>();
            /// <summary>
            /// Maps a command id to its string.pack format. RegisterLuaProtocal adds or overwrites
            /// entries, and none are ever removed.
            /// </summary>
            public Dictionary<int, string> Protocols = new Dictionary<int, string>();
            /// <summary>
            /// kind 0 connect (cmd: 1 ok, 0 failed), 1 disconnect, 2 receive
            /// </summary>
            public ConcurrentQueue<(int kind, int id, int cmd, byte[] data)> Events = new ConcurrentQueue<(int, int, int, byte[])>();
        }

        static Net GetNet(IntPtr p)
        {
            return GameToolDll.FromHandle<Net>(p);
        }

        public static IntPtr NetWork_Create()
        {
            return GameToolDll.NewHandle(new Net());
        }

        public static void NetWork_RegisterLuaState(IntPtr p, IntPtr l, int errFunc)
        {
            var n = GetNet(p);
            n.LuaState = Lua.FromIntPtr(l);
            n.ErrFunc = errFunc;
        }

        public static void NetWork_RegisterLuaHandler(IntPtr p, int connectFunc, int disconnectFunc, int recvFunc)
        {
            var n = GetNet(p);
            n.OnConnect = connectFunc;
            n.OnDisconnect = disconnectFunc;
            n.OnRecv = recvFunc;
        }

        public static void NetWork_Start(IntPtr p)
        {
            GetNet(p).Run = true;
        }

        public static void NetWork_StopThread(IntPtr p)
        {
            GetNet(p).Run = false;
        }

        public static void NetWork_Stop(IntPtr p)
        {
            var n = GetNet(p);
            // Closes and forgets every connection, then throws away the events queued so far. Run
            // is left unchanged; NetWork_StopThread is what ends the socket loop.
            lock (n.Connections)
            {
                foreach (var c in n.Connections.Values)
                {
                    c.Tcp.Close();
                }
                n.Connections.Clear();
            }
            while (n.Events.TryDequeue(out _)) { }
        }

        static int AddConnection(Net n, Connection c)
        {
            lock (n.Connections)
            {
                // Ids come from one counter incremented under the lock, so they are unique and
                // start at 1.
                n.Connections[c.Id = ++n.NextId] = c;
            }
            return c.Id;
        }

        /// <summary>
        /// Returns the connection id, or -1 when the connection fails.
        /// </summary>
        public static int NetWork_Connect(IntPtr p, string ip, ushort port)
        {
            var n = GetNet(p);
            var c = new Connection();
            try
            {
                // Blocks until connected or failed. On failure the reason is logged, nothing is
                // added to Connections, and -1 is returned.
                c.Tcp.Connect(ip, port);
            }
            catch (Exception e)
            {
                GameToolDll.Log("NetWork_Connect " + ip + ":" + port + " " + e.Message);
                c.Tcp.Close();
                return -1;
            }
            AddConnection(n, c);
            // The connect event is queued here too, so the connect function runs on the next
            // NetWork_Update for synchronous connects as well.
            n.Events.Enqueue((0, c.Id, 1, null));
            return c.Id;
        }

        /// <summary>
        /// Returns the connection id at once; the connect function learns the result. timeout is in ms.
        /// </summary>
        public static int NetWork_ConnectAsyn(IntPtr p, string ip, ushort port, ulong timeout)
        {
            // The deadline uses local clock time: a timeout of 3000 makes the socket thread give
            // up about 3 seconds later.
            var c = new Connection { Deadline = DateTime.Now.AddMilliseconds(timeout) };
            // Pending is set before the connection is published, so the socket thread never treats
            // it as connected before the connect task ends.
            c.Pending = c.Tcp.ConnectAsync(ip, port);
            return AddConnection(GetNet(p), c);
        }

        public static void NetWork_Disconnect(IntPtr p, int id)
        {
            var n = GetNet(p);
            Connection c;
            lock (n.Connections)
            {
                n.Connections.TryGetValue(id, out c);
                // The connection is removed under the lock before it is closed. When the socket
                // thread then fails on it, DropConnection finds it gone and queues no event.
                n.Connections.Remove(id);
            }
            c?.Tcp.Close();
        }

        /// <summary>
        /// A lost connection reaches the disconnect function (or the connect function, while connecting);
        /// one the script closed itself is already gone from Connections.
        /// </summary>
        static void DropConnection(Net n, Connection c, string why)
        {
            c.Tcp.Close();
            lock (n.Connections)
            {
                // Remove returns false when NetWork_Disconnect, NetWork_Stop or an earlier drop
                // already took the connection out, so one connection never yields two events.
                if (!n.Connections.Remove(c.Id))
                {
                    return;
                }
            }
            GameToolDll.Log("NetWork connection " + c.Id + " closed: " + why);
            // A connection that is still connecting reports a failed connect (kind 0, cmd 0); any
            // other reports a disconnect (kind 1).
            n.Events.Enqueue((c.Pending != null ? 0 : 1, c.Id, 0, null));
        }

        public static void NetWork_UpdateThread(IntPtr p)
        {
            var n = GetNet(p);
            var buf = new byte[65536];
            while (n.Run)
            {
                List<Connection> conns;
                lock (n.Connections)
                {
                    // Works on a snapshot, so the lock is not held during socket calls and other
                    // threads can add or remove connections meanwhile.
                    conns = new List<Connection>(n.Connections.Values);
                }
                bool idle = true;
                foreach (var c in conns)
                {
                    try
                    {
                        if (c.Pending != null)
                        {
                            if (!c.Pending.IsCompleted)
                            {
                                // While the connect task runs, the connection only waits for its
                                // deadline. On timeout it is dropped and reported as a failed
                                // connect.
                                if (DateTime.Now > c.Deadline)
                                {
                                    DropConnection(n, c, "connect timeout");
                                }
                                continue;
                            }
                            // Wait rethrows a faulted connect inside an AggregateException. The
                            // catch below unwraps it with GetBaseException and, because Pending is
                            // still set, reports a failed connect.
                            c.Pending.Wait();
                            c.Pending = null;
                            n.Events.Enqueue((0, c.Id, 1, null));
                        }
                        // Poll with a zero timeout does not block. It is true when data is waiting
                        // or when the peer has closed, which Receive then reports as 0 bytes.
                        if (!c.Tcp.Client.Poll(0, SelectMode.SelectRead))
                        {
                            continue;
                        }
                        int len = c.Tcp.Client.Receive(buf);
                        if (len == 0)
                        {
                            DropConnection(n, c, "by peer");
                            continue;
                        }
                        // idle stays true only if no connection received data in this pass; the
                        // loop then sleeps 2 ms rather than spinning.
                        idle = false;
                        ReadFrames(n, c, buf, len);
                    }
                    catch (Exception e)
                    {
                        DropConnection(n, c, e.GetBaseException().Message);
                    }
                }
                if (idle)
                {
                    Thread.Sleep(2);
                }
            }
        }

        static void ReadFrames(Net n, Connection c, byte[] data, int len)
        {
            // The buffer doubles, or grows to the exact need if that is larger: 4096 bytes holding
            // 4000 plus 200 new gives max(8192, 4200) = 8192.
            if (c.RecvLength + len > c.RecvBuffer.Length)
            {
                Array.Resize(ref c.RecvBuffer, Math.Max(c.RecvBuffer.Length * 2, c.RecvLength + len));
            }
            Buffer.BlockCopy(data, 0, c.RecvBuffer, c.RecvLength, len);
            c.RecvLength += len;
            int pos = 0;
            // A frame needs the 8-byte header plus size payload bytes; a partial frame waits for
            // the next call. With 20 bytes buffered and a first size of 10, one 18-byte frame is
            // taken and pos ends at 18.
            while (c.RecvLength - pos >= 8)
            {
                int size = BitConverter.ToInt32(c.RecvBuffer, pos);
                if (c.RecvLength - pos - 8 < size)
                {
                    break;
                }
                // The payload is copied out because the buffer is compacted below and reused.
                var payload = new byte[size];
                Buffer.BlockCopy(c.RecvBuffer, pos + 8, payload, 0, size);
                n.Events.Enqueue((2, c.Id, BitConverter.ToInt32(c.RecvBuffer, pos + 4), payload));
                pos += 8 + size;
            }
            // Moves the partial frame that is left to the front. In the example above the last 2
            // bytes move to index 0 and RecvLength becomes 2.
            Buffer.BlockCopy(c.RecvBuffer, pos, c.RecvBuffer, 0, c.RecvLength - pos);
            c.RecvLength -= pos;
        }

        static bool SendFrame(Net n, int id, int cmd, byte[] data, int len)
        {
            Connection c;
            lock (n.Connections)
            {
                n.Connections.TryGetValue(id, out c);
            }
            // Returns false without sending for an unknown id or while the connect is still
            // pending.
            if (c == null || c.Pending != null)
            {
                return false;
            }
            // The header is len and then cmd, each written with BitConverter, followed by len
            // bytes of data.
            var frame = new byte[len + 8];
            BitConverter.GetBytes(len).CopyTo(frame, 0);
            BitConverter.GetBytes(cmd).CopyTo(frame, 4);
            Buffer.BlockCopy(data, 0, frame, 8, len);
            try
            {
                // The lock keeps two sends on the same connection from interleaving their bytes.
                lock (c)
                {
                    c.Tcp.Client.Send(frame);
                }
                return true;
            }
            catch (Exception e)
            {
                // A send failure is only logged, and the connection stays in Connections.
                GameToolDll.Log("NetWork_Send " + id + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// data's bytes are its chars in Encoding.Default, as NetManager builds the heartbeat.
        /// </summary>
        public static void NetWork_Send(IntPtr p, int id, int cmd, string data, uint len)
        {
            // The header carries len, and len bytes of the encoded string are framed.
            SendFrame(GetNet(p), id, cmd, Encoding.Default.GetBytes(data), (int)len);
        }

        /// <summary>
        /// Calls the Lua functions for what the socket thread queued: connect(id, ok),
        /// disconnect(id), receive(id, cmd, payload).
        /// </summary>
        public static void NetWork_Update(IntPtr p)
        {
            var n = GetNet(p);
            // A zero handle yields null, and the call then does nothing.
            if (n == null)
            {
                return;
            }
            var l = n.LuaState;
            // Drains every queued event on the calling thread, so Lua functions are called only
            // here. A function may call Disconnect or Send while the queue is being drained.
            while (n.Events.TryDequeue(out var e))
            {
                if (e.kind == 0)
                {
                    GameToolDll.CallLua(l, n.ErrFunc, n.OnConnect, 2, () => { l.PushInteger(e.id); l.PushBoolean(e.cmd != 0); });
                }
                else if (e.kind == 1)
                {
                    GameToolDll.CallLua(l, n.ErrFunc, n.OnDisconnect, 1, () => l.PushInteger(e.id));
                }
                else
                {
                    // The payload is pushed as a Lua string holding the raw bytes.
                    GameToolDll.CallLua(l, n.ErrFunc, n.OnRecv, 3, () => { l.PushInteger(e.id); l.PushInteger(e.cmd); l.PushBuffer(e.data); });
                }
            }
        }

        /// <summary>
        /// Lua: net:RegisterLuaProtocal({[cmd] = "string.pack format", ...}); the table is argument 2.
        /// </summary>
        public static bool NetWork_RegisterLuaProtocal(IntPtr p)
        {
            var n = GetNet(p);
            var l = n.LuaState;
            // Slot 1 holds the net object, so the table is in slot 2. Anything else there returns
            // false and registers nothing.
            if (!l.IsTable(2))
            {
                return false;
            }
            // The usual lua_next walk: Next pops the key and pushes key and value, and Pop(1)
            // drops the value so the key is left for the next step.
            l.PushNil();
            while (l.Next(2))
            {
                n.Protocols[(int)l.ToInteger(-2)] = l.ToString(-1);
                l.Pop(1);
            }
            return true;
        }

        /// <summary>
        /// Lua: net:SendProtocal(id, cmd, ...); the values are packed with cmd's format by string.pack.
        /// </summary>
        public static bool NetWork_SendLuaProtocal(IntPtr p)
        {
            var n = GetNet(p);
            var l = n.LuaState;
            // Slot 1 is the net object, slot 2 the connection id, slot 3 the command, and slots 4
            // and up the values to pack.
            int top = l.GetTop(), cmd = (int)l.ToInteger(3);
            if (!n.Protocols.TryGetValue(cmd, out var fmt))
            {
                GameToolDll.Log("NetWork: no protocol for command " + cmd);
                return false;
            }
            l.GetGlobal("string");
            l.GetField(-1, "pack");
            l.PushString(fmt);
            for (int i = 4; i <= top; i++)
            {
                l.PushCopy(i);
            }
            // The argument count is the format plus values 4..top: top 6 gives 1 + 3 = 4 = top -
            // 2. No message handler is used, so on failure the raw error string is on top.
            bool ok = l.PCall(top - 2, 1, 0) == LuaStatus.OK;
            if (ok)
            {
                var data = l.ToBuffer(-1);
                ok = SendFrame(n, (int)l.ToInteger(2), cmd, data, data.Length);
            }
            else
            {
                GameToolDll.Log(l.ToString(-1));
            }
            // Restores the stack, dropping the string table and the pack result or error left
            // above the arguments.
            l.SetTop(top);
            return ok;
        }
    }
}
