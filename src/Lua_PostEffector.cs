/*
 * Exposes PostEffector, a MonoBehaviour, to Lua through SLua. Two wrappers store Lua-supplied
 * callbacks via checkDelegate, and two let Lua invoke OnPreRender and OnRenderImage directly.
 * Every wrapper reads self from stack slot 1, returns only the true flag, and sends exceptions to
 * error.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_PostEffector : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetPreRenderCallback(IntPtr l) {
		try {
			PostEffector self=(PostEffector)checkSelf(l);
			PostEffector.PreRenderDelegate a1;
			// checkDelegate converts the Lua value at slot 2 into a PreRenderDelegate before it is
			// handed to the component.
			checkDelegate(l,2,out a1);
			self.SetPreRenderCallback(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetRenderImageCallback(IntPtr l) {
		try {
			PostEffector self=(PostEffector)checkSelf(l);
			PostEffector.RenderImageDelegate a1;
			// In the same way, the value at slot 2 becomes a RenderImageDelegate.
			checkDelegate(l,2,out a1);
			self.SetRenderImageCallback(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int OnPreRender(IntPtr l) {
		try {
			PostEffector self=(PostEffector)checkSelf(l);
			self.OnPreRender();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int OnRenderImage(IntPtr l) {
		try {
			PostEffector self=(PostEffector)checkSelf(l);
			UnityEngine.RenderTexture a1;
			// Two RenderTextures are read from slots 2 and 3 and passed in that order.
			checkType(l,2,out a1);
			UnityEngine.RenderTexture a2;
			checkType(l,3,out a2);
			self.OnRenderImage(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"PostEffector");
		addMember(l,SetPreRenderCallback);
		addMember(l,SetRenderImageCallback);
		addMember(l,OnPreRender);
		addMember(l,OnRenderImage);
		// null is passed as the constructor, and MonoBehaviour is named as the parent type.
		createTypeMetatable(l,null, typeof(PostEffector),typeof(UnityEngine.MonoBehaviour));
	}
}
