/*
 * Exposes ParticleDesc, a ScriptableObject, to Lua through SLua. constructor builds a new
 * instance, and three instance wrappers read self from stack slot 1 and push true plus the
 * method's result. reg registers them together with ParticleDesc.GetDependentBundleList, which is
 * passed to addMember directly.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_ParticleDesc : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			ParticleDesc o;
			o=new ParticleDesc();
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
	static public int CreateParticleObj(IntPtr l) {
		try {
			ParticleDesc self=(ParticleDesc)checkSelf(l);
			var ret=self.CreateParticleObj();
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
	static public int IsLoop(IntPtr l) {
		try {
			ParticleDesc self=(ParticleDesc)checkSelf(l);
			// The leading true only signals that the call did not throw. IsLoop's own answer is
			// the second value.
			var ret=self.IsLoop();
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
	static public int GetLifeTime(IntPtr l) {
		try {
			ParticleDesc self=(ParticleDesc)checkSelf(l);
			var ret=self.GetLifeTime();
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
		getTypeTable(l,"ParticleDesc");
		addMember(l,ParticleDesc.GetDependentBundleList,true);
		addMember(l,CreateParticleObj);
		addMember(l,IsLoop);
		addMember(l,GetLifeTime);
		// ScriptableObject is named as the parent type.
		createTypeMetatable(l,constructor, typeof(ParticleDesc),typeof(UnityEngine.ScriptableObject));
	}
}
