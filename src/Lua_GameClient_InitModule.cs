/*
 * Binds GameClient.InitModule for Lua with a constructor and the static GetInstance. reg records
 * Singleton<InitModule> as the base type.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_InitModule : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.InitModule o;
			// Uses new directly and pushes the object after the status flag, for a return of 2.
			o=new GameClient.InitModule();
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
			var ret=GameClient.InitModule.GetInstance();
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
		getTypeTable(l,"GameClient.InitModule");
		addMember(l,GetInstance_s);
		createTypeMetatable(l,constructor, typeof(GameClient.InitModule),typeof(GameClient.Singleton<GameClient.InitModule>));
	}
}
