/*
 * Covers the resource checks at startup: the server info request, the version and file-list check,
 * downloads of changed bundles, and the ResInfo records that AssetPathCache resolves bundle paths
 * from. Launch resets the engine, writes a built-in file list holding only c.ab and adds
 * GameClient. A static handler copies every log message into Log, where In finds state-entry
 * messages. TestServer records each request path in Requests, which tests count to see retries and
 * which files were fetched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameClient.Tests
{
    public class ResUpdateTests
    {
        const string Update = ", \"UpdateResEnable\": \"true\"";
        static readonly List<string> Log = new List<string>();
        /// <summary>
        /// Hooked once per process; tests read Log under the same lock.
        /// </summary>
        static ResUpdateTests() { Application.logMessageReceived += (m, s, t) => { lock (Log) Log.Add(m); }; }

        static byte[] B(string s) { return Encoding.UTF8.GetBytes(s); }
        // A file list's crc column: the CRC register GetCRC32 leaves, i.e. the standard CRC-32 xor 0xffffffff.
        static string Crc(string s) { return GameTool.GetCRC32(B(s), B(s).Length, 0xffffffff).ToString(); }
        /// <summary>
        /// A file list is zipped text with one line per bundle: name, path, size, crc and a fifth
        /// number, split by '|'.
        /// </summary>
        static byte[] List(params string[] lines) { return ZipUtility.ZipData(B(string.Join("\n", lines))); }
        internal static bool In(string state) { lock (Log) return Log.Contains("GameClient " + state + " Enter!"); }
        static string P(string path) { return Path.Combine(TestGame.PersistentPath, path); }
        static string S(string path) { return Path.Combine(TestGame.StreamingPath, "android/" + path); }

        // Starts the game with the built-in file list; keep carries the persistent files over, as a restart does.
        internal static void Launch(TestServer server, string config, bool keep = false)
        {
            // Read before Reset so they can be written back after it.
            var saved = keep ? Directory.GetFiles(TestGame.PersistentPath, "*", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllBytes) : new Dictionary<string, byte[]>();
            TestGame.Reset("{\"LogEnable\": \"true\", \"ScriptRawMode\": \"true\", \"ScriptRawPath\": \"Scripts\", \"DitchID\": \"7\", \"RootUrl\": \"" + server.Url + "info\"" + config + "}");
            foreach (var kv in saved) TestGame.WriteFile(kv.Key, kv.Value);
            TestGame.WriteFile(S("filelist.db"), List("c.ab|c.ab|3|" + Crc("CCC") + "|0"));
            lock (Log) Log.Clear();
            lock (server.Files) server.Requests.Clear();
            new GameObject("GameClient").AddComponent<GameClient>();
        }

        [Fact]
        public void UpdateDownloadsChangedBundlesAndLaterLaunchesKeepThem()
        {
            using (var server = new TestServer())
            {
                server.AddServerInfo();
                server.Add("/android/version", "2");
                // a.ab and b.ab differ from the built-in list and c.ab matches it; bad.ab's listed
                // crc is 1, low.ab has 0 last, and a.ab is listed twice.
                server.Files["/android/filelist_2.db"] = List("a.ab|a.ab|2|" + Crc("AA") + "|3", "b.ab|sub/b.ab|3|" + Crc("BBB") + "|2",
                    "c.ab|c.ab|3|" + Crc("CCC") + "|0", "bad.ab|bad.ab|1|1|1", "low.ab|low.ab|1|1|0", "a.ab|x.ab|1|1|5");
                server.Add("/android/a.ab", "AA");
                server.Add("/android/sub/b.ab", "BBB");
                server.Add("/android/bad.ab", "?");
                // With DownloadPriority 1, low.ab, whose last field is 0, is left pending instead
                // of fetched.
                Launch(server, Update + ", \"AppDate\": \"1\", \"DownloadPriority\": \"1\"");
                Assert.True(TestGame.RunUntil(() => In("LoadingState"), 3000));
                Assert.Equal("BBB", File.ReadAllText(P("sub/b.ab")));
                Assert.Equal(P("sub/b.ab"), AssetPathCache.GetInstance().GetBundlePath("b.ab"));
                Assert.True(ResDownloadMgr.GetInstance().NeedDownload("bad.ab") && ResDownloadMgr.GetInstance().NeedDownload("low.ab"));
                // bad.ab fails its CRC check and is tried three times in all.
                Assert.Equal(3, server.Requests.Count(r => r == "/android/bad.ab"));
                // Drops the server URL and "android/" (8 characters) from each logged URL; the
                // second a.ab row, with path x.ab, is never fetched.
                lock (Log) Assert.Equal(new[] { "a.ab", "sub/b.ab", "bad.ab" }, Log.Where(m => m.StartsWith("StartDownload")).Select(m => m.Split(' ')[1].Substring(server.Url.Length + 8)).Distinct());
                // With files still pending, the new version is not recorded.
                Assert.Equal(0, UserRecord.GetInstance().GetInt("ResVersion", -1));

                // The next launch takes the CRCs saved in ResInfo: nothing is pending, so the version is saved.
                server.Files["/android/filelist_2.db"] = List("a.ab|a.ab|2|" + Crc("AA") + "|1", "b.ab|sub/b.ab|3|" + Crc("BBB") + "|2", "c.ab|c.ab|3|" + Crc("CCC") + "|0");
                Launch(server, Update + ", \"AppDate\": \"1\"", true);
                Assert.True(TestGame.RunUntil(() => In("LoadingState"), 3000));
                Assert.False(In("UpdateResState"));
                Assert.Equal(2, UserRecord.GetInstance().GetInt("ResVersion", -1));
                Assert.Equal(P("a.ab"), AssetPathCache.GetInstance().GetBundlePath("a.ab"));

                // A new AppDate is a first launch: ResVersion 0 and ResInfo emptied, so the list is compared with the built-in one.
                server.Files["/android/filelist_2.db"] = List("a.ab|a.ab|2|" + Crc("AA") + "|1", "c.ab|c.ab|3|" + Crc("CCC") + "|0");
                Launch(server, Update + ", \"AppDate\": \"2\"", true);
                Assert.True(TestGame.RunUntil(() => In("LoadingState"), 3000));
                Assert.Equal("2", UserRecord.GetInstance().GetString("AppDate", null));
                // Only a.ab differs from the built-in list; b.ab, no longer listed, resolves to
                // the streaming path.
                Assert.Equal(new[] { "/android/a.ab" }, server.Requests.Where(r => r.EndsWith(".ab")));
                Assert.Equal(S("b.ab"), AssetPathCache.GetInstance().GetBundlePath("b.ab"));
            }
        }

        [Fact]
        public void AFileThatCannotBeSavedFailsAndLaterFilesAreStillSaved()
        {
            using (var server = new TestServer())
            {
                server.AddServerInfo();
                server.Add("/android/version", "2");
                server.Files["/android/filelist_2.db"] = List("a.ab|a.ab|2|" + Crc("AA") + "|3", "b.ab|b.ab|3|" + Crc("BBB") + "|2");
                server.Add("/android/a.ab", "AA");
                server.Add("/android/b.ab", "BBB");
                Launch(server, Update);
                // A directory at a.ab's path makes writing that file fail.
                Directory.CreateDirectory(P("a.ab"));
                Assert.True(TestGame.RunUntil(() => In("LoadingState"), 3000));
                Assert.Equal("BBB", File.ReadAllText(P("b.ab")));
                Assert.True(ResDownloadMgr.GetInstance().NeedDownload("a.ab"));
                Assert.False(ResDownloadMgr.GetInstance().NeedDownload("b.ab"));
            }
        }

        [Fact]
        public void ServerInfoFailureShowsTheMessageBoxAndOkAsksAgain()
        {
            using (var server = new TestServer())
            {
                // No info route is added yet, so the first request fails.
                Launch(server, ", \"HttpSecretKey\": \"k\"");
                // Set before the first frame; it reads as empty once the good reply has been
                // taken.
                GameConfig.AddServerConfig("old", "x");
                TestGame.RunUntil(() => false, 1);
                // The new channel, sent as channel=9 in later requests.
                EngineHost.SendNativeMessage("GameClient", "OnNativeMessage", "SyncDitchID#9");
                // Two failing replies, info 0 and unparsable text, then a good one with an extra
                // field; each is put in place while the box is up, and then OK is clicked.
                foreach (string reply in new[] { "{\"info\": \"0\"}", "not json", null })
                {
                    Assert.True(TestGame.RunUntil(() => GameObject.Find("InitMsgBox/Panel/OK") != null));
                    if (reply != null) server.Add("/info", reply); else server.AddServerInfo(", \"extra\": \"e\"");
                    PointerInput.Click(new Vector2(640, 268));
                    TestGame.RunUntil(() => false, 2);
                }
                Assert.True(TestGame.RunUntil(() => In("CheckResState")));
                var q = server.Requests.Select(r => r.Split('?', '&')).ToList();
                // The first failed request, then one request per click.
                Assert.Equal(4, q.Count);
                Assert.Equal(new[] { "/info", "channel=9" }, q[3].Take(2));
                // The ticket is the lowercase hex MD5 of the query from channel through the third
                // field, followed by the secret key k.
                var md5 = System.Security.Cryptography.MD5.Create().ComputeHash(B("channel=9&" + q[3][2] + "k"));
                Assert.Equal("ticket=" + BitConverter.ToString(md5).Replace("-", "").ToLower(), q[3][3]);
                // Server config now holds only the good reply's fields.
                Assert.Equal(new[] { "", "e", "1" }, new[] { "old", "extra", "info" }.Select(GameConfig.GetServerConfig));
            }
        }

        [Theory]
        [InlineData(null, null, 3, 0)]
        [InlineData("v", null, 1, 0)]
        [InlineData("2", null, 1, 0)]
        [InlineData("3", "not bzip2", 1, 3)]
        public void VersionCheckFailuresGoOnWithLocalResources(string version, string list, int versionTries, int listTries)
        {
            using (var server = new TestServer())
            {
                server.AddServerInfo();
                if (version != null) server.Add("/android/version", version);
                if (list != null) server.Add("/android/filelist_3.db", list);
                Launch(server, Update);
                // ResVersion 2 is set right after Launch, before RunUntil runs any frame.
                UserRecord.GetInstance().InitDB();
                UserRecord.GetInstance().SetInt("ResVersion", 2);
                Assert.True(TestGame.RunUntil(() => In("LoadingState"), 3000));
                // No version file gives three tries. A non-number, or the stored 2, gives one try
                // and no list request. Version 3 with an invalid list gives three list tries. Each
                // case still reaches LoadingState without comparing lists.
                Assert.Equal(versionTries, server.Requests.Count(r => r.StartsWith("/android/version?n=")));
                Assert.Equal(listTries, server.Requests.Count(r => r == "/android/filelist_3.db"));
                Assert.False(In("CompareFileListState"));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OffWifiTheDownloadIsAskedFirst(bool ok)
        {
            using (var server = new TestServer())
            {
                server.AddServerInfo();
                server.Add("/android/version", "2");
                // 1 << 20 one-byte characters, shown as 1.00M.
                string mb = new string('m', 1 << 20);
                server.Files["/android/filelist_2.db"] = List("m.ab|m.ab|" + mb.Length + "|" + Crc(mb) + "|0");
                server.Add("/android/m.ab", mb);
                Launch(server, Update);
                // Carrier data instead of Wi-Fi makes the game ask before downloading.
                EngineHost.InternetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
                var texts = new HashSet<string>();
                Assert.True(TestGame.RunUntil(() => GameObject.Find("InitLoadingView/Tips") != null, 3000));
                Assert.Contains("1.00M", GameObject.Find("InitLoadingView/Tips/Text").GetComponent<Text>().text);
                TestGame.RunUntil(() => false, 10);
                // Ten frames without an answer start no update.
                Assert.False(In("UpdateResState"));
                // Accepts or declines; declining asks the app to quit and saves nothing.
                PointerInput.Click(new Vector2(ok ? 496 : 784, 268));
                var fill = GameObject.Find("InitLoadingView/Bar/Fill").GetComponent<RectTransform>();
                // Samples the progress text and bar fill each frame; only an accepted download
                // reaches LoadingState within 600 frames.
                Assert.Equal(ok, TestGame.RunUntil(() => { texts.Add(GameObject.Find("InitLoadingView/Text").GetComponent<Text>().text + "|" + fill.anchorMax.x); return In("LoadingState"); }, 600));
                Assert.Equal(!ok, EngineHost.QuitRequested);
                Assert.Equal(ok, File.Exists(P("m.ab")));
                // At the end, the text shows 1.00M of 1.00M and the bar fill is at 1.
                if (ok) Assert.Contains("正在更新资源 1.00M/1.00M|1", texts);
            }
        }

        [Theory]
        [InlineData("{\"info\": \"1\", \"data\": \"1.0\"}", "true")]
        [InlineData("{\"info\": \"1\", \"data\": \"0.9\"}", "false")]
        [InlineData(null, "false")]
        public void OnTheIPhoneTheInstallChannelSetsCustomResMode(string reply, string custom)
        {
            using (var server = new TestServer())
            {
                server.AddServerInfo();
                if (reply != null) server.Add("/first", reply);
                // FirstUrl is the game manager's fixed address: point it at this machine.
                typeof(InitialState).GetField("FirstUrl", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, server.Url + "first");
                Launch(server, ", \"AppVersion\": \"1.0\"");
                EngineHost.Platform = RuntimePlatform.IPhonePlayer;
                Assert.True(TestGame.RunUntil(() => In("FirstEnterState")));
                // The first request sends DitchID 7 as the channel, along with a time.
                Assert.StartsWith("/first?channel=7&time=", server.Requests[0]);
                // Only data equal to AppVersion 1.0 gives "true"; 0.9 or no reply gives "false".
                Assert.Equal(custom, GameConfig.GetClientConfig("CustomResMode", null));
            }
        }

        [Fact]
        public void Crc32ChainsTheRegisterFromAllOnesWithoutTheFinalXor()
        {
            byte[] d = B("123456789");
            ulong whole = GameTool.GetCRC32(d, 9, 0xffffffff);
            // Xoring with all ones gives the standard CRC-32 of the nine digits. Feeding the
            // register left after five bytes into the last four gives the same value, so data can
            // be checked in pieces.
            Assert.Equal(0xCBF43926UL, whole ^ 0xffffffff);
            Assert.Equal(whole, GameTool.GetCRC32(B("6789"), 4, GameTool.GetCRC32(d, 5, 0xffffffff)));
        }

        [Fact]
        public void BundlePathsComeFromMemoryThenResInfoThenTheBuiltInList()
        {
            TestGame.Reset();
            TestGame.WriteFile(S("filelist.db"), List("l.ab|lp/l.ab|1|5|0"));
            var c = AssetPathCache.GetInstance();
            c.InitFileList();
            c.InitDB();
            // A name missing from the built-in list resolves to itself under the streaming path.
            Assert.Equal(new[] { S("lp/l.ab"), S("u.ab"), "5" }, new[] { c.GetBundlePath("l.ab"), c.GetBundlePath("u.ab"), c.GetFileCrc("l.ab") });
            // The last argument picks the folder, 1 for persistent and 0 for streaming; the
            // apostrophe in s'.ab survives the database round trip.
            c.UpdateDBCache("l.ab", "n/l.ab", "6", 1);
            c.UpdateDBCache("s'.ab", "s/s'.ab", "7", 0);
            c.ClearPathCache();
            c.ClearBundleCrcMap();
            c.UpdateBundleCrcMap();
            Assert.Equal(new[] { P("n/l.ab"), S("s/s'.ab"), "6" }, new[] { c.GetBundlePath("l.ab"), c.GetBundlePath("s'.ab"), c.GetFileCrc("l.ab") });
            c.DropDB();
            // DropDB keeps the in-memory path cache; only clearing that cache falls back to the
            // built-in list.
            Assert.Equal(P("n/l.ab"), c.GetBundlePath("l.ab"));
            c.ClearPathCache();
            Assert.Equal(S("lp/l.ab"), c.GetBundlePath("l.ab"));
        }

        [Fact]
        public void PathLookupsLeaveTheDatabaseWritableAndAnUnopenableOneFallsBackToTheBuiltInList()
        {
            TestGame.Reset();
            TestGame.WriteFile(S("filelist.db"), List("l.ab|lp/l.ab|1|5|0"));
            var c = AssetPathCache.GetInstance();
            c.InitFileList();
            c.InitDB();
            c.UpdateDBCache("l.ab", "n/l.ab", "6", 1);
            c.ClearPathCache();
            Assert.Equal(P("n/l.ab"), c.GetBundlePath("l.ab"));
            var other = new SqliteTool();
            // Another connection can still delete from ResInfo, so the lookups left the database
            // writable.
            Assert.True(other.OpenDB("URI=file:" + P("game.ndb")));
            Assert.True(other.ExecuteCmd("DELETE FROM ResInfo"));
            other.CloseDB();

            c.CloseDB();
            File.Delete(P("game.ndb"));
            // A directory in place of the database file cannot be opened; InitDB goes on and
            // lookups use the built-in list.
            Directory.CreateDirectory(P("game.ndb"));
            c.ClearPathCache();
            c.InitDB();
            Assert.Equal(S("lp/l.ab"), c.GetBundlePath("l.ab"));
        }
    }
}
