using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The game keeps its managers in process-wide singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameClient.Tests
{
    /// <summary>
    /// Test helper: every test starts from a fresh engine, fresh game singletons and empty data
    /// folders. The folders stay the same for the whole run, because AssetConfig reads them once.
    /// </summary>
    public static class TestGame
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "gameclient-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);
        public static readonly string DataPath = Path.Combine(Root, "Data");
        public static readonly string PersistentPath = Path.Combine(Root, "Persistent");
        public static string StreamingPath { get { return Path.Combine(DataPath, "StreamingAssets"); } }

        /// <summary>
        /// Resets everything; config is the client config's JSON (none when null).
        /// </summary>
        public static void Reset(string config = null)
        {
            EngineHost.Reset();
            foreach (Type t in typeof(GameClient).Assembly.GetTypes())
            {
                for (Type b = t.BaseType; b != null; b = b.BaseType)
                {
                    if (b.IsGenericType && (b.GetGenericTypeDefinition() == typeof(Singleton<>) || b.GetGenericTypeDefinition() == typeof(CloudVoiceIM.MonoSingleton<>)))
                    {
                        foreach (FieldInfo f in b.GetFields(BindingFlags.NonPublic | BindingFlags.Static))
                        {
                            f.SetValue(null, f.FieldType == typeof(bool) ? (object)true : null);
                        }
                    }
                }
            }
            typeof(AssetTask).GetField("_runningNum", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            AssetTask.SetMaxTaskNum(10);
            typeof(AssetBundleInfo).GetProperty("AssetBundleNum").SetValue(null, 0);
            CloudVoiceIM.CloudVoiceImInterface.eventQueue.Clear();
            CloudVoiceIM.EventListenerManager.UnInit();
            foreach (string dir in new[] { DataPath, PersistentPath })
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
            Directory.CreateDirectory(StreamingPath);
            Directory.CreateDirectory(PersistentPath);
            if (config != null) File.WriteAllText(Path.Combine(StreamingPath, "config.json"), config);
            EngineHost.SetDataPath(DataPath, PersistentPath);
            GameConfig.Init();
        }

        public static void WriteFile(string path, byte[] data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        /// <summary>
        /// Runs frames until the condition holds (true) or the frame limit passes (false); the
        /// short sleep lets worker threads such as HTTP requests finish between frames.
        /// </summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 1000)
        {
            for (int i = 0; i < maxFrames; ++i)
            {
                if (condition()) return true;
                EngineHost.RunFrame();
                Thread.Sleep(2);
            }
            return condition();
        }
    }

    /// <summary>
    /// A loopback HTTP server answering each path from a map of path to body, /echo with the request's
    /// body; an unknown path gets 404. Requests are recorded with their query strings.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly List<string> Requests = new List<string>();
        public readonly string Url;

        public TestServer()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(Url);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Add(string path, string text)
        {
            lock (Files) Files[path] = Encoding.UTF8.GetBytes(text);
        }

        /// <summary>
        /// The game manager's server-info reply at /info, pointing the version and file URLs here;
        /// extra holds further JSON members.
        /// </summary>
        public void AddServerInfo(string extra = "")
        {
            Add("/info", "{\"info\": \"1\", \"version_url\": \"" + Url + "\", \"res_url\": \"" + Url + "\"" + extra + "}");
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = _listener.GetContext(); } catch { return; }
                byte[] body;
                lock (Files)
                {
                    Requests.Add(ctx.Request.Url.PathAndQuery);
                    Files.TryGetValue(ctx.Request.Url.AbsolutePath, out body);
                    if (ctx.Request.Url.AbsolutePath == "/echo") body = new BinaryReader(ctx.Request.InputStream).ReadBytes((int)ctx.Request.ContentLength64);
                }
                ctx.Response.StatusCode = body != null ? 200 : 404;
                if (body != null) ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
