/*
 * Exposes GameClient.AoiManager to Lua. Each wrapper reads the instance and its arguments off the
 * Lua stack, calls the same-named C# method, and pushes a success flag followed by any result. reg
 * builds the Lua type table, adds every wrapper, then links it to Singleton<AoiManager> as its
 * base. GetInstance_s reaches the shared instance, while constructor makes a new object with new.
 * Any exception from a call is caught and reported through error(l,e), so it does not escape back
 * into native Lua code.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_AoiManager : LuaObject {
	/// <summary>
	/// Passed to createTypeMetatable in reg as the Lua constructor; returns 2 because it pushes
	/// both true and the new object, and the count must match the pushes or Lua reads the wrong
	/// values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.AoiManager o;
			o=new GameClient.AoiManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// No checkSelf here, because GetInstance is called on the type, so the instance it returns is
	/// the only value after the true flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetInstance_s(IntPtr l) {
		try {
			var ret=GameClient.AoiManager.GetInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// checkSelf takes stack slot 1, the receiver of a colon call, and casts it; a receiver of
	/// another type makes the cast throw, and the catch reports it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Update(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			self.Update();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The Lua functions at slots 2 and 3 are wrapped as LuaFunction and handed to the C# method;
	/// only the success flag is pushed, so the return is 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int RegisterLuaHandler(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			SLua.LuaFunction a1;
			checkType(l,2,out a1);
			SLua.LuaFunction a2;
			checkType(l,3,out a2);
			self.RegisterLuaHandler(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Four integers from slots 2 to 5 map in order to the C# parameters, e.g.
	/// mgr:InitAoiInfo(10,20,30,40) gives a1=10 through a4=40.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int InitAoiInfo(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			self.InitAoiInfo(a1,a2,a3,a4);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Clear(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			self.Clear();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Same four-integer layout as InitAoiInfo, but AddObj returns a value, pushed after true, so
	/// the count is 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int AddObj(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			var ret=self.AddObj(a1,a2,a3,a4);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Three integers from slots 2 to 4; nothing is pushed besides the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int UpdateObj(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			self.UpdateObj(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Reads one integer at slot 2; any further stack values are not read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int DelObj(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.DelObj(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Five integers from slots 2 to 6, the widest argument list in this type; the C# result is
	/// pushed after the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int AddWatcher(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			System.Int32 a5;
			checkType(l,6,out a5);
			var ret=self.AddWatcher(a1,a2,a3,a4,a5);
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
	static public int UpdateWatcher(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			self.UpdateWatcher(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int DelWatcher(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.DelWatcher(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes an integer at slot 2 and a Lua function at slot 3, and passes both to the C# method;
	/// the wrapper pushes no result besides the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetAoiZoneObjs(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			SLua.LuaFunction a2;
			checkType(l,3,out a2);
			self.GetAoiZoneObjs(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Pushes whatever GetWatcherListInfo returns, converted by pushValue, after the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetWatcherListInfo(IntPtr l) {
		try {
			GameClient.AoiManager self=(GameClient.AoiManager)checkSelf(l);
			var ret=self.GetWatcherListInfo();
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
		// The type table is named by the full dotted C# name; the addMember calls sit between
		// getTypeTable and createTypeMetatable, which completes the type.
		getTypeTable(l,"GameClient.AoiManager");
		addMember(l,GetInstance_s);
		addMember(l,Update);
		addMember(l,RegisterLuaHandler);
		addMember(l,InitAoiInfo);
		addMember(l,Clear);
		addMember(l,AddObj);
		addMember(l,UpdateObj);
		addMember(l,DelObj);
		addMember(l,AddWatcher);
		addMember(l,UpdateWatcher);
		addMember(l,DelWatcher);
		addMember(l,GetAoiZoneObjs);
		addMember(l,GetWatcherListInfo);
		// constructor and the base type Singleton<AoiManager> are set last; the base link mirrors
		// the C# inheritance on the Lua side.
		createTypeMetatable(l,constructor, typeof(GameClient.AoiManager),typeof(GameClient.Singleton<GameClient.AoiManager>));
	}
}
