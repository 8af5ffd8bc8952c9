/*
 * Binds GameClient.ScriptManager to Lua. Each function reads the object and arguments from the
 * stack, calls the C# member, pushes true plus any result, and returns the count. Most members are
 * plain forwards. CallFunction is the exception: it picks between three C# overloads by counting
 * the values on the stack. reg publishes everything on a type table whose parent is
 * Singleton<ScriptManager>.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_ScriptManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.ScriptManager o;
			o=new GameClient.ScriptManager();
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
			var ret=GameClient.ScriptManager.GetInstance();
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
	static public int Init(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			self.Init();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int StartLoadScript(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			// Void call: only the success flag is pushed, hence the return of 1.
			self.StartLoadScript();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int IsLoadFinish(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			// The result of IsLoadFinish is pushed as the second value, after the flag.
			var ret=self.IsLoadFinish();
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
	static public int OnUpdate(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			self.OnUpdate();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetLuaState(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			// Whatever GetLuaState returns is pushed back to the Lua caller through pushValue.
			var ret=self.GetLuaState();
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
	static public int GetLuaErrorHandler(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			var ret=self.GetLuaErrorHandler();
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
	static public int GetLuaTraceback(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			var ret=self.GetLuaTraceback();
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
	static public int CallFunction(IntPtr l) {
		try {
			// lua_gettop gives the number of values on the stack, including the object at position
			// 1. For obj:CallFunction("f", x) the count is 3, so the second branch runs and calls
			// the two-argument overload.
			int argc = LuaDLL.lua_gettop(l);
			// Two values means just the object and the string, which selects the single-argument
			// overload.
			if(argc==2){
				GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				var ret=self.CallFunction(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(argc==3){
				GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Object a2;
				checkType(l,3,out a2);
				var ret=self.CallFunction(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(argc==4){
				GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Object a2;
				checkType(l,3,out a2);
				System.Object a3;
				checkType(l,4,out a3);
				var ret=self.CallFunction(a1,a2,a3);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// Any other count (1, or 5 and up) ends here. False and a message are pushed as two
			// values, so the caller gets a failure result instead of a thrown exception.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetMemory(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			var ret=self.GetMemory();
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
	static public int RunGC(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			System.Int32 a1;
			// One Int32 from position 2 is passed to RunGC, and its result comes back after the
			// flag.
			checkType(l,2,out a1);
			var ret=self.RunGC(a1);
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
	static public int StopGC(IntPtr l) {
		try {
			GameClient.ScriptManager self=(GameClient.ScriptManager)checkSelf(l);
			self.StopGC();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.ScriptManager");
		addMember(l,GetInstance_s);
		addMember(l,Init);
		addMember(l,StartLoadScript);
		addMember(l,IsLoadFinish);
		addMember(l,OnUpdate);
		addMember(l,GetLuaState);
		addMember(l,GetLuaErrorHandler);
		addMember(l,GetLuaTraceback);
		addMember(l,CallFunction);
		addMember(l,GetMemory);
		addMember(l,RunGC);
		addMember(l,StopGC);
		// Singleton<ScriptManager> is registered as the parent type, as in the NetManager and
		// UIManager bindings.
		createTypeMetatable(l,constructor, typeof(GameClient.ScriptManager),typeof(GameClient.Singleton<GameClient.ScriptManager>));
	}
}
