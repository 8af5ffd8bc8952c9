/*
 * Exposes two static path values of GameClient.AssetConfig to Lua as read-only fields; no
 * constructor is registered.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_AssetConfig : LuaObject {
	/// <summary>
	/// Reads the static value on each access, so Lua sees its current value rather than one taken
	/// at registration.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_StreamingAssetsPath(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GameClient.AssetConfig.StreamingAssetsPath);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_PersistentDataPath(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GameClient.AssetConfig.PersistentDataPath);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.AssetConfig");
		// The setter slot is null, so Lua can read these but not assign them.
		addMember(l,"StreamingAssetsPath",get_StreamingAssetsPath,null,false);
		addMember(l,"PersistentDataPath",get_PersistentDataPath,null,false);
		createTypeMetatable(l,null, typeof(GameClient.AssetConfig));
	}
}
