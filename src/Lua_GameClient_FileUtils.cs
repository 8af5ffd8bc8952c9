/*
 * Binds the static helpers of GameClient.FileUtils for Lua. With no self involved, arguments start
 * at slot 1, and each callback pushes true and the result for a return of 2. reg passes null as
 * the constructor, so no instance can be created from Lua.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_FileUtils : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CombinePath_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			// Both paths are read in order from slots 1 and 2 before the call.
			var ret=GameClient.FileUtils.CombinePath(a1,a2);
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
	static public int GetFileData_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			var ret=GameClient.FileUtils.GetFileData(a1);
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
		getTypeTable(l,"GameClient.FileUtils");
		addMember(l,CombinePath_s);
		addMember(l,GetFileData_s);
		createTypeMetatable(l,null, typeof(GameClient.FileUtils));
	}
}
