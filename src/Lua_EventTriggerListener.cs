/*
 * Registers EventTriggerListener as a Lua type whose base is MonoBehaviour, with no constructor
 * exposed to Lua.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_EventTriggerListener : LuaObject {
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"EventTriggerListener");
		createTypeMetatable(l,null, typeof(EventTriggerListener),typeof(UnityEngine.MonoBehaviour));
	}
}
