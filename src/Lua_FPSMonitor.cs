/*
 * Gives Lua the FPSMonitor type, parented to MonoBehaviour, with no constructor and no members of
 * its own.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_FPSMonitor : LuaObject {
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"FPSMonitor");
		createTypeMetatable(l,null, typeof(FPSMonitor),typeof(UnityEngine.MonoBehaviour));
	}
}
