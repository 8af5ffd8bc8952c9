/*
 * Binds GameClient.UIManager for Lua. Instance methods forward their stack arguments and push true
 * plus their results. Methods with out parameters take no Lua argument for them and return the out
 * values as extra results instead. ResolutionSize is a static Vector2 exposed through accessors
 * that read no receiver, and reg registers it with the instance flag false. The type table names
 * Singleton<UIManager> as its parent.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_UIManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.UIManager o;
			o=new GameClient.UIManager();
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
	static public int GetInstance_s(IntPtr l) {
		try {
			// No receiver is read; the result of GetInstance is returned after the flag.
			var ret=GameClient.UIManager.GetInstance();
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
	static public int GetCamera(IntPtr l) {
		try {
			GameClient.UIManager self=(GameClient.UIManager)checkSelf(l);
			var ret=self.GetCamera();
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
	static public int Start(IntPtr l) {
		try {
			GameClient.UIManager self=(GameClient.UIManager)checkSelf(l);
			self.Start();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CreateLayout(IntPtr l) {
		try {
			GameClient.UIManager self=(GameClient.UIManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			UIPrefabDesc a3;
			// a3 is an out value, so Lua passes only two strings. It gets three results back: the
			// flag, the return of CreateLayout, and the UIPrefabDesc that was filled.
			var ret=self.CreateLayout(a1,a2,out a3);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a3);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int AddToUIRoot(IntPtr l) {
		try {
			GameClient.UIManager self=(GameClient.UIManager)checkSelf(l);
			UnityEngine.Transform a1;
			// The argument at position 2 must convert to a Transform, or checkType throws before
			// AddToUIRoot runs.
			checkType(l,2,out a1);
			self.AddToUIRoot(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetFullScreenUISize(IntPtr l) {
		try {
			GameClient.UIManager self=(GameClient.UIManager)checkSelf(l);
			System.Single a1;
			System.Single a2;
			// Both sizes come back through out parameters, so the Lua call takes no arguments. It
			// returns the flag followed by the two floats, hence 3.
			self.GetFullScreenUISize(out a1,out a2);
			pushValue(l,true);
			pushValue(l,a1);
			pushValue(l,a2);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetUIScaleFactor(IntPtr l) {
		try {
			GameClient.UIManager self=(GameClient.UIManager)checkSelf(l);
			System.Single a1;
			// A single out value, so there are two results: the flag and the factor.
			self.GetUIScaleFactor(out a1);
			pushValue(l,true);
			pushValue(l,a1);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Raycast(IntPtr l) {
		try {
			GameClient.UIManager self=(GameClient.UIManager)checkSelf(l);
			System.Single a1;
			checkType(l,2,out a1);
			System.Single a2;
			checkType(l,3,out a2);
			// Two floats from positions 2 and 3 go in, and the result of Raycast is pushed back.
			var ret=self.Raycast(a1,a2);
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
	static public int get_ResolutionSize(IntPtr l) {
		try {
			// Static accessor: there is no checkSelf, since ResolutionSize belongs to the type.
			pushValue(l,true);
			pushValue(l,GameClient.UIManager.ResolutionSize);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_ResolutionSize(IntPtr l) {
		try {
			UnityEngine.Vector2 v;
			// The new Vector2 is read from position 2; because the field is static, the assignment
			// changes it for every reader of UIManager.ResolutionSize.
			checkType(l,2,out v);
			GameClient.UIManager.ResolutionSize=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.UIManager");
		addMember(l,GetInstance_s);
		addMember(l,GetCamera);
		addMember(l,Start);
		addMember(l,CreateLayout);
		addMember(l,AddToUIRoot);
		addMember(l,GetFullScreenUISize);
		addMember(l,GetUIScaleFactor);
		addMember(l,Raycast);
		// The false flag registers ResolutionSize as a static member, matching its accessors that
		// take no object.
		addMember(l,"ResolutionSize",get_ResolutionSize,set_ResolutionSize,false);
		createTypeMetatable(l,constructor, typeof(GameClient.UIManager),typeof(GameClient.Singleton<GameClient.UIManager>));
	}
}
