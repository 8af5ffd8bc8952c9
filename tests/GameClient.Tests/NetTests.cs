/*
 * Drives NetManager from Lua against a real loopback TCP peer. Play boots the game with a
 * generated main.lua and waits for M.Start to finish. Handlers registers connect, disconnect and
 * receive callbacks that append short codes to the Lua list ev, which Events joins. The test side
 * accepts the client's connection, writes frames built by Frame and reads the client's bytes back
 * with Read.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace GameClient.Tests
{
    public class NetTests
    {
        // Starts the game to PlayingState with main.lua's table M, extended by lua.
        internal static TestServer Play(string lua)
        {
            var web = new TestServer();
            web.AddServerInfo();
            // The raw modes load resources and scripts from loose files, so main.lua is read from
            // the data path's S folder.
            TestGame.Reset("{\"ResRawMode\": \"true\", \"ScriptRawMode\": \"true\", \"ScriptRawPath\": \"S\", \"DitchID\": \"7\", \"RootUrl\": \"" + web.Url + "info\"}");
            TestGame.WriteFile(Path.Combine(TestGame.DataPath, "S/main.lua"), Encoding.UTF8.GetBytes("M = {Init = function() end, Preload = function() return 1 end,\n" +
                "UpdatePreload = function() return 1 end, Start = function() end, Update = function() end}\n" + lua + "\nreturn M"));
            new UnityEngine.GameObject("GameClient").AddComponent<GameClient>();
            // Loading alone is not enough: M.started shows that the script's Start, with any
            // connect in it, has run.
            Assert.True(TestGame.RunUntil(() => Singleton<ScriptManager>.Instance.IsLoadFinish() && Lua("return M.started") != null));
            return web;
        }

        internal static object Lua(string code) => Singleton<ScriptManager>.Instance.GetLuaState().doString(code);

        static string Events() => (string)Lua("return table.concat(ev, ' ')");

        static TcpListener Listen(out int port)
        {
            // Port 0 lets the OS pick a free port.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            return l;
        }

        static TcpClient Accept(TcpListener l)
        {
            var c = l.AcceptTcpClient();
            // A read stuck for 5 s throws instead of hanging the test.
            c.ReceiveTimeout = 5000;
            return c;
        }

        /// <summary>
        /// Wire layout: a 4-byte payload length, a 4-byte command, then the payload, with integers
        /// in BitConverter's byte order; Frame(9, "ab") is 4 + 4 + 2 = 10 bytes.
        /// </summary>
        static byte[] Frame(int cmd, string payload)
        {
            var p = Encoding.ASCII.GetBytes(payload);
            return BitConverter.GetBytes(p.Length).Concat(BitConverter.GetBytes(cmd)).Concat(p).ToArray();
        }

        static byte[] Read(NetworkStream s, int n)
        {
            var b = new byte[n];
            // Repeats because one Read may return fewer bytes than asked; r starts at 1 to enter
            // the loop, and a 0 from a closed stream ends it.
            for (int i = 0, r = 1; i < n && r > 0; i += r) r = s.Read(b, i, n - i);
            return b;
        }

        /// <summary>
        /// Left open: each test appends its own lines and the end of M.Start.
        /// </summary>
        const string Handlers = "ev = {}\nlocal net = GameClient.NetManager.GetInstance()\nfunction M.Start()\n" +
            "  net:RegisterLuaHandler(function(id, ok) ev[#ev + 1] = 'c' .. id .. tostring(ok) end, function(id) ev[#ev + 1] = 'd' .. id end,\n" +
            "    function(id, cmd, s) ev[#ev + 1] = 'r' .. id .. ':' .. cmd .. ':' .. s end)\n";

        [Fact]
        public void ScriptConnectsSendsAndReceives()
        {
            var server = Listen(out int port);
            // Protocol 7 packs '<i4s1', so SendProtocal(id, 7, 42, 'hi') sends 42 as a
            // little-endian 4-byte int ('*' is byte 42), then length byte 2 and "hi": 7 bytes, or
            // 15 with the header.
            using (Play(Handlers + "  net:RegisterLuaProtocal({[7] = '<i4s1'})\n  id = net:Connect('127.0.0.1', " + port + ")\n" +
                "  sent = net:SendProtocal(id, 7, 42, 'hi')\n  M.started = true\nend"))
            using (var peer = Accept(server))
            {
                var s = peer.GetStream();
                Assert.Equal(true, Lua("return sent"));
                Assert.Equal(Frame(7, "*\0\0\0\u0002hi"), Read(s, 15));
                s.Write(Frame(9, "ab"), 0, 10);
                peer.Close();
                Assert.True(TestGame.RunUntil(() => Events().Contains("d")));
                Assert.Equal("c1true r1:9:ab d1", Events());
            }
            server.Stop();
        }

        [Fact]
        public void PlayingAgainStartsTheNetworkAgain()
        {
            var server = Listen(out int port);
            using (Play(Handlers + "  id = net:Connect('127.0.0.1', " + port + ")\n  M.started = true\nend"))
            using (var first = Accept(server))
            {
                Assert.True(TestGame.RunUntil(() => Events() == "c1true"));
                // Entering PlayingState again closes the old socket, which the peer reads as end
                // of stream, and reruns M.Start, whose new connection again gets id 1.
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Playing);
                Assert.Equal(0, first.GetStream().Read(new byte[1], 0, 1));
                using (var peer = Accept(server))
                {
                    peer.GetStream().Write(Frame(9, "ab"), 0, 10);
                    Assert.True(TestGame.RunUntil(() => Events().Contains("r1:")));
                    Assert.Equal("c1true c1true r1:9:ab", Events());
                }
            }
            server.Stop();
        }

        [Fact]
        public void FramesArriveWholeHoweverTheWireSplitsThem()
        {
            var server = Listen(out int port);
            using (Play(Handlers + "  id = net:Connect('127.0.0.1', " + port + ")\n  M.started = true\nend"))
            using (var peer = Accept(server))
            {
                var s = peer.GetStream();
                string big = new string('z', 10000);
                var wire = Frame(1, "x").Concat(Frame(2, "")).Concat(Frame(3, big)).ToArray();
                // Cuts at byte 3, inside the first header, and at byte 33, which is 8 bytes into
                // the big payload after the 9- and 8-byte frames and its own 8-byte header; the
                // sleeps keep the parts apart.
                foreach (int[] part in new[] { new[] { 0, 3 }, new[] { 3, 30 }, new[] { 33, wire.Length - 33 } })
                {
                    s.Write(wire, part[0], part[1]);
                    Thread.Sleep(50);
                }
                Assert.True(TestGame.RunUntil(() => Events().Contains("r1:3")));
                Assert.Equal("c1true r1:1:x r1:2: r1:3:" + big, Events());
                Lua("GameClient.NetManager.GetInstance():Disconnect(id)");
                Assert.Equal(0, s.Read(new byte[1], 0, 1));
                TestGame.RunUntil(() => false, 5);
                // Disconnecting from the script closes the socket but raises no disconnect
                // callback.
                Assert.DoesNotContain("d", Events());
            }
            server.Stop();
        }

        [Fact]
        public void FailedConnectsAndUnknownCommandsReportFailure()
        {
            var server = Listen(out int port);
            // Started and stopped at once, so nothing listens on that port and connects to it
            // fail.
            Listen(out int shut).Stop();
            using (Play(Handlers + "  bad = net:Connect('127.0.0.1', " + shut + ")\n  a = net:ConnectAsyn('127.0.0.1', " + shut + ", 2000)\n" +
                "  b = net:ConnectAsyn('127.0.0.1', " + port + ", 2000)\n  M.started = true\nend"))
            {
                Assert.True(TestGame.RunUntil(() => Events().Split(' ').Length == 2));
                // Lua integers come back as long. The synchronous connect returns -1 on failure,
                // while each asynchronous one returns an id at once and reports its result later
                // through the callback.
                Assert.Equal(new object[] { -1L, 1L, 2L }, new[] { Lua("return bad"), Lua("return a"), Lua("return b") });
                // The two asynchronous results may arrive in either order.
                Assert.Equal(new[] { "c1false", "c2true" }, Events().Split(' ').OrderBy(e => e));
                // Command 8 has no registered protocol, so the send fails.
                Assert.Equal(false, Lua("return GameClient.NetManager.GetInstance():SendProtocal(b, 8, 1)"));
            }
            server.Stop();
        }

        [Fact]
        public void HeartbeatSendsWithinItsDurationUntilDisabledAndStopClosesTheSocket()
        {
            var server = Listen(out int port);
            using (Play(Handlers + "  id = net:Connect('127.0.0.1', " + port + ")\n" +
                "  net:SetHeartBeatInfo(id, 5)\n  net:SetHeartBeatEnable(true, 1, 1)\n  M.started = true\nend"))
            using (var peer = Accept(server))
            {
                var s = peer.GetStream();
                // The heartbeat for this connection is command 5 with four zero bytes, 12 bytes in
                // all.
                Assert.Equal(Frame(5, "\0\0\0\0"), Read(s, 12));
                // With a last argument of 1, no second heartbeat comes within 1.5 s; with 10 one
                // does, and after disabling none does.
                Assert.False(peer.Client.Poll(1500000, SelectMode.SelectRead));
                Lua("GameClient.NetManager.GetInstance():SetHeartBeatEnable(true, 1, 10)");
                Assert.Equal(Frame(5, "\0\0\0\0"), Read(s, 12));
                Lua("GameClient.NetManager.GetInstance():SetHeartBeatEnable(false, 1, 10)");
                Assert.False(peer.Client.Poll(1500000, SelectMode.SelectRead));
                // Resetting the engine host closes the socket.
                UnityEngine.EngineHost.Reset();
                Assert.Equal(0, s.Read(new byte[1], 0, 1));
            }
            server.Stop();
        }
    }
}
