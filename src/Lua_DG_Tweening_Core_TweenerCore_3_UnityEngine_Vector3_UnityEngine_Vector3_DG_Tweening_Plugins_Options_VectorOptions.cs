/*
 * Exposes a DOTween TweenerCore that tweens a Vector3 to a Vector3 with VectorOptions to Lua
 * scripts through SLua. Each static callback takes the Lua state, reads the tween from stack slot
 * 1 with checkSelf and converts the later slots to C# arguments. It then calls the matching tween
 * member and pushes a true status followed by any result; the int it returns is the number of
 * values pushed. Exceptions are caught and handed to error, so they do not cross back into native
 * Lua code. reg builds the Lua type table named TweenerCoreV3V3VO that makes these callbacks
 * reachable, with Tweener as the base type.
 */
using System;
using SLua;
using UnityEngine.Scripting;
/// <summary>
/// [Preserve] on the class and on every callback keeps Unity's managed code stripping from removing
/// members that are referenced only through the Lua registration.
/// </summary>
[Preserve]
public class Lua_DG_Tweening_Core_TweenerCore_3_UnityEngine_Vector3_UnityEngine_Vector3_DG_Tweening_Plugins_Options_VectorOptions : LuaObject{
	public Lua_DG_Tweening_Core_TweenerCore_3_UnityEngine_Vector3_UnityEngine_Vector3_DG_Tweening_Plugins_Options_VectorOptions() {
	}
	/// <summary>
	/// MonoPInvokeCallback marks the static method as callable from native Lua code, which
	/// ahead-of-time builds need for such callbacks. ChangeStartValue expects the tween at slot 1,
	/// a new start value at slot 2 read as a plain object, and a float at slot 3. It does not check
	/// the argument count.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int ChangeStartValue(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			System.Object a1;
			checkType<System.Object>(l,2,out a1);
			System.Single a2;
			checkType(l,3,out a2);
			// The tween's return value is pushed after the true status, so two values end up on
			// the stack: the status and the tween method's result.
			var ret=self.ChangeStartValue(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int ChangeEndValue(IntPtr l) {
		try {
            // lua_gettop counts every value on the stack, including the tween itself, so the
            // overload is picked by the total. t:ChangeEndValue(v, true) gives 3 (self, object,
            // bool), and t:ChangeEndValue(v, 1.5, true) gives 4 (self, object, float, bool).
            int count = LuaDLL.lua_gettop(l);

            if (count == 3)
            {
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
				System.Object a1;
				checkType<System.Object>(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				var ret=self.ChangeEndValue(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
            else if (count == 4)
            {
				// With four slots, slot 3 must be a number and slot 4 a boolean; the two overloads
				// differ only by that float in the middle.
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
				System.Object a1;
				checkType<System.Object>(l,2,out a1);
				System.Single a2;
				checkType(l,3,out a2);
				System.Boolean a3;
				checkType(l,4,out a3);
				var ret=self.ChangeEndValue(a1,a2,a3);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// Any other argument count pushes false plus a message, which the Lua side raises as an
			// error.
			pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// ChangeValues reads new start and end values from slots 2 and 3 as objects and a float from
	/// slot 4. Like ChangeStartValue, it has a single shape and does not branch on the argument
	/// count.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int ChangeValues(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			System.Object a1;
			checkType<System.Object>(l,2,out a1);
			System.Object a2;
			checkType<System.Object>(l,3,out a2);
			System.Single a3;
			checkType(l,4,out a3);
			var ret=self.ChangeValues(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int SetOptions(IntPtr l) {
		try {
            // Overloads are again chosen by stack size including self. t:SetOptions(true) gives 2
            // and takes the boolean-only overload, while t:SetOptions(axis, true) gives 3 and
            // reads an AxisConstraint first.
            int count = LuaDLL.lua_gettop(l);

            if (count == 2)
            {
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
				System.Boolean a1;
				checkType(l,2,out a1);
				var ret=self.SetOptions(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
            else if (count == 3)
            {
				DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
				DG.Tweening.AxisConstraint a1;
				// checkEnum converts the Lua value at slot 2 into an AxisConstraint before the
				// boolean at slot 3 is read.
				checkEnum(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				var ret=self.SetOptions(a1,a2);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// Any other count, such as a call with no arguments (count 1), falls through to the
			// false status and the message.
			pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Property getters push the true status plus the current Vector3, so they return 2; the three
	/// Vector3 getters differ only in which field they read.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int get_startValue(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.startValue);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Property setters read the new value from slot 2 (slot 1 is the tween) and push only the
	/// status, so they return 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set_startValue(IntPtr l) {
		DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self;
		UnityEngine.Vector3 v;
		try {
			self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			checkType(l,2,out v);
			self.startValue=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int get_endValue(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.endValue);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set_endValue(IntPtr l) {
		DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self;
		UnityEngine.Vector3 v;
		try {
			self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			checkType(l,2,out v);
			self.endValue=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int get_changeValue(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.changeValue);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set_changeValue(IntPtr l) {
		DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self;
		UnityEngine.Vector3 v;
		try {
			self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			checkType(l,2,out v);
			self.changeValue=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int get_plugOptions(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.plugOptions);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set_plugOptions(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			DG.Tweening.Plugins.Options.VectorOptions v;
			// VectorOptions is read with checkValueType, and the assignment replaces the tween's
			// whole options value at once.
			checkValueType<DG.Tweening.Plugins.Options.VectorOptions>(l,2,out v);
			self.plugOptions=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set_getter(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			DG.Tweening.Core.DOGetter<UnityEngine.Vector3> v;
			// checkDelegate converts the Lua value at slot 2 into a DOGetter and reports an op
			// code: 0 replaces self.getter, 1 adds v to it and 2 removes it. Any other code leaves
			// the field unchanged but still pushes success.
			int op=checkDelegate(l,2,out v);
			if(op==0) self.getter=v;
			else if(op==1) self.getter+=v;
			else if(op==2) self.getter-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[Preserve]
	static public int set_setter(IntPtr l) {
		try {
			DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions> self=(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>)checkSelf(l);
			DG.Tweening.Core.DOSetter<UnityEngine.Vector3> v;
			// Same op handling as set_getter, applied to self.setter.
			int op=checkDelegate(l,2,out v);
			if(op==0) self.setter=v;
			else if(op==1) self.setter+=v;
			else if(op==2) self.setter-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[Preserve]
	static public void reg(IntPtr l) {
		// reg selects the Lua type table named TweenerCoreV3V3VO. Each addMember call that follows
		// adds either a method or a property with get and set callbacks to that table.
		getTypeTable(l,"TweenerCoreV3V3VO");
		addMember(l,ChangeStartValue);
		addMember(l,ChangeEndValue);
		addMember(l,ChangeValues);
		addMember(l,SetOptions);
		addMember(l,"startValue",get_startValue,set_startValue,true);
		addMember(l,"endValue",get_endValue,set_endValue,true);
		addMember(l,"changeValue",get_changeValue,set_changeValue,true);
		addMember(l,"plugOptions",get_plugOptions,set_plugOptions,true);
		// getter and setter are registered with a null get callback, so Lua can assign or combine
		// these delegates but has no read callback for them.
		addMember(l,"getter",null,set_getter,true);
		addMember(l,"setter",null,set_setter,true);
		// createTypeMetatable finishes the table and names DG.Tweening.Tweener as the base type,
		// linking this type to the Tweener bindings as its parent.
		createTypeMetatable(l,null, typeof(DG.Tweening.Core.TweenerCore<UnityEngine.Vector3,UnityEngine.Vector3,DG.Tweening.Plugins.Options.VectorOptions>),typeof(DG.Tweening.Tweener));
	}
}
