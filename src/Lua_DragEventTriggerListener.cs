/*
 * Lets Lua scripts drive a DragEventTriggerListener component through SLua. Each callback reads
 * the component from stack slot 1 (or, for the static Get, a Transform), converts the remaining
 * slots, calls the member and pushes a true status ahead of any result. Exceptions are caught and
 * passed to error. Lua can call the three drag handlers directly, read and write the touch flag,
 * and set, add to or remove from the three EventPosDelegate fields, which have no read callback.
 * reg builds the type table that makes these callbacks reachable.
 */
using System;
using SLua;
using UnityEngine.Scripting;
[Preserve]
public class Lua_DragEventTriggerListener : LuaObject {
	public Lua_DragEventTriggerListener() {
	}
	/// <summary>
	/// SetTouchEnabled passes the boolean at slot 2. Because the method returns nothing, only the
	/// status is pushed and the callback returns 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int SetTouchEnabled(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.SetTouchEnabled(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The drag callbacks call the component's handler directly with a PointerEventData read from
	/// slot 2, so Lua must supply an event data object; nothing is pushed beyond the status.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int OnBeginDrag(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			UnityEngine.EventSystems.PointerEventData a1;
			checkType<UnityEngine.EventSystems.PointerEventData>(l,2,out a1);
			self.OnBeginDrag(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int OnEndDrag(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			UnityEngine.EventSystems.PointerEventData a1;
			checkType<UnityEngine.EventSystems.PointerEventData>(l,2,out a1);
			self.OnEndDrag(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int OnDrag(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			UnityEngine.EventSystems.PointerEventData a1;
			checkType<UnityEngine.EventSystems.PointerEventData>(l,2,out a1);
			self.OnDrag(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Get_s wraps a static method, so there is no self: the Transform comes from slot 1, and
	/// whatever Get returns is pushed after the status.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int Get_s(IntPtr l) {
		try {
			UnityEngine.Transform a1;
			checkType<UnityEngine.Transform>(l,1,out a1);
			var ret=DragEventTriggerListener.Get(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// _touchEnabled can be read and written directly here, alongside SetTouchEnabled, which is
	/// exposed as a method.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int get__touchEnabled(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._touchEnabled);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set__touchEnabled(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self._touchEnabled=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set__onDragBegin(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			DragEventTriggerListener.EventPosDelegate v;
			// As with the tween delegates, op 0 replaces _onDragBegin, 1 adds v and 2 removes it;
			// _onDragEnd and _onDrag below follow the same rule.
			int op=checkDelegate(l,2,out v);
			if(op==0) self._onDragBegin=v;
			else if(op==1) self._onDragBegin+=v;
			else if(op==2) self._onDragBegin-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set__onDragEnd(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			DragEventTriggerListener.EventPosDelegate v;
			int op=checkDelegate(l,2,out v);
			if(op==0) self._onDragEnd=v;
			else if(op==1) self._onDragEnd+=v;
			else if(op==2) self._onDragEnd-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set__onDrag(IntPtr l) {
		try {
			DragEventTriggerListener self=(DragEventTriggerListener)checkSelf(l);
			DragEventTriggerListener.EventPosDelegate v;
			int op=checkDelegate(l,2,out v);
			if(op==0) self._onDrag=v;
			else if(op==1) self._onDrag+=v;
			else if(op==2) self._onDrag-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[Preserve]
	static public void reg(IntPtr l) {
		// Registers the type under the Lua name DragEventTriggerListener. The three delegate
		// fields get a null get callback, so Lua can set them but not read them.
		getTypeTable(l,"DragEventTriggerListener");
		addMember(l,SetTouchEnabled);
		addMember(l,OnBeginDrag);
		addMember(l,OnEndDrag);
		addMember(l,OnDrag);
		addMember(l,Get_s);
		addMember(l,"_touchEnabled",get__touchEnabled,set__touchEnabled,true);
		addMember(l,"_onDragBegin",null,set__onDragBegin,true);
		addMember(l,"_onDragEnd",null,set__onDragEnd,true);
		addMember(l,"_onDrag",null,set__onDrag,true);
		// MonoBehaviour is given as the base type, linking this table to the MonoBehaviour
		// bindings as its parent.
		createTypeMetatable(l,null, typeof(DragEventTriggerListener),typeof(UnityEngine.MonoBehaviour));
	}
}
