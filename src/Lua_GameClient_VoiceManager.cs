/*
 * Exposes GameClient.VoiceManager to Lua through SLua. reg fills the type table
 * GameClient.VoiceManager with one wrapper per member and creates its metatable with constructor
 * and Singleton<VoiceManager> as the parent type. Each instance wrapper takes self from stack slot
 * 1 and arguments from slot 2 onward, calls the matching VoiceManager method, pushes true plus any
 * return value, and returns the number pushed. Exceptions go to error. The wrappers hold no state
 * and enforce no call order, so any ordering between Init, Login and recording is up to
 * VoiceManager itself.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_VoiceManager : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.VoiceManager o;
			o=new GameClient.VoiceManager();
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
			var ret=GameClient.VoiceManager.GetInstance();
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
	static public int IsInitSuccess(IntPtr l) {
		try {
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			// The leading true only means the call did not throw. IsInitSuccess's own answer is
			// the second return value, so Lua must check that value, not the first.
			var ret=self.IsInitSuccess();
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
	static public int IsLoginSuccess(IntPtr l) {
		try {
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			// As with IsInitSuccess, the login state is the second value returned, not the leading
			// true.
			var ret=self.IsLoginSuccess();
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
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			System.Int32 a1;
			// Init reads an Int32, a String and a Boolean from slots 2, 3 and 4 in that order. A
			// Lua call vm:Init(n, s, b) maps n, s and b onto a1, a2 and a3.
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			self.Init(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Login(IntPtr l) {
		try {
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			System.String a1;
			// All three Login arguments are strings, read from slots 2 to 4 and passed in the same
			// order.
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			self.Login(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int StartRecord(IntPtr l) {
		try {
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.StartRecord(a1,a2);
			pushValue(l,true);
			// StartRecord has a result, unlike StopRecord, so this wrapper returns two values.
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int StopRecord(IntPtr l) {
		try {
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			self.StopRecord();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int PlayFromUrl(IntPtr l) {
		try {
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// The single string at slot 2 is passed straight to PlayFromUrl, and only true is
			// returned.
			self.PlayFromUrl(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int StopPlay(IntPtr l) {
		try {
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			self.StopPlay();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SpeechVoice(IntPtr l) {
		try {
			GameClient.VoiceManager self=(GameClient.VoiceManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Boolean a2;
			// The Boolean sits in the middle: a string at slot 2, a bool at slot 3 and a string at
			// slot 4. Passing them in another order fails checkType and raises a Lua error.
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			self.SpeechVoice(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"GameClient.VoiceManager");
		addMember(l,GetInstance_s);
		addMember(l,IsInitSuccess);
		addMember(l,IsLoginSuccess);
		addMember(l,Init);
		addMember(l,Login);
		addMember(l,StartRecord);
		addMember(l,StopRecord);
		addMember(l,PlayFromUrl);
		addMember(l,StopPlay);
		addMember(l,SpeechVoice);
		// The constructor wrapper is the creator, and Singleton<VoiceManager> is named as the
		// parent type.
		createTypeMetatable(l,constructor, typeof(GameClient.VoiceManager),typeof(GameClient.Singleton<GameClient.VoiceManager>));
	}
}
