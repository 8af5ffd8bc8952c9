/*
 * Lets Lua start HTTP GET and POST requests and open a URL, with Lua functions passed in as
 * callbacks. checkDelegate turns each function argument into the required delegate type before the
 * static call. Every callback pushes only the status flag, so any response has to come back
 * through those delegates.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_HttpRequest : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CreateGetRequest_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			GameClient.HttpRequest.HttpLuaCallback a2;
			// The function in slot 2 becomes an HttpLuaCallback, and so does the one in slot 3.
			checkDelegate(l,2,out a2);
			GameClient.HttpRequest.HttpLuaCallback a3;
			checkDelegate(l,3,out a3);
			GameClient.HttpRequest.CreateGetRequest(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CreatePostRequest_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			UnityEngine.WWWForm a2;
			// The second argument must be a WWWForm object from the Lua side, not a plain table.
			checkType(l,2,out a2);
			GameClient.HttpRequest.HttpLuaCallback a3;
			checkDelegate(l,3,out a3);
			// In the POST request the fourth argument is an HttpFailCallback, while the GET
			// request takes two HttpLuaCallback delegates. Lua must pass functions that fit each
			// form.
			GameClient.HttpRequest.HttpFailCallback a4;
			checkDelegate(l,4,out a4);
			GameClient.HttpRequest.CreatePostRequest(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int OpenUrlOnDefaultBrowser_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			GameClient.HttpRequest.OpenUrlOnDefaultBrowser(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.HttpRequest");
		addMember(l,CreateGetRequest_s);
		addMember(l,CreatePostRequest_s);
		addMember(l,OpenUrlOnDefaultBrowser_s);
		createTypeMetatable(l,null, typeof(GameClient.HttpRequest));
	}
}
