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
    // The game's native network plugin, written in C#. A frame on the wire is the payload's length
    // (4 bytes), the command id (4 bytes), both little-endian, then the payload.
    public static class NetWorkDll
    {
        class Conn
        {
            public int Id;
            public TcpClient Tcp = new TcpClient();
            public Task Pending;// the asynchronous connect, until it ends
            public DateTime Deadline;
            public byte[] Buf = new byte[4096];
            public int Len;
        }

        class Net
        {
            public Lua L;
            public int Err, OnConnect, OnDisconnect, OnRecv, NextId;
            public volatile bool Run;
            public Dictionary<int, Conn> Conns = new Dictionary<int, Conn>();
            public Dictionary<int, string> Protocols = new Dictionary<int, string>();
            // kind 0 connect (cmd: 1 ok, 0 failed), 1 disconnect, 2 receive
            public ConcurrentQueue<(int kind, int id, int cmd, byte[] data)> Events = new ConcurrentQueue<(int, int, int, byte[])>();
        }

        static Net N(IntPtr p)
        {
            return GameToolDll.Get<Net>(p);
        }

        public static IntPtr NetWork_Create()
        {
            return GameToolDll.NewHandle(new Net());
        }

        public static void NetWork_RegisterLuaState(IntPtr p, IntPtr l, int errFunc)
        {
            var n = N(p);
            n.L = Lua.FromIntPtr(l);
            n.Err = errFunc;
        }

        public static void NetWork_RegisterLuaHandler(IntPtr p, int connectFunc, int disconnectFunc, int recvFunc)
        {
            var n = N(p);
            n.OnConnect = connectFunc;
            n.OnDisconnect = disconnectFunc;
            n.OnRecv = recvFunc;
        }

        public static void NetWork_Start(IntPtr p)
        {
            N(p).Run = true;
        }

        public static void NetWork_StopThread(IntPtr p)
        {
            N(p).Run = false;
        }

        public static void NetWork_Stop(IntPtr p)
        {
            var n = N(p);
            lock (n.Conns)
            {
                foreach (var c in n.Conns.Values)
                    c.Tcp.Close();
                n.Conns.Clear();
            }
            while (n.Events.TryDequeue(out _)) { }
        }

        static int Add(Net n, Conn c)
        {
            lock (n.Conns)
                n.Conns[c.Id = ++n.NextId] = c;
            return c.Id;
        }

        // Returns the connection id, or -1 when the connection fails.
        public static int NetWork_Connect(IntPtr p, string ip, ushort port)
        {
            var n = N(p);
            var c = new Conn();
            try
            {
                c.Tcp.Connect(ip, port);
            }
            catch (Exception e)
            {
                GameToolDll.Log("NetWork_Connect " + ip + ":" + port + " " + e.Message);
                c.Tcp.Close();
                return -1;
            }
            Add(n, c);
            n.Events.Enqueue((0, c.Id, 1, null));
            return c.Id;
        }

        // Returns the connection id at once; the connect function learns the result. timeout is in ms.
        public static int NetWork_ConnectAsyn(IntPtr p, string ip, ushort port, ulong timeout)
        {
            var c = new Conn { Deadline = DateTime.Now.AddMilliseconds(timeout) };
            c.Pending = c.Tcp.ConnectAsync(ip, port);
            return Add(N(p), c);
        }

        public static void NetWork_Disconnect(IntPtr p, int id)
        {
            var n = N(p);
            Conn c;
            lock (n.Conns)
            {
                n.Conns.TryGetValue(id, out c);
                n.Conns.Remove(id);
            }
            c?.Tcp.Close();
        }

        // A lost connection reaches the disconnect function (or the connect function, while connecting);
        // one the script closed itself is already gone from Conns.
        static void Drop(Net n, Conn c, string why)
        {
            c.Tcp.Close();
            lock (n.Conns)
                if (!n.Conns.Remove(c.Id))
                    return;
            GameToolDll.Log("NetWork connection " + c.Id + " closed: " + why);
            n.Events.Enqueue((c.Pending != null ? 0 : 1, c.Id, 0, null));
        }

        public static void NetWork_UpdateThread(IntPtr p)
        {
            var n = N(p);
            var buf = new byte[65536];
            while (n.Run)
            {
                List<Conn> conns;
                lock (n.Conns)
                    conns = new List<Conn>(n.Conns.Values);
                bool idle = true;
                foreach (var c in conns)
                {
                    try
                    {
                        if (c.Pending != null)
                        {
                            if (!c.Pending.IsCompleted)
                            {
                                if (DateTime.Now > c.Deadline)
                                    Drop(n, c, "connect timeout");
                                continue;
                            }
                            c.Pending.Wait();
                            c.Pending = null;
                            n.Events.Enqueue((0, c.Id, 1, null));
                        }
                        if (!c.Tcp.Client.Poll(0, SelectMode.SelectRead))
                            continue;
                        int len = c.Tcp.Client.Receive(buf);
                        if (len == 0)
                        {
                            Drop(n, c, "by peer");
                            continue;
                        }
                        idle = false;
                        Read(n, c, buf, len);
                    }
                    catch (Exception e)
                    {
                        Drop(n, c, e.GetBaseException().Message);
                    }
                }
                if (idle)
                    Thread.Sleep(2);
            }
        }

        static void Read(Net n, Conn c, byte[] data, int len)
        {
            if (c.Len + len > c.Buf.Length)
                Array.Resize(ref c.Buf, Math.Max(c.Buf.Length * 2, c.Len + len));
            Buffer.BlockCopy(data, 0, c.Buf, c.Len, len);
            c.Len += len;
            int pos = 0;
            while (c.Len - pos >= 8)
            {
                int size = BitConverter.ToInt32(c.Buf, pos);
                if (c.Len - pos - 8 < size)
                    break;
                var payload = new byte[size];
                Buffer.BlockCopy(c.Buf, pos + 8, payload, 0, size);
                n.Events.Enqueue((2, c.Id, BitConverter.ToInt32(c.Buf, pos + 4), payload));
                pos += 8 + size;
            }
            Buffer.BlockCopy(c.Buf, pos, c.Buf, 0, c.Len - pos);
            c.Len -= pos;
        }

        static bool Send(Net n, int id, int cmd, byte[] data, int len)
        {
            Conn c;
            lock (n.Conns)
                n.Conns.TryGetValue(id, out c);
            if (c == null || c.Pending != null)
                return false;
            var frame = new byte[len + 8];
            BitConverter.GetBytes(len).CopyTo(frame, 0);
            BitConverter.GetBytes(cmd).CopyTo(frame, 4);
            Buffer.BlockCopy(data, 0, frame, 8, len);
            try
            {
                lock (c)
                    c.Tcp.Client.Send(frame);
                return true;
            }
            catch (Exception e)
            {
                GameToolDll.Log("NetWork_Send " + id + ": " + e.Message);
                return false;
            }
        }

        // data's bytes are its chars in Encoding.Default, as NetManager builds the heartbeat.
        public static void NetWork_Send(IntPtr p, int id, int cmd, string data, uint len)
        {
            Send(N(p), id, cmd, Encoding.Default.GetBytes(data), (int)len);
        }

        // Calls the Lua functions for what the socket thread queued: connect(id, ok),
        // disconnect(id), receive(id, cmd, payload).
        public static void NetWork_Update(IntPtr p)
        {
            var n = N(p);
            if (n == null)
                return;
            var l = n.L;
            while (n.Events.TryDequeue(out var e))
            {
                if (e.kind == 0)
                    GameToolDll.CallLua(l, n.Err, n.OnConnect, 2, () => { l.PushInteger(e.id); l.PushBoolean(e.cmd != 0); });
                else if (e.kind == 1)
                    GameToolDll.CallLua(l, n.Err, n.OnDisconnect, 1, () => l.PushInteger(e.id));
                else
                    GameToolDll.CallLua(l, n.Err, n.OnRecv, 3, () => { l.PushInteger(e.id); l.PushInteger(e.cmd); l.PushBuffer(e.data); });
            }
        }

        // Lua: net:RegisterLuaProtocal({[cmd] = "string.pack format", ...}); the table is argument 2.
        public static bool NetWork_RegisterLuaProtocal(IntPtr p)
        {
            var n = N(p);
            var l = n.L;
            if (!l.IsTable(2))
                return false;
            l.PushNil();
            while (l.Next(2))
            {
                n.Protocols[(int)l.ToInteger(-2)] = l.ToString(-1);
                l.Pop(1);
            }
            return true;
        }

        // Lua: net:SendProtocal(id, cmd, ...); the values are packed with cmd's format by string.pack.
        public static bool NetWork_SendLuaProtocal(IntPtr p)
        {
            var n = N(p);
            var l = n.L;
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
                l.PushCopy(i);
            bool ok = l.PCall(top - 2, 1, 0) == LuaStatus.OK;
            if (ok)
            {
                var data = l.ToBuffer(-1);
                ok = Send(n, (int)l.ToInteger(2), cmd, data, data.Length);
            }
            else
                GameToolDll.Log(l.ToString(-1));
            l.SetTop(top);
            return ok;
        }
    }
}
