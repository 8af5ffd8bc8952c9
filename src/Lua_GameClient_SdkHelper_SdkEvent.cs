/*
 * Binds GameClient.SdkHelper.SdkEvent for Lua as a constructor plus two read-write fields: a
 * string and a Dictionary<string,string>. Unlike the other property bindings, each setter calls
 * setBack after assigning, so the changed object is written back to the Lua side it was read from.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_SdkHelper_SdkEvent : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.SdkHelper.SdkEvent o;
			o=new GameClient.SdkHelper.SdkEvent();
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
	static public int get__event(IntPtr l) {
		try {
			GameClient.SdkHelper.SdkEvent self=(GameClient.SdkHelper.SdkEvent)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._event);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set__event(IntPtr l) {
		try {
			GameClient.SdkHelper.SdkEvent self=(GameClient.SdkHelper.SdkEvent)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self._event=v;
			// setBack puts the updated self back into the receiver's slot on the Lua side once
			// _event has been written.
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get__params(IntPtr l) {
		try {
			GameClient.SdkHelper.SdkEvent self=(GameClient.SdkHelper.SdkEvent)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self._params);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set__params(IntPtr l) {
		try {
			GameClient.SdkHelper.SdkEvent self=(GameClient.SdkHelper.SdkEvent)checkSelf(l);
			System.Collections.Generic.Dictionary<System.String,System.String> v;
			// The value at position 2 must convert to a Dictionary<String,String>; otherwise
			// checkType throws and _params keeps its old value.
			checkType(l,2,out v);
			self._params=v;
			setBack(l,self);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		// The registered name includes the outer class, matching the nested C# type.
		getTypeTable(l,"GameClient.SdkHelper.SdkEvent");
		addMember(l,"_event",get__event,set__event,true);
		addMember(l,"_params",get__params,set__params,true);
		createTypeMetatable(l,constructor, typeof(GameClient.SdkHelper.SdkEvent));
	}
}
