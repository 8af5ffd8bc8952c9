/*
 * Binds UnityEngine.WWWForm to Lua under its full name with a constructor and AddField, so scripts
 * can build a form and add string fields to it.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_UnityEngine_WWWForm : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			UnityEngine.WWWForm o;
			o=new UnityEngine.WWWForm();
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
	static public int AddField(IntPtr l) {
		try {
			UnityEngine.WWWForm self=(UnityEngine.WWWForm)checkSelf(l);
			System.String a1;
			// The field name is read from slot 2 and the value from slot 3, both as strings;
			// AddField returns nothing, so only the flag goes back.
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			self.AddField(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"UnityEngine.WWWForm");
		addMember(l,AddField);
		createTypeMetatable(l,constructor, typeof(UnityEngine.WWWForm));
	}
}
