/*
 * Exposes GameClient.NetManager to Lua scripts through SLua. Each static function here is called
 * from Lua with its arguments on the stack. For instance calls, position 1 holds the target
 * object. The function reads the remaining arguments with checkType, forwards them to the C#
 * method, pushes true followed by any result, and returns how many values it pushed. Exceptions
 * are caught and handed to error(l,e) rather than escaping the native callback. reg builds the Lua
 * type table that binds these functions, plus two methods taken straight from NetManager.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_NetManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.NetManager o;
			o=new GameClient.NetManager();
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
			var ret=GameClient.NetManager.GetInstance();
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
	static public int Start(IntPtr l) {
		try {
			// checkSelf takes the object at stack position 1; a call with the wrong receiver
			// throws and ends in the catch below.
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			self.Start();
			pushValue(l,true);
			// Returns 1 because the void call leaves only the success flag on the stack.
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Update(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			self.Update();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Stop(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			self.Stop();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Connect(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			System.String a1;
			// A string is read from position 2 and a UInt16 from position 3, so the second value
			// must fit 0 to 65535.
			checkType(l,2,out a1);
			System.UInt16 a2;
			checkType(l,3,out a2);
			var ret=self.Connect(a1,a2);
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
	static public int ConnectAsyn(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.UInt16 a2;
			checkType(l,3,out a2);
			System.UInt64 a3;
			// The third argument is a UInt64 at position 4, after the string and the UInt16.
			checkType(l,4,out a3);
			var ret=self.ConnectAsyn(a1,a2,a3);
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
	static public int Disconnect(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			System.Int32 a1;
			// One Int32 from position 2 is passed on; nothing but the flag comes back.
			checkType(l,2,out a1);
			self.Disconnect(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetHeartBeatEnable(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			System.Boolean a1;
			// Arguments are read in the order bool, Int32, Int32 from positions 2 to 4 and handed
			// on unchanged.
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			self.SetHeartBeatEnable(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetHeartBeatInfo(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			self.SetHeartBeatInfo(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int RegisterLuaHandler(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			SLua.LuaFunction a1;
			// Three values at positions 2, 3 and 4 are read as LuaFunction references and passed
			// in that same order.
			checkType(l,2,out a1);
			SLua.LuaFunction a2;
			checkType(l,3,out a2);
			SLua.LuaFunction a3;
			checkType(l,4,out a3);
			self.RegisterLuaHandler(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_NetPtr(IntPtr l) {
		try {
			GameClient.NetManager self=(GameClient.NetManager)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.NetPtr);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		// Opens the type table; every addMember call below fills it, so they must all come before
		// createTypeMetatable finishes the type.
		getTypeTable(l,"GameClient.NetManager");
		addMember(l,GetInstance_s);
		addMember(l,Start);
		addMember(l,Update);
		addMember(l,Stop);
		addMember(l,Connect);
		addMember(l,ConnectAsyn);
		addMember(l,Disconnect);
		addMember(l,SetHeartBeatEnable);
		addMember(l,SetHeartBeatInfo);
		addMember(l,RegisterLuaHandler);
		// These two are NetManager's own methods passed directly as LuaCSFunction delegates. They
		// must already have the int(IntPtr) shape and work on the Lua stack themselves, since no
		// wrapper sits in between.
		addMember(l,GameClient.NetManager.RegisterLuaProtocal,true);
		addMember(l,GameClient.NetManager.SendProtocal,true);
		addMember(l,"NetPtr",get_NetPtr,null,true);
		// Singleton<NetManager> is given as the parent type of the registered table.
		createTypeMetatable(l,constructor, typeof(GameClient.NetManager),typeof(GameClient.Singleton<GameClient.NetManager>));
	}
}
