/*
 * Exposes GameClient.GameTool's static utilities and one read-only static property to Lua.
 * Arguments start at slot 1. Byte arrays come in through checkArray, and a variable tail of values
 * comes in through checkParams. Calls that return a value push true and the result. The others
 * push only the flag.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_GameTool : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetTimeStamp_s(IntPtr l) {
		try {
			var ret=GameClient.GameTool.GetTimeStamp();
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
	static public int GetMD5_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=GameClient.GameTool.GetMD5(a1);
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
	static public int GetCRC32_s(IntPtr l) {
		try {
			System.Byte[] a1;
			// Slot 1 must hold something checkArray can turn into a Byte array. The Int32 and
			// UInt64 that follow are read from slots 2 and 3.
			checkArray(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			System.UInt64 a3;
			checkType(l,3,out a3);
			var ret=GameClient.GameTool.GetCRC32(a1,a2,a3);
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
	static public int DecryptData_s(IntPtr l) {
		try {
			System.Byte[] a1;
			checkArray(l,1,out a1);
			System.UInt32 a2;
			checkType(l,2,out a2);
			System.UInt32 a3;
			checkType(l,3,out a3);
			// DecryptData returns nothing, so no result is pushed. Lua receives only the status
			// flag.
			GameClient.GameTool.DecryptData(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CallAndroidFunc_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Object[] a2;
			// checkParams gathers every value from slot 2 onward into one object array, so Lua may
			// pass any number of extra arguments after the name.
			checkParams(l,2,out a2);
			GameClient.GameTool.CallAndroidFunc(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_HttpSecretKey(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GameClient.GameTool.HttpSecretKey);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.GameTool");
		addMember(l,GetTimeStamp_s);
		addMember(l,GetMD5_s);
		addMember(l,GetCRC32_s);
		addMember(l,DecryptData_s);
		addMember(l,CallAndroidFunc_s);
		// Bound with a null setter, so Lua gets a getter only, marked static by false.
		addMember(l,"HttpSecretKey",get_HttpSecretKey,null,false);
		createTypeMetatable(l,null, typeof(GameClient.GameTool));
	}
}
