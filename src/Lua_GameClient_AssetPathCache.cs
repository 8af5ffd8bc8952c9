/*
 * Exposes GameClient.AssetPathCache to Lua through SLua. Each callback reads its arguments from
 * the Lua stack, calls the matching C# member, then pushes true and any result, and returns how
 * many values it pushed. Instance callbacks take the object from slot 1 through checkSelf, so
 * their real arguments start at slot 2. An exception is caught and passed to error rather than
 * escaping the callback. reg collects the callbacks into one type table and finishes it with the
 * constructor and Singleton<AssetPathCache> as the base type.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_AssetPathCache : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.AssetPathCache o;
			o=new GameClient.AssetPathCache();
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
			var ret=GameClient.AssetPathCache.GetInstance();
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
	static public int InitFileList(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			self.InitFileList();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int InitDB(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			self.InitDB();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CreateDB(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			self.CreateDB();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int DropDB(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			self.DropDB();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CloseDB(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			self.CloseDB();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetFileListPath(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			var ret=self.GetFileListPath();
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
	static public int GetBundlePath(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			System.String a1;
			// Slot 2 holds the first real argument because slot 1 is self. If the value there is
			// the wrong type, checkType throws and the catch below reports it.
			checkType(l,2,out a1);
			var ret=self.GetBundlePath(a1);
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
	static public int GetFileCrc(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetFileCrc(a1);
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
	static public int UpdateDBCache(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			// The arguments are passed on in stack order, so reordering the reads above would swap
			// what UpdateDBCache receives.
			var ret=self.UpdateDBCache(a1,a2,a3,a4);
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
	static public int ClearPathCache(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			self.ClearPathCache();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int UpdateBundleCrcMap(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			self.UpdateBundleCrcMap();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int ClearBundleCrcMap(IntPtr l) {
		try {
			GameClient.AssetPathCache self=(GameClient.AssetPathCache)checkSelf(l);
			self.ClearBundleCrcMap();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		// Opens the table that Lua reaches under this dotted name. Each addMember below adds a
		// callback to it.
		getTypeTable(l,"GameClient.AssetPathCache");
		addMember(l,GetInstance_s);
		addMember(l,InitFileList);
		addMember(l,InitDB);
		addMember(l,CreateDB);
		addMember(l,DropDB);
		addMember(l,CloseDB);
		addMember(l,GetFileListPath);
		addMember(l,GetBundlePath);
		addMember(l,GetFileCrc);
		addMember(l,UpdateDBCache);
		addMember(l,ClearPathCache);
		addMember(l,UpdateBundleCrcMap);
		addMember(l,ClearBundleCrcMap);
		// The constructor is passed here instead of through addMember. The second type records the
		// Singleton base for this binding.
		createTypeMetatable(l,constructor, typeof(GameClient.AssetPathCache),typeof(GameClient.Singleton<GameClient.AssetPathCache>));
	}
}
