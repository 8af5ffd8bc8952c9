/*
 * Binds GameClient.ResUpdate for Lua as a constructor and five read-write Int32 properties. Each
 * getter pushes true and the current value, then returns 2. Each setter reads the new value from
 * stack position 2, stores it on the object at position 1, and returns 1 for the flag alone. There
 * are no methods, so Lua reads and writes these counters directly. Any exception in an accessor,
 * such as a wrong receiver, goes through error(l,e).
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_ResUpdate : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.ResUpdate o;
			o=new GameClient.ResUpdate();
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
	static public int get_Version(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Version);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_Version(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			System.Int32 v;
			// The value is read as Int32, so a Lua value that checkType cannot convert throws, and
			// Version stays as it was.
			checkType(l,2,out v);
			self.Version=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_TotalNum(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TotalNum);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_TotalNum(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			System.Int32 v;
			// Same pattern as Version: position 2 holds the new value and position 1 holds the
			// object.
			checkType(l,2,out v);
			self.TotalNum=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_CurNum(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.CurNum);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_CurNum(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.CurNum=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_TotalSize(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.TotalSize);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_TotalSize(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			// Sizes are Int32 like the counts, so they cannot exceed 2147483647 through this
			// setter.
			self.TotalSize=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_CurSize(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.CurSize);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_CurSize(IntPtr l) {
		try {
			GameClient.ResUpdate self=(GameClient.ResUpdate)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.CurSize=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		// Each property is registered with both accessors and the instance flag true. For example,
		// obj.CurNum = 3 in Lua reaches set_CurNum with obj at position 1 and 3 at position 2.
		getTypeTable(l,"GameClient.ResUpdate");
		addMember(l,"Version",get_Version,set_Version,true);
		addMember(l,"TotalNum",get_TotalNum,set_TotalNum,true);
		addMember(l,"CurNum",get_CurNum,set_CurNum,true);
		addMember(l,"TotalSize",get_TotalSize,set_TotalSize,true);
		addMember(l,"CurSize",get_CurSize,set_CurSize,true);
		// No parent type is passed, unlike the manager bindings that name their Singleton base.
		createTypeMetatable(l,constructor, typeof(GameClient.ResUpdate));
	}
}
