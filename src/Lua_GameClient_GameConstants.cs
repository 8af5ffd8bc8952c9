/*
 * Gives Lua read-only access to four static values of GameClient.GameConstants. Each getter pushes
 * true and the value. reg passes null as the setter, so no write path is bound.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_GameConstants : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_GameModeKey(IntPtr l) {
		try {
			pushValue(l,true);
			// Reads the value at call time and pushes it with no conversion beyond what pushValue
			// does.
			pushValue(l,GameClient.GameConstants.GameModeKey);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_GameModeDev(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GameClient.GameConstants.GameModeDev);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_DitchIDKey(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GameClient.GameConstants.DitchIDKey);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_LoadingWords(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GameClient.GameConstants.LoadingWords);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.GameConstants");
		// A null setter means this name has only a getter, and false marks it as static.
		addMember(l,"GameModeKey",get_GameModeKey,null,false);
		addMember(l,"GameModeDev",get_GameModeDev,null,false);
		addMember(l,"DitchIDKey",get_DitchIDKey,null,false);
		addMember(l,"LoadingWords",get_LoadingWords,null,false);
		createTypeMetatable(l,null, typeof(GameClient.GameConstants));
	}
}
