/*
 * Binds GameClient.GameStateMachine for Lua: a constructor, the static GetInstance, and Update on
 * an instance. reg records Singleton<GameStateMachine> as the base type.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_GameStateMachine : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.GameStateMachine o;
			// Creates the object with new, so this path does not go through GetInstance.
			o=new GameClient.GameStateMachine();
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
			var ret=GameClient.GameStateMachine.GetInstance();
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
	static public int Update(IntPtr l) {
		try {
			GameClient.GameStateMachine self=(GameClient.GameStateMachine)checkSelf(l);
			self.Update();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.GameStateMachine");
		addMember(l,GetInstance_s);
		addMember(l,Update);
		createTypeMetatable(l,constructor, typeof(GameClient.GameStateMachine),typeof(GameClient.Singleton<GameClient.GameStateMachine>));
	}
}
