/*
 * Exposes ClickEventTriggerListener to Lua through SLua: a static Get, OnPointerClick, and a
 * _onClick delegate property that Lua can only assign. Every wrapper pushes true first and turns
 * exceptions into error(l, e).
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_ClickEventTriggerListener : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Get_s(IntPtr l) {
		try {
			UnityEngine.Transform a1;
			// Static wrapper: the Transform is in slot 1, and there is no self.
			checkType(l,1,out a1);
			var ret=ClickEventTriggerListener.Get(a1);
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
	static public int OnPointerClick(IntPtr l) {
		try {
			ClickEventTriggerListener self=(ClickEventTriggerListener)checkSelf(l);
			UnityEngine.EventSystems.PointerEventData a1;
			checkType(l,2,out a1);
			self.OnPointerClick(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set__onClick(IntPtr l) {
		try {
			ClickEventTriggerListener self=(ClickEventTriggerListener)checkSelf(l);
			ClickEventTriggerListener.EventPosDelegate v;
			// checkDelegate's result picks the operation: 0 assigns, 1 adds and 2 removes the
			// handler. Any other value changes nothing but still returns true.
			int op=checkDelegate(l,2,out v);
			if(op==0) self._onClick=v;
			else if(op==1) self._onClick+=v;
			else if(op==2) self._onClick-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"ClickEventTriggerListener");
		addMember(l,Get_s);
		addMember(l,OnPointerClick);
		addMember(l,"_onClick",null,set__onClick,true);
		// No constructor is passed, and MonoBehaviour is given as the base type.
		createTypeMetatable(l,null, typeof(ClickEventTriggerListener),typeof(UnityEngine.MonoBehaviour));
	}
}
