/*
 * Exposes GameClient.GameConfig's static methods and three static asset properties to Lua. Method
 * callbacks read their arguments from slot 1 onward. Each property has a get_ callback that pushes
 * true and the current value, and a set_ callback that takes the new value from slot 2 and pushes
 * only the status flag. reg adds the methods, then pairs each getter with its setter under the
 * property's name, and passes a null constructor.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_GameConfig : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Init_s(IntPtr l) {
		try {
			// Takes nothing from the stack and returns 1, for the status flag alone.
			GameClient.GameConfig.Init();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetClientConfig_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			// Both arguments are strings, taken from slots 1 and 2 in that order.
			var ret=GameClient.GameConfig.GetClientConfig(a1,a2);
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
	static public int GetClientConfigBool_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Boolean a2;
			checkType(l,2,out a2);
			// The second argument is read as a Boolean here and as an Int32 in
			// GetClientConfigInt_s. Lua must pass a value of the matching type or checkType
			// throws.
			var ret=GameClient.GameConfig.GetClientConfigBool(a1,a2);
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
	static public int GetClientConfigInt_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.Int32 a2;
			checkType(l,2,out a2);
			var ret=GameClient.GameConfig.GetClientConfigInt(a1,a2);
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
	static public int SetClientConfig_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			// Returns void, so only the status flag is pushed, unlike the getters around it.
			GameClient.GameConfig.SetClientConfig(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetRootUrl_s(IntPtr l) {
		try {
			var ret=GameClient.GameConfig.GetRootUrl();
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
	static public int ClearServerConfig_s(IntPtr l) {
		try {
			GameClient.GameConfig.ClearServerConfig();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int AddServerConfig_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			// Takes two strings in slot order and returns nothing to Lua beyond the status flag.
			GameClient.GameConfig.AddServerConfig(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetServerConfig_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			// Looks up by the single string in slot 1 and pushes whatever the call returns.
			var ret=GameClient.GameConfig.GetServerConfig(a1);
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
	static public int get_DefaultFont(IntPtr l) {
		try {
			pushValue(l,true);
			// Pushes the current static value straight from GameConfig, so Lua sees whatever was
			// last assigned, including an assignment through set_DefaultFont.
			pushValue(l,GameClient.GameConfig.DefaultFont);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_DefaultFont(IntPtr l) {
		try {
			UnityEngine.Font v;
			// The new value comes from slot 2, not slot 1. A value that is not a Font makes
			// checkType throw before the assignment.
			checkType(l,2,out v);
			GameClient.GameConfig.DefaultFont=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_DefaultSprite(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GameClient.GameConfig.DefaultSprite);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_DefaultSprite(IntPtr l) {
		try {
			UnityEngine.Sprite v;
			checkType(l,2,out v);
			GameClient.GameConfig.DefaultSprite=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_DefaultAnimatorController(IntPtr l) {
		try {
			pushValue(l,true);
			pushValue(l,GameClient.GameConfig.DefaultAnimatorController);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int set_DefaultAnimatorController(IntPtr l) {
		try {
			UnityEngine.RuntimeAnimatorController v;
			checkType(l,2,out v);
			GameClient.GameConfig.DefaultAnimatorController=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.GameConfig");
		addMember(l,Init_s);
		addMember(l,GetClientConfig_s);
		addMember(l,GetClientConfigBool_s);
		addMember(l,GetClientConfigInt_s);
		addMember(l,SetClientConfig_s);
		addMember(l,GetRootUrl_s);
		addMember(l,ClearServerConfig_s);
		addMember(l,AddServerConfig_s);
		addMember(l,GetServerConfig_s);
		// Binds get_DefaultFont and set_DefaultFont to the name DefaultFont. The trailing false
		// registers the property as static instead of per-instance.
		addMember(l,"DefaultFont",get_DefaultFont,set_DefaultFont,false);
		addMember(l,"DefaultSprite",get_DefaultSprite,set_DefaultSprite,false);
		addMember(l,"DefaultAnimatorController",get_DefaultAnimatorController,set_DefaultAnimatorController,false);
		createTypeMetatable(l,null, typeof(GameClient.GameConfig));
	}
}
