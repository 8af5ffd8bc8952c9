/*
 * Binds GameClient.AppDelegate for Lua, forwarding start, update, destroy, pause, focus and quit
 * calls to an instance passed as self. Each wrapper pushes true before any result, and an
 * exception becomes a Lua error through error(l,e). reg registers the instance methods and makes
 * Singleton<AppDelegate> the base type; no GetInstance wrapper is registered for this type.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_AppDelegate : LuaObject {
	/// <summary>
	/// Builds a fresh AppDelegate with new and returns it after the success flag, 2 values in all.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.AppDelegate o;
			o=new GameClient.AppDelegate();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Start, Update and Destroy below all take only self from slot 1 and return just the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Start(IntPtr l) {
		try {
			GameClient.AppDelegate self=(GameClient.AppDelegate)checkSelf(l);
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
	static public int Update(IntPtr l) {
		try {
			GameClient.AppDelegate self=(GameClient.AppDelegate)checkSelf(l);
			self.Update();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Destroy(IntPtr l) {
		try {
			GameClient.AppDelegate self=(GameClient.AppDelegate)checkSelf(l);
			self.Destroy();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The Lua boolean at slot 2 is converted to System.Boolean before the call; OnFocus below
	/// reads its flag the same way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int OnPause(IntPtr l) {
		try {
			GameClient.AppDelegate self=(GameClient.AppDelegate)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.OnPause(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int OnFocus(IntPtr l) {
		try {
			GameClient.AppDelegate self=(GameClient.AppDelegate)checkSelf(l);
			System.Boolean a1;
			checkType(l,2,out a1);
			self.OnFocus(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes no arguments besides self and returns only the flag, so it is called for its effect on
	/// the instance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int OnQuit(IntPtr l) {
		try {
			GameClient.AppDelegate self=(GameClient.AppDelegate)checkSelf(l);
			self.OnQuit();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Returns two values, the flag and IsFirstEnterGame's result, so the count is 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int IsFirstEnterGame(IntPtr l) {
		try {
			GameClient.AppDelegate self=(GameClient.AppDelegate)checkSelf(l);
			var ret=self.IsFirstEnterGame();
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
		// Start, Update and the others become methods on the Lua type, each expecting an
		// AppDelegate in slot 1.
		getTypeTable(l,"GameClient.AppDelegate");
		addMember(l,Start);
		addMember(l,Update);
		addMember(l,Destroy);
		addMember(l,OnPause);
		addMember(l,OnFocus);
		addMember(l,OnQuit);
		addMember(l,IsFirstEnterGame);
		// Singleton<AppDelegate> is set as the parent type, and constructor lets Lua create
		// instances directly.
		createTypeMetatable(l,constructor, typeof(GameClient.AppDelegate),typeof(GameClient.Singleton<GameClient.AppDelegate>));
	}
}
