/*
 * Exposes the static members of GameClient.ZipUtility to Lua through SLua. Every wrapper is
 * static, so arguments start at stack slot 1 with no self. Each wrapper calls the matching
 * ZipUtility method, pushes true and the result, and returns 2, while exceptions go to error. reg
 * registers the six wrappers on the table GameClient.ZipUtility and passes null as the constructor
 * with no parent type.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_ZipUtility : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int UnzipData_s(IntPtr l) {
		try {
			System.Byte[] a1;
			// checkArray converts the Lua value at slot 1 into a byte array before UnzipData
			// receives it.
			checkArray(l,1,out a1);
			var ret=GameClient.ZipUtility.UnzipData(a1);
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
	static public int ZipData_s(IntPtr l) {
		try {
			System.Byte[] a1;
			checkArray(l,1,out a1);
			var ret=GameClient.ZipUtility.ZipData(a1);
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
	static public int ZipFileList_s(IntPtr l) {
		try {
			System.String[] a1;
			// The file list arrives as a string array at slot 1, followed by two strings at slots
			// 2 and 3.
			checkArray(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			GameClient.ZipUtility.ZipFilter a4;
			// checkDelegate turns the Lua value at slot 4 into a ZipFilter delegate, so a Lua
			// function can be passed as the filter.
			checkDelegate(l,4,out a4);
			var ret=GameClient.ZipUtility.ZipFileList(a1,a2,a3,a4);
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
	static public int ZipDir_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			GameClient.ZipUtility.ZipFilter a4;
			// This has the same shape as ZipFileList_s, except slot 1 holds a single string
			// instead of an array.
			checkDelegate(l,4,out a4);
			var ret=GameClient.ZipUtility.ZipDir(a1,a2,a3,a4);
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
	static public int ZipFile_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			// Takes three strings from slots 1 to 3 and does not take a filter.
			var ret=GameClient.ZipUtility.ZipFile(a1,a2,a3);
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
	static public int UnzipFile_s(IntPtr l) {
		try {
			System.String a1;
			checkType(l,1,out a1);
			System.String a2;
			checkType(l,2,out a2);
			System.String a3;
			checkType(l,3,out a3);
			var ret=GameClient.ZipUtility.UnzipFile(a1,a2,a3);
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
		getTypeTable(l,"GameClient.ZipUtility");
		addMember(l,UnzipData_s);
		addMember(l,ZipData_s);
		addMember(l,ZipFileList_s);
		addMember(l,ZipDir_s);
		addMember(l,ZipFile_s);
		addMember(l,UnzipFile_s);
		// null is passed for the constructor, and no parent type is given.
		createTypeMetatable(l,null, typeof(GameClient.ZipUtility));
	}
}
