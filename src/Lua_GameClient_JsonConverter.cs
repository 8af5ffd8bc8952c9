/*
 * Binds the static GameClient.JsonConverter.ParseJson for Lua. It takes a byte array and a
 * dictionary, and returns both the call's result and the dictionary.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_JsonConverter : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int ParseJson_s(IntPtr l) {
		try {
			System.Byte[] a1;
			checkArray(l,1,out a1);
			System.Collections.Generic.Dictionary<System.String,System.String> a2;
			checkType(l,2,out a2);
			// a2 is passed by ref, so the call may replace it. Pushing it after the result gives
			// three values: the flag, the result, then the dictionary as it stands after the call.
			var ret=GameClient.JsonConverter.ParseJson(a1,ref a2);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a2);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.JsonConverter");
		addMember(l,ParseJson_s);
		createTypeMetatable(l,null, typeof(GameClient.JsonConverter));
	}
}
