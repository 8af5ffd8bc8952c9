/*
 * Binds System.String to Lua as String with only a constructor, which builds the string from a
 * char array.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_System_String : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			System.Char[] a1;
			checkArray(l,2,out a1);
			// new string(char[]) gives the empty string for a null or empty array.
			var o=new System.String(a1);
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"String");
		createTypeMetatable(l,constructor, typeof(System.String));
	}
}
