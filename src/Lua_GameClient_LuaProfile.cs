/*
 * Binds GameClient.LuaProfile for Lua: a constructor, GetInstance, and instance calls that start,
 * stop, save, attach string data and read a time value. Instance callbacks take self from slot 1.
 * Void calls push only the status flag, while GetProfileTime also pushes its result. reg records
 * Singleton<LuaProfile> as the base type.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_LuaProfile : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.LuaProfile o;
			o=new GameClient.LuaProfile();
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
			var ret=GameClient.LuaProfile.GetInstance();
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
			GameClient.LuaProfile self=(GameClient.LuaProfile)checkSelf(l);
			// Takes no arguments beyond self. Stop and Save below follow the same shape.
			self.Start();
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
			GameClient.LuaProfile self=(GameClient.LuaProfile)checkSelf(l);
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
	static public int Save(IntPtr l) {
		try {
			GameClient.LuaProfile self=(GameClient.LuaProfile)checkSelf(l);
			self.Save();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int AddUserData(IntPtr l) {
		try {
			GameClient.LuaProfile self=(GameClient.LuaProfile)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			// The two strings come from slots 2 and 3 and are passed in that order.
			self.AddUserData(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetProfileTime(IntPtr l) {
		try {
			GameClient.LuaProfile self=(GameClient.LuaProfile)checkSelf(l);
			// The only instance callback here that pushes a result, so it returns 2.
			var ret=self.GetProfileTime();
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
		getTypeTable(l,"GameClient.LuaProfile");
		addMember(l,GetInstance_s);
		addMember(l,Start);
		addMember(l,Stop);
		addMember(l,Save);
		addMember(l,AddUserData);
		addMember(l,GetProfileTime);
		createTypeMetatable(l,constructor, typeof(GameClient.LuaProfile),typeof(GameClient.Singleton<GameClient.LuaProfile>));
	}
}
