/*
 * Tests of ZipUtility's archives and byte compression, called from Lua and from C#. MakeTree
 * resets the game and builds a small file tree under the persistent path. Entries lists an
 * archive's entry names, sorted, by reading it with SharpZipLib. The tests cover filtered and
 * password-protected zipping of folders, files and lists. They check that unzipping is refused for
 * wrong passwords, truncated archives and entries that would leave the destination. They also
 * cover compressing data that is not bzip2 and reading single entries from an archive held in
 * memory.
 */
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using SLua;
using Xunit;

namespace GameClient.Tests
{
    public class ZipUtilityTests
    {
        static string Root { get { return TestGame.PersistentPath; } }

        // src/{a.txt, x.log, skip/c.txt, sub/b.txt, empty/} and top.txt under the persistent folder.
        static string MakeTree()
        {
            TestGame.Reset();
            // Each file's content is its own relative path, so extracted files can be checked by
            // their text.
            foreach (string f in new[] { "src/a.txt", "src/x.log", "src/skip/c.txt", "src/sub/b.txt", "top.txt" })
                TestGame.WriteFile(Path.Combine(Root, f), Encoding.UTF8.GetBytes(f));
            Directory.CreateDirectory(Path.Combine(Root, "src/empty"));
            return Path.Combine(Root, "src");
        }

        static string[] Entries(string zip)
        {
            // Sorting makes comparisons independent of archive order; folder entries end with '/'.
            using (var z = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
                return z.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void ScriptZipsAndUnzipsFilesAndData()
        {
            MakeTree();
            var svr = new LuaSvr();
            svr.init(null, null);
            // The filter returns true to leave an item out, matched on its bare name: the skip
            // folder and .log files. The C# '\\0' becomes Lua '\0', a NUL byte, so the data round
            // trip must keep binary content.
            object r = svr.luaState.doString("local Z, root = GameClient.ZipUtility, [[" + Root + "]]\n" +
                "local filter = function(name, isDir) return name == 'skip' or name:sub(-4) == '.log' end\n" +
                "local zipped = Z.ZipFileList({root .. '/src', root .. '/top.txt'}, root .. '/l.zip', 'pw', filter)\n" +
                "local unzipped = Z.UnzipFile(root .. '/l.zip', root .. '/out', 'pw')\n" +
                "return tostring(zipped) .. ' ' .. tostring(unzipped) .. ' ' .. Z.UnzipData(Z.ZipData('hello\\0bytes'))");

            Assert.Equal("true true hello\0bytes", r);
            // Substring drops Root plus '/out/' (5 characters), leaving paths relative to the
            // output folder.
            var got = Directory.GetFileSystemEntries(Path.Combine(Root, "out"), "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(Root.Length + 5)).OrderBy(f => f);
            // skip and x.log are filtered out, the empty folder is kept, and top.txt sits at the
            // archive's top level.
            Assert.Equal(new[] { "src", "src/a.txt", "src/empty", "src/sub", "src/sub/b.txt", "top.txt" }, got);
            Assert.Equal("src/sub/b.txt", File.ReadAllText(Path.Combine(Root, "out/src/sub/b.txt")));
        }

        [Fact]
        public void WritersPlaceEntriesAndFailOnMissingSources()
        {
            string src = MakeTree(), zip = Path.Combine(Root, "t.zip");

            // The folder itself becomes the root entry 'src/'; sub is left out together with its
            // content.
            Assert.True(ZipUtility.ZipDir(src, zip, null, (n, isDir) => isDir && n == "sub"));
            Assert.Equal(new[] { "src/", "src/a.txt", "src/empty/", "src/skip/", "src/skip/c.txt", "src/x.log" }, Entries(zip));
            // Zipping a single file replaces the archive, with one entry named by the file alone.
            Assert.True(ZipUtility.ZipFile(Path.Combine(src, "sub/b.txt"), zip, "pw"));
            Assert.Equal(new[] { "b.txt" }, Entries(zip));

            Assert.False(ZipUtility.ZipDir(Path.Combine(Root, "none"), zip));
            Assert.False(ZipUtility.ZipFile(Path.Combine(Root, "none"), zip));
            // The call returns false, yet l.zip holds the existing folder's entries.
            Assert.False(ZipUtility.ZipFileList(new[] { src, Path.Combine(Root, "none") }, Path.Combine(Root, "l.zip")));
            Assert.Contains("src/sub/b.txt", Entries(Path.Combine(Root, "l.zip")));
        }

        [Fact]
        public void UnzipFileRefusesWrongPasswordBrokenArchiveAndEntriesOutside()
        {
            string src = MakeTree(), zip = Path.Combine(Root, "t.zip"), bad = Path.Combine(Root, "bad.zip"), dest = Path.Combine(Root, "out");
            ZipUtility.ZipDir(src, zip, "pw");
            Assert.False(ZipUtility.UnzipFile(zip, dest, "wrong"));
            // A wrong password and no password both give false.
            Assert.False(ZipUtility.UnzipFile(zip, dest));

            byte[] data = File.ReadAllBytes(zip);
            // Keeping only the first half cuts off the zip central directory, which sits at the
            // end.
            File.WriteAllBytes(bad, data.Take(data.Length / 2).ToArray());
            Assert.False(ZipUtility.UnzipFile(bad, dest, "pw"));
            Assert.False(ZipUtility.UnzipFile(Path.Combine(Root, "none.zip"), dest));

            // A hand-made archive whose entry name climbs out of the destination through '..'.
            using (var z = new ZipOutputStream(File.Create(bad)))
            {
                z.PutNextEntry(new ZipEntry("../evil.txt"));
                z.WriteByte(1);
            }
            Assert.False(ZipUtility.UnzipFile(bad, dest));
            // ../evil.txt would land in Root, the parent of out, and nothing is written there.
            Assert.False(File.Exists(Path.Combine(Root, "evil.txt")));
        }

        [Fact]
        public void DataThatIsNotBzip2GivesNull()
        {
            // 5000 zero bytes compressed; dropping the last 8 bytes truncates the stream.
            byte[] zipped = ZipUtility.ZipData(new byte[5000]);
            Assert.Null(ZipUtility.UnzipData(zipped.Take(zipped.Length - 8).ToArray()));
            // These bytes start with a zip signature instead of a bzip2 header.
            Assert.Null(ZipUtility.UnzipData(Encoding.UTF8.GetBytes("PK not bzip2")));
        }

        [Fact]
        public void ArchiveInMemoryGivesOneEntryOrNull()
        {
            string src = MakeTree(), zip = Path.Combine(Root, "t.zip");
            // A varied byte pattern: (i*i) >> 7 cut to a byte; for example, i = 100 gives 10000 >>
            // 7 = 78.
            byte[] big = Enumerable.Range(0, 300000).Select(i => (byte)(i * i >> 7)).ToArray();
            TestGame.WriteFile(Path.Combine(src, "big.bin"), big);
            // Runs once without and once with a password; the same password opens the archive and
            // reads its entries.
            foreach (string pw in new[] { null, "pw" })
            {
                ZipUtility.ZipDir(src, zip, pw);
                using (var z = ZipUtility.CreateZipFile(File.ReadAllBytes(zip), pw))
                {
                    Assert.Equal(big, ZipUtility.GetUnzipData(z, "src/big.bin", pw));
                    // An entry the archive does not contain gives null.
                    Assert.Null(ZipUtility.GetUnzipData(z, "src/none.txt", pw));
                }
            }
        }
    }
}
