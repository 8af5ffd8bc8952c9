/*
 * Binds UIAtlasDesc to Lua under its own name, registering its methods and a spriteList getter,
 * and names ScriptableObject as its parent type in the metatable. Each wrapper takes the object
 * from slot 1 and any string argument from slot 2, then calls the matching C# method. It pushes
 * true followed by the result, if any, and an exception from the cast or the call reaches error
 * instead. CheckInit and AnimationInfoListToSpritesDict return nothing, so their callers get the
 * flag alone.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_UIAtlasDesc : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			UIAtlasDesc o;
			o=new UIAtlasDesc();
			pushValue(l,true);
			// The new object is pushed after true, and 2 counts both.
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
			UIAtlasDesc self=(UIAtlasDesc)checkSelf(l);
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
	static public int AnimationInfoListToSpritesDict(IntPtr l) {
		try {
			UIAtlasDesc self=(UIAtlasDesc)checkSelf(l);
			self.AnimationInfoListToSpritesDict();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetSprite(IntPtr l) {
		try {
			UIAtlasDesc self=(UIAtlasDesc)checkSelf(l);
			System.String a1;
			// The name comes from slot 2, since slot 1 holds the object.
			checkType(l,2,out a1);
			var ret=self.GetSprite(a1);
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
	static public int GetTexture(IntPtr l) {
		try {
			UIAtlasDesc self=(UIAtlasDesc)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// GetTexture and GetAlphaTexture follow the same pattern as GetSprite: one string from
			// slot 2, one value pushed after the flag.
			var ret=self.GetTexture(a1);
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
	static public int GetAlphaTexture(IntPtr l) {
		try {
			UIAtlasDesc self=(UIAtlasDesc)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetAlphaTexture(a1);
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
	static public int GetMainTexture(IntPtr l) {
		try {
			UIAtlasDesc self=(UIAtlasDesc)checkSelf(l);
			// GetMainTexture takes no argument, so this wrapper ignores anything the script passes
			// after the object.
			var ret=self.GetMainTexture();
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
	static public int GetAnimationSprites(IntPtr l) {
		try {
			UIAtlasDesc self=(UIAtlasDesc)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetAnimationSprites(a1);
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
	static public int get_spriteList(IntPtr l) {
		try {
			UIAtlasDesc self=(UIAtlasDesc)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.spriteList);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"UIAtlasDesc");
		addMember(l,CheckInit);
		addMember(l,AnimationInfoListToSpritesDict);
		addMember(l,GetSprite);
		addMember(l,GetTexture);
		addMember(l,GetAlphaTexture);
		addMember(l,GetMainTexture);
		addMember(l,GetAnimationSprites);
		// spriteList gets a getter and a null setter, so scripts are given no way to assign it.
		addMember(l,"spriteList",get_spriteList,null,true);
		// Besides the constructor and UIAtlasDesc itself, ScriptableObject is passed as the parent
		// type.
		createTypeMetatable(l,constructor, typeof(UIAtlasDesc),typeof(UnityEngine.ScriptableObject));
	}
}
