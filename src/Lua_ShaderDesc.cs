/*
 * Exposes ShaderDesc, a ScriptableObject, to Lua through SLua with a constructor and a single
 * GetShader wrapper.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_ShaderDesc : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			ShaderDesc o;
			o=new ShaderDesc();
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
	static public int GetShader(IntPtr l) {
		try {
			ShaderDesc self=(ShaderDesc)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// The string at slot 2 is passed to GetShader. Its result follows the true flag, so 2
			// values are returned.
			var ret=self.GetShader(a1);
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
		getTypeTable(l,"ShaderDesc");
		addMember(l,GetShader);
		// ScriptableObject is named as the parent type.
		createTypeMetatable(l,constructor, typeof(ShaderDesc),typeof(UnityEngine.ScriptableObject));
	}
}
