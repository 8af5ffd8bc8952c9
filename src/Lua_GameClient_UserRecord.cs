/*
 * Exposes GameClient.UserRecord to Lua through SLua. reg builds the type table named
 * GameClient.UserRecord, adds each wrapper, and creates the metatable with constructor as the
 * creator and Singleton<UserRecord> as the parent type. Each wrapper reads self and its arguments
 * from the Lua stack, calls the matching C# member, pushes true followed by any result, and
 * returns how many values it pushed. An exception is passed to error, and error's result is
 * returned instead.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_UserRecord : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.UserRecord o;
			o=new GameClient.UserRecord();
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
	static public int GetInstance_s(IntPtr l) {
		try {
			var ret=GameClient.UserRecord.GetInstance();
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
	static public int InitDB(IntPtr l) {
		try {
			// checkSelf takes the UserRecord from stack slot 1. If that slot does not hold a
			// UserRecord, the failure lands in the catch and goes to error.
			GameClient.UserRecord self=(GameClient.UserRecord)checkSelf(l);
			self.InitDB();
			pushValue(l,true);
			// InitDB returns nothing, so only the true flag is pushed and the count is 1.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CloseDB(IntPtr l) {
		try {
			GameClient.UserRecord self=(GameClient.UserRecord)checkSelf(l);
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
	static public int GetString(IntPtr l) {
		try {
			GameClient.UserRecord self=(GameClient.UserRecord)checkSelf(l);
			System.String a1;
			// Arguments start at slot 2 because slot 1 holds self. A Lua call rec:GetString(x, y)
			// puts x at slot 2 and y at slot 3.
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetString(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			// Returns 2: the true flag, then the string from GetString.
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetString(IntPtr l) {
		try {
			GameClient.UserRecord self=(GameClient.UserRecord)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			self.SetString(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetInt(IntPtr l) {
		try {
			GameClient.UserRecord self=(GameClient.UserRecord)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			// The second argument is read as Int32, unlike GetString where both arguments are
			// strings.
			checkType(l,3,out a2);
			var ret=self.GetInt(a1,a2);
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
	static public int SetInt(IntPtr l) {
		try {
			GameClient.UserRecord self=(GameClient.UserRecord)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.SetInt(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		// Only the wrappers added to this table are reachable from Lua under
		// GameClient.UserRecord.
		getTypeTable(l,"GameClient.UserRecord");
		addMember(l,GetInstance_s);
		addMember(l,InitDB);
		addMember(l,CloseDB);
		addMember(l,GetString);
		addMember(l,SetString);
		addMember(l,GetInt);
		addMember(l,SetInt);
		// The constructor wrapper is passed for creating instances, and Singleton<UserRecord> is
		// named as the parent type.
		createTypeMetatable(l,constructor, typeof(GameClient.UserRecord),typeof(GameClient.Singleton<GameClient.UserRecord>));
	}
}
