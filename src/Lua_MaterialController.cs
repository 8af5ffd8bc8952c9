/*
 * Exposes MaterialController, a MonoBehaviour, to Lua through SLua. Each wrapper takes the
 * component from stack slot 1, reads its typed arguments from slot 2 onward in declaration order,
 * and calls the matching method. It then pushes only the true flag and returns 1, because no
 * method result is pushed here, and exceptions go to error. The CommonMaterial Color, Float, Int
 * and Texture wrappers share a leading String and Int32 pair and differ in how many trailing
 * values they read. reg registers ten wrappers and creates the metatable with null as the
 * constructor and MonoBehaviour as the parent type.
 */
using System;
using SLua;
using System.Collections.Generic;
[UnityEngine.Scripting.Preserve]
public class Lua_MaterialController : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetCommonMaterial(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.String a1;
			// The String at slot 2 and the Boolean at slot 3 are passed in that order.
			checkType(l,2,out a1);
			System.Boolean a2;
			checkType(l,3,out a2);
			self.SetCommonMaterial(a1,a2);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetMainMaterial(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			UnityEngine.Material a1;
			// checkType reads a UnityEngine.Material from slot 2. A value of another type raises a
			// Lua error through the catch.
			checkType(l,2,out a1);
			self.SetMainMaterial(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int ClearAllMaterial(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.Boolean a1;
			// The only argument is a Boolean at slot 2.
			checkType(l,2,out a1);
			self.ClearAllMaterial(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetCommonMaterialColor(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Single a3;
			// After the String at slot 2 and the Int32 at slot 3, four Single values are read from
			// slots 4 through 7, so Lua must pass them in exactly this order.
			checkType(l,4,out a3);
			System.Single a4;
			checkType(l,5,out a4);
			System.Single a5;
			checkType(l,6,out a5);
			System.Single a6;
			checkType(l,7,out a6);
			self.SetCommonMaterialColor(a1,a2,a3,a4,a5,a6);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int DoCommonMaterialColor(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Single a3;
			checkType(l,4,out a3);
			System.Single a4;
			checkType(l,5,out a4);
			System.Single a5;
			checkType(l,6,out a5);
			System.Single a6;
			checkType(l,7,out a6);
			// DoCommonMaterialColor reads eleven arguments: a String at slot 2, an Int32 at slot
			// 3, then nine Single values at slots 4 to 12. Argument a_k comes from slot k+1, so
			// a11 is read from slot 12.
			System.Single a7;
			checkType(l,8,out a7);
			System.Single a8;
			checkType(l,9,out a8);
			System.Single a9;
			checkType(l,10,out a9);
			System.Single a10;
			checkType(l,11,out a10);
			System.Single a11;
			checkType(l,12,out a11);
			self.DoCommonMaterialColor(a1,a2,a3,a4,a5,a6,a7,a8,a9,a10,a11);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetCommonMaterialFloat(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Single a3;
			// A single Single value at slot 4 follows the String and Int32 pair.
			checkType(l,4,out a3);
			self.SetCommonMaterialFloat(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int DoCommonMaterialFloat(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Single a3;
			// Three Single values at slots 4 to 6 follow the String and Int32 pair, two more than
			// SetCommonMaterialFloat reads.
			checkType(l,4,out a3);
			System.Single a4;
			checkType(l,5,out a4);
			System.Single a5;
			checkType(l,6,out a5);
			self.DoCommonMaterialFloat(a1,a2,a3,a4,a5);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetCommonMaterialInt(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			// Here the third argument is an Int32 rather than a Single.
			checkType(l,4,out a3);
			self.SetCommonMaterialInt(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int DoCommonMaterialInt(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			System.Single a3;
			// The types alternate here: slot 4 is a Single while slots 5 and 6 are Int32, unlike
			// SetCommonMaterialInt, whose third argument is an Int32.
			checkType(l,4,out a3);
			System.Int32 a4;
			checkType(l,5,out a4);
			System.Int32 a5;
			checkType(l,6,out a5);
			self.DoCommonMaterialInt(a1,a2,a3,a4,a5);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetCommonMaterialTexture(IntPtr l) {
		try {
			MaterialController self=(MaterialController)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			checkType(l,3,out a2);
			UnityEngine.Texture a3;
			// A UnityEngine.Texture is read from slot 4 after the String and Int32 pair.
			checkType(l,4,out a3);
			self.SetCommonMaterialTexture(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		getTypeTable(l,"MaterialController");
		addMember(l,SetCommonMaterial);
		addMember(l,SetMainMaterial);
		addMember(l,ClearAllMaterial);
		addMember(l,SetCommonMaterialColor);
		addMember(l,DoCommonMaterialColor);
		addMember(l,SetCommonMaterialFloat);
		addMember(l,DoCommonMaterialFloat);
		addMember(l,SetCommonMaterialInt);
		addMember(l,DoCommonMaterialInt);
		addMember(l,SetCommonMaterialTexture);
		// null is passed as the constructor, and MonoBehaviour is named as the parent type.
		createTypeMetatable(l,null, typeof(MaterialController),typeof(UnityEngine.MonoBehaviour));
	}
}
