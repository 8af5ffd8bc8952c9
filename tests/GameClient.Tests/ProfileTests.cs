/*
 * Runs LuaProfile from a script and reads back the file Save writes. The file holds a time_ms
 * line, then the user data, then one line per function that starts with its call count and ends
 * with its file, line and name. Save names the file after the current frame, and the read that
 * follows happens in the same frame.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace GameClient.Tests
{
    public class ProfileTests
    {
        static string Save()
        {
            NetTests.Lua("prof:Save()");
            return File.ReadAllText(Path.Combine(TestGame.PersistentPath, "profile_" + UnityEngine.Time.frameCount + ".txt"));
        }

        [Fact]
        public void ScriptProfilesItsCallsAndSavesThem()
        {
            using (NetTests.Play("prof = GameClient.LuaProfile.GetInstance()\nfunction fib(n) if n < 2 then return n end return fib(n - 1) + fib(n - 2) end\n" +
                "function tail(n) if n > 0 then return tail(n - 1) end return 0 end\nfunction guarded() return (pcall(error)) end\nfunction outer() guarded() end\nfunction M.Start()\n  prof:AddUserData('map', 'town')\n" +
                "  prof:Start()\n  fib(10)\n  tail(5)\n  prof:Stop()\n  t = prof:GetProfileTime()\n  M.started = true\nend"))
            {
                string text = Save();
                Assert.StartsWith("time_ms\t" + NetTests.Lua("return t") + "\nmap\ttown\n", text);
                // fib(10) makes 177 calls: fib(n) makes 2·fib(n+1) − 1 calls, and fib(11) is 89.
                Assert.Matches(new Regex(@"^177\t\S+\tmain\.lua:\d+ fib$", RegexOptions.Multiline), text);
                // tail(5) counts once for each n from 5 down to 0, tail calls included.
                Assert.Matches(new Regex(@"^6\t\S+\tmain\.lua:\d+ tail$", RegexOptions.Multiline), text);
                // Start clears the counts but not the user data, and the fib(10) after Stop is not
                // counted.
                NetTests.Lua("prof:Start() fib(1) outer() outer() prof:Stop() fib(10)");
                text = Save();
                Assert.Matches(new Regex(@"^1\t\S+\tmain\.lua:\d+ fib$", RegexOptions.Multiline), text);
                // A return after a caught error closes its own frame's entry, not an unwound one.
                Assert.Matches(new Regex(@"^2\t\S+\tmain\.lua:\d+ outer$", RegexOptions.Multiline), text);
                Assert.DoesNotContain("tail", text);
                Assert.Contains("map\ttown", text);
            }
        }
    }
}
