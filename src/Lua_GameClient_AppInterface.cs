/*
 * Lets Lua install C# delegates into three static callback fields of GameClient.AppInterface. Each
 * setter gets an operation code from checkDelegate and assigns, adds or removes the delegate
 * accordingly. No getters are registered, so Lua can write these fields but not read them.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_AppInterface : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.AppInterface o;
			o=new GameClient.AppInterface();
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
	static public int set_StartCoroutine(IntPtr l) {
		try {
			GameClient.AppInterface.StartCoroutineFunc v;
			// op 0 replaces the delegate, 1 combines with +=, 2 removes with -=; any other code
			// leaves the field untouched yet still pushes success.
			int op=checkDelegate(l,2,out v);
			if(op==0) GameClient.AppInterface.StartCoroutine=v;
			else if(op==1) GameClient.AppInterface.StartCoroutine+=v;
			else if(op==2) GameClient.AppInterface.StartCoroutine-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_StopCoroutine(IntPtr l) {
		try {
			GameClient.AppInterface.StopCoroutineFunc v;
			int op=checkDelegate(l,2,out v);
			if(op==0) GameClient.AppInterface.StopCoroutine=v;
			else if(op==1) GameClient.AppInterface.StopCoroutine+=v;
			else if(op==2) GameClient.AppInterface.StopCoroutine-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_AddComponent(IntPtr l) {
		try {
			GameClient.AppInterface.AddComponentFunc v;
			int op=checkDelegate(l,2,out v);
			if(op==0) GameClient.AppInterface.AddComponent=v;
			else if(op==1) GameClient.AppInterface.AddComponent+=v;
			else if(op==2) GameClient.AppInterface.AddComponent-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.AppInterface");
		// A null getter with a setter makes the member write-only from Lua; all three fields
		// follow this pattern.
		addMember(l,"StartCoroutine",null,set_StartCoroutine,false);
		addMember(l,"StopCoroutine",null,set_StopCoroutine,false);
		addMember(l,"AddComponent",null,set_AddComponent,false);
		// A constructor is exposed, but the three delegate fields are static, so every
		// AppInterface shares them.
		createTypeMetatable(l,constructor, typeof(GameClient.AppInterface));
	}
}
