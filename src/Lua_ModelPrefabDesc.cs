/*
 * Exposes ModelPrefabDesc, a ScriptableObject, to Lua through SLua. Each instance wrapper takes
 * self from stack slot 1, reads any arguments from slot 2, and calls the matching method. It
 * pushes true followed by the result when the method has one and returns the count pushed, while
 * exceptions go to error. reg registers these wrappers plus
 * ModelPrefabDesc.GetDependentBundleList, which is handed over as it is rather than through a
 * wrapper here. It then creates the metatable with constructor and ScriptableObject as the parent
 * type.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_ModelPrefabDesc : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			ModelPrefabDesc o;
			// Each call produces a new ModelPrefabDesc and returns 2 values: true and the object.
			o=new ModelPrefabDesc();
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
	static public int CheckInit(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			// CheckInit returns nothing, so only the true flag is pushed and the count is 1.
			self.CheckInit();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CreateModelObj(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			// The object returned by CreateModelObj is pushed as the second value.
			var ret=self.CreateModelObj();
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
	static public int ChangeAvatar(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			UnityEngine.Transform a1;
			// Two Transform arguments are read from slots 2 and 3 and passed in that order.
			checkType(l,2,out a1);
			UnityEngine.Transform a2;
			checkType(l,3,out a2);
			self.ChangeAvatar(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CreateMaterial(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			// The created material is pushed as the second return value. CreateUIMaterial below
			// follows the same pattern.
			var ret=self.CreateMaterial();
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
	static public int CreateUIMaterial(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			var ret=self.CreateUIMaterial();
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
	static public int GetModelObj(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			var ret=self.GetModelObj();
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
	static public int GetMeshObjPath(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			var ret=self.GetMeshObjPath();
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
	static public int GetAnimClip(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// The string at slot 2 is the only argument, and GetAnimTime below reads the same
			// single string.
			var ret=self.GetAnimClip(a1);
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
	static public int GetAnimTime(IntPtr l) {
		try {
			ModelPrefabDesc self=(ModelPrefabDesc)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetAnimTime(a1);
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
		getTypeTable(l,"ModelPrefabDesc");
		// GetDependentBundleList is passed to addMember directly along with a true flag, so its
		// stack handling lives in ModelPrefabDesc rather than in this class.
		addMember(l,ModelPrefabDesc.GetDependentBundleList,true);
		addMember(l,CheckInit);
		addMember(l,CreateModelObj);
		addMember(l,ChangeAvatar);
		addMember(l,CreateMaterial);
		addMember(l,CreateUIMaterial);
		addMember(l,GetModelObj);
		addMember(l,GetMeshObjPath);
		addMember(l,GetAnimClip);
		addMember(l,GetAnimTime);
		// ScriptableObject is named as the parent type.
		createTypeMetatable(l,constructor, typeof(ModelPrefabDesc),typeof(UnityEngine.ScriptableObject));
	}
}
