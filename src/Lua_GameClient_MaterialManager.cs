/*
 * Binds GameClient.MaterialManager for Lua: a constructor, GetInstance, and instance calls to
 * start the manager, create, free and apply rules to materials. Instance callbacks read self from
 * slot 1. CreateMaterial returns its out parameters as extra pushed values, so Lua receives them
 * as additional return values.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_MaterialManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.MaterialManager o;
			o=new GameClient.MaterialManager();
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
			var ret=GameClient.MaterialManager.GetInstance();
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
			GameClient.MaterialManager self=(GameClient.MaterialManager)checkSelf(l);
			MaterialDesc a1;
			// MaterialDesc and ShaderRuleDesc are read from slots 2 and 3 with no namespace
			// prefix, and passed to Start in that order.
			checkType(l,2,out a1);
			ShaderRuleDesc a2;
			checkType(l,3,out a2);
			self.Start(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CreateMaterial(IntPtr l) {
		try {
			GameClient.MaterialManager self=(GameClient.MaterialManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			System.Int32 a3;
			// Only the string in slot 2 is read from Lua. a2 and a3 are out parameters that the
			// call fills in.
			var ret=self.CreateMaterial(a1,out a2,out a3);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a2);
			pushValue(l,a3);
			// Four values are pushed in this order: the status flag, the material, a2, then a3.
			// For mgr:CreateMaterial("x"), Lua gets the material followed by the two integers.
			return 4;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int FreeMaterial(IntPtr l) {
		try {
			GameClient.MaterialManager self=(GameClient.MaterialManager)checkSelf(l);
			UnityEngine.Material a1;
			checkType(l,2,out a1);
			self.FreeMaterial(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int ApplyRule(IntPtr l) {
		try {
			GameClient.MaterialManager self=(GameClient.MaterialManager)checkSelf(l);
			UnityEngine.Material a1;
			checkType(l,2,out a1);
			UnityEngine.Material a2;
			checkType(l,3,out a2);
			// Both materials come from slots 2 and 3, and their order decides which one is the
			// first argument to ApplyRule.
			self.ApplyRule(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int ClearRule(IntPtr l) {
		try {
			GameClient.MaterialManager self=(GameClient.MaterialManager)checkSelf(l);
			UnityEngine.Material a1;
			checkType(l,2,out a1);
			// Takes one material from slot 2 and returns only the status flag.
			self.ClearRule(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.MaterialManager");
		addMember(l,GetInstance_s);
		addMember(l,Start);
		addMember(l,CreateMaterial);
		addMember(l,FreeMaterial);
		addMember(l,ApplyRule);
		addMember(l,ClearRule);
		createTypeMetatable(l,constructor, typeof(GameClient.MaterialManager),typeof(GameClient.Singleton<GameClient.MaterialManager>));
	}
}
