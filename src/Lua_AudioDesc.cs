/*
 * Exposes AudioDesc to Lua through SLua. reg builds its type table with GetMusic, GetSound and a
 * constructor, with ScriptableObject as the base type. Each wrapper returns true followed by its
 * result, or passes any exception to error.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_AudioDesc : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			AudioDesc o;
			o=new AudioDesc();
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
	static public int GetMusic(IntPtr l) {
		try {
			AudioDesc self=(AudioDesc)checkSelf(l);
			System.String a1;
			// Slot 1 is the object and slot 2 the string argument.
			checkType(l,2,out a1);
			var ret=self.GetMusic(a1);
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
	static public int GetSound(IntPtr l) {
		try {
			AudioDesc self=(AudioDesc)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetSound(a1);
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
		getTypeTable(l,"AudioDesc");
		addMember(l,GetMusic);
		addMember(l,GetSound);
		createTypeMetatable(l,constructor, typeof(AudioDesc),typeof(UnityEngine.ScriptableObject));
	}
}
