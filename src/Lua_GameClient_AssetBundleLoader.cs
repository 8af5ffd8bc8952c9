/*
 * Registers GameClient.AssetBundleLoader with Lua, exposing only a constructor and no methods or
 * fields.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_AssetBundleLoader : LuaObject {
	/// <summary>
	/// Returns 2, the success flag and the new loader; a throwing constructor is reported by error
	/// instead.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.AssetBundleLoader o;
			o=new GameClient.AssetBundleLoader();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.AssetBundleLoader");
		createTypeMetatable(l,constructor, typeof(GameClient.AssetBundleLoader));
	}
}
