/*
 * Registers GameClient.GameClient for Lua with MonoBehaviour as its base type, no constructor and
 * no members of its own.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_GameClient : LuaObject {
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.GameClient");
		createTypeMetatable(l,null, typeof(GameClient.GameClient),typeof(UnityEngine.MonoBehaviour));
	}
}
