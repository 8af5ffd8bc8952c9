/*
 * HTTP requests from Lua and from C# are run against LuaGame.Server. The tests check that success
 * callbacks get the body as text or bytes, that errors go to the failure callback, and that a form
 * built in Lua is posted encoded.
 */
using System.Text;
using UnityEngine;
using Xunit;

namespace GameClient.Tests
{
    public class HttpTests
    {
        [Fact]
        public void RequestsCallBackWithTheTextBytesOrError()
        {
            string url = LuaGame.Server.Url;
            // The non-ASCII body shows that the text is decoded as UTF-8.
            LuaGame.Server.Add("/hello", "héllo");
            var lua = LuaGame.Start("");
            lua.doString("local H = GameClient.HttpRequest\n" +
                "H.CreateGetRequest('" + url + "hello', function(s) got = s end, function(e) got = e end)\n" +
                "H.CreateGetRequest('" + url + "missing', function(s) failed = s end, function(e) failed = e end)");
            var form = new WWWForm();
            form.AddField("a", "1");
            byte[] bytes = null;
            string text = null;
            HttpRequest.CreatePostRequest(url + "hello", form, data => bytes = data, null);
            // The cast picks the overload that returns text, while the call above gets raw bytes.
            HttpRequest.CreatePostRequest(url + "hello", form, (HttpRequest.HttpLuaCallback)(data => text = data), null);

            Assert.True(TestGame.RunUntil(() => lua.doString("return got and failed") != null && bytes != null && text != null));
            Assert.Equal("héllo", lua.doString("return got"));
            // The missing path reaches the error callback with a message containing 404.
            Assert.Contains("404", (string)lua.doString("return failed"));
            Assert.Equal("héllo", Encoding.UTF8.GetString(bytes));
            Assert.Equal("héllo", text);
        }

        [Fact]
        public void ScriptPostsAFormItBuilt()
        {
            var lua = LuaGame.Start("");
            lua.doString("local f = UnityEngine.WWWForm() f:AddField('a', '1') f:AddField('b', 'x y')\n" +
                "GameClient.HttpRequest.CreatePostRequest('" + LuaGame.Server.Url + "echo', f, function(s) got = s end, function(e) got = e end)");
            Assert.True(TestGame.RunUntil(() => lua.doString("return got") != null));
            // The echoed body shows that the space is sent as %20.
            Assert.Equal("a=1&b=x%20y", lua.doString("return got"));
        }
    }
}
