/*
 * Binds GameClient.SqliteTool for Lua with a constructor and four instance methods. OpenDB and
 * CloseDB are plain forwards. The two execution calls take a string followed by any number of
 * trailing values. checkParams gathers those values into an object array, which is passed on with
 * the string. No parent type is registered.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_SqliteTool : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.SqliteTool o;
			o=new GameClient.SqliteTool();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int OpenDB(IntPtr l) {
		try {
			GameClient.SqliteTool self=(GameClient.SqliteTool)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// The result of OpenDB is pushed after the success flag.
			var ret=self.OpenDB(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CloseDB(IntPtr l) {
		try {
			GameClient.SqliteTool self=(GameClient.SqliteTool)checkSelf(l);
			self.CloseDB();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int ExecuteQuery(IntPtr l) {
		try {
			GameClient.SqliteTool self=(GameClient.SqliteTool)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Object[] a2;
			// checkParams collects every argument from position 3 to the top of the stack into one
			// array. For example, tool:ExecuteQuery(s, 1, "a") passes an array of two values.
			checkParams(l,3,out a2);
			var ret=self.ExecuteQuery(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int ExecuteCmd(IntPtr l) {
		try {
			GameClient.SqliteTool self=(GameClient.SqliteTool)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Object[] a2;
			// Same gathering as in ExecuteQuery; the result of ExecuteCmd is returned as the
			// second value.
			checkParams(l,3,out a2);
			var ret=self.ExecuteCmd(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.SqliteTool");
		addMember(l,OpenDB);
		addMember(l,CloseDB);
		addMember(l,ExecuteQuery);
		addMember(l,ExecuteCmd);
		createTypeMetatable(l,constructor, typeof(GameClient.SqliteTool));
	}
}
