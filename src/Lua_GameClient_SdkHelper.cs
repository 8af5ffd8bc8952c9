/*
 * Binds GameClient.SdkHelper to Lua, mostly as wide argument forwarders. Each call takes the
 * object at stack position 1 and reads its arguments by type from position 2 onward, in the exact
 * order of the C# signature. It then calls the method and pushes true, plus the result for the two
 * getters. Because positions are fixed, a caller that skips or reorders an argument makes
 * checkType throw at the first mismatch. The call then ends in error(l,e) without reaching
 * SdkHelper. reg publishes all of these on a type table whose parent is Singleton<SdkHelper>.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_SdkHelper : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.SdkHelper o;
			o=new GameClient.SdkHelper();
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
			// Static: no receiver is read, and the result of GetInstance is returned after the
			// flag.
			var ret=GameClient.SdkHelper.GetInstance();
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
	static public int GetSdkTag(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			// The return of GetSdkTag is pushed as the second value.
			var ret=self.GetSdkTag();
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
	static public int GetDitchID(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			var ret=self.GetDitchID();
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
	static public int DoSdkEvent(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			SLua.LuaTable a2;
			// The second argument is taken as a LuaTable reference, so Lua passes a table at
			// position 3 after the string at position 2.
			checkType(l,3,out a2);
			self.DoSdkEvent(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CallIOSSdkFunc(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// Forwards one string from position 2 and returns only the flag.
			self.CallIOSSdkFunc(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CallSdkShowMenu(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			self.CallSdkShowMenu(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CallSetUID(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.CallSetUID(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CallSetRoleInfo(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			// Five arguments: an Int32 at position 2, then four strings at positions 3 to 6.
			System.Int32 a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			System.String a4;
			checkType(l,5,out a4);
			System.String a5;
			checkType(l,6,out a5);
			self.CallSetRoleInfo(a1,a2,a3,a4,a5);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CallSdkSendData(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			// Eleven arguments at positions 2 to 12, typed Int32, Int32, four strings, three
			// Int32s, then two strings. Each position is the argument index plus one; for example,
			// a7 sits at position 8.
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			System.String a4;
			checkType(l,5,out a4);
			System.String a5;
			checkType(l,6,out a5);
			System.String a6;
			checkType(l,7,out a6);
			System.Int32 a7;
			checkType(l,8,out a7);
			System.Int32 a8;
			checkType(l,9,out a8);
			System.Int32 a9;
			checkType(l,10,out a9);
			System.String a10;
			checkType(l,11,out a10);
			System.String a11;
			checkType(l,12,out a11);
			self.CallSdkSendData(a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CallSdkPay(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			// Seventeen arguments fill positions 2 to 18. They run: four strings, four Int32s,
			// four strings, one Int32 at position 14, then four strings. Each checkType must
			// match, or the call fails before CallSdkPay runs.
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			System.String a4;
			checkType(l,5,out a4);
			System.Int32 a5;
			checkType(l,6,out a5);
			System.Int32 a6;
			checkType(l,7,out a6);
			System.Int32 a7;
			checkType(l,8,out a7);
			System.Int32 a8;
			checkType(l,9,out a8);
			System.String a9;
			checkType(l,10,out a9);
			System.String a10;
			checkType(l,11,out a10);
			System.String a11;
			checkType(l,12,out a11);
			System.String a12;
			checkType(l,13,out a12);
			System.Int32 a13;
			checkType(l,14,out a13);
			System.String a14;
			checkType(l,15,out a14);
			System.String a15;
			checkType(l,16,out a15);
			System.String a16;
			checkType(l,17,out a16);
			System.String a17;
			checkType(l,18,out a17);
			self.CallSdkPay(a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11,a12,a13,a14,a15,a16,a17);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CallSdkCustomService(IntPtr l) {
		try {
			GameClient.SdkHelper self=(GameClient.SdkHelper)checkSelf(l);
			// Six arguments: an Int32 at position 2, then five strings at positions 3 to 7.
			System.Int32 a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			System.String a4;
			checkType(l,5,out a4);
			System.String a5;
			checkType(l,6,out a5);
			System.String a6;
			checkType(l,7,out a6);
			self.CallSdkCustomService(a1,a2,a3,a4,a5,a6);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		// Every entry is added as a method; no fields or properties are exposed for this type.
		getTypeTable(l,"GameClient.SdkHelper");
		addMember(l,GetInstance_s);
		addMember(l,GetSdkTag);
		addMember(l,GetDitchID);
		addMember(l,DoSdkEvent);
		addMember(l,CallIOSSdkFunc);
		addMember(l,CallSdkShowMenu);
		addMember(l,CallSetUID);
		addMember(l,CallSetRoleInfo);
		addMember(l,CallSdkSendData);
		addMember(l,CallSdkPay);
		addMember(l,CallSdkCustomService);
		createTypeMetatable(l,constructor, typeof(GameClient.SdkHelper),typeof(GameClient.Singleton<GameClient.SdkHelper>));
	}
}
