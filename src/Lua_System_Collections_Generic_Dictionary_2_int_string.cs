/*
 * Exposes Dictionary<int, string> to Lua through SLua under the short name DictIntStr. Each
 * wrapper takes the dictionary from stack slot 1, reads an Int32 key from slot 2 and any String
 * value from slot 3, performs the operation, and pushes true plus any result. Exceptions thrown by
 * Dictionary go to error. getItem and setItem map the C# indexer, and Count is exposed as a
 * read-only property.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_System_Collections_Generic_Dictionary_2_int_string : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> o;
			o=new System.Collections.Generic.Dictionary<System.Int32,System.String>();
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
	static public int Add(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			// Add throws ArgumentException when the key is already present, and error turns that
			// into a Lua error. Use setItem to overwrite an existing key instead.
			self.Add(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Remove(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// Remove returns false rather than throwing when the key is absent, so Lua receives
			// true then false in that case.
			var ret=self.Remove(a1);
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
	static public int Clear(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
			self.Clear();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int ContainsKey(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// Returns true then the ContainsKey answer. Checking this first lets Lua avoid the
			// exception getItem raises for a missing key.
			var ret=self.ContainsKey(a1);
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
	static public int getItem(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// The indexer throws KeyNotFoundException for a missing key, so reading key 5 from an
			// empty dictionary becomes a Lua error.
			var ret=self[a1];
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
	static public int setItem(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			// Indexer assignment adds a missing key or replaces the existing value. Setting key 1
			// twice leaves one entry holding the second string.
			self[a1]=a2;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int get_Count(IntPtr l) {
		try {
			System.Collections.Generic.Dictionary<System.Int32,System.String> self=(System.Collections.Generic.Dictionary<System.Int32,System.String>)checkSelf(l);
			pushValue(l,true);
			// Count is read straight from the dictionary and pushed as the second value.
			pushValue(l,self.Count);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		// The Lua-side name DictIntStr differs from the C# type name.
		getTypeTable(l,"DictIntStr");
		addMember(l,Add);
		addMember(l,Remove);
		addMember(l,Clear);
		addMember(l,ContainsKey);
		addMember(l,getItem);
		addMember(l,setItem);
		// Count gets get_Count as its getter and null as its setter, so no way to assign Count is
		// registered.
		addMember(l,"Count",get_Count,null,true);
		// The constructor wrapper is the creator, and no parent type is given.
		createTypeMetatable(l,constructor, typeof(System.Collections.Generic.Dictionary<System.Int32,System.String>));
	}
}
