/*
 * Binds UIPrefabDesc to Lua under its own name with ScriptableObject as the parent type.
 * GetTransformPath takes a string from slot 2 and CreateUIObj takes none, each pushing true and
 * its result, while GetDependBundleList is registered directly.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_UIPrefabDesc : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			UIPrefabDesc o;
			o=new UIPrefabDesc();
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
	static public int GetTransformPath(IntPtr l) {
		try {
			UIPrefabDesc self=(UIPrefabDesc)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetTransformPath(a1);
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
	static public int CreateUIObj(IntPtr l) {
		try {
			UIPrefabDesc self=(UIPrefabDesc)checkSelf(l);
			var ret=self.CreateUIObj();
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
		getTypeTable(l,"UIPrefabDesc");
		addMember(l,GetTransformPath);
		// Passed as a method group with no wrapper here, so UIPrefabDesc.GetDependBundleList must
		// itself fit the delegate addMember takes and push its own results.
		addMember(l,UIPrefabDesc.GetDependBundleList,true);
		addMember(l,CreateUIObj);
		createTypeMetatable(l,constructor, typeof(UIPrefabDesc),typeof(UnityEngine.ScriptableObject));
	}
}
