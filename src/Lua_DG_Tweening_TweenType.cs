/*
 * Exposes the TweenType values Tweener, Sequence and Callback to Lua as integer fields of the
 * table DG.Tweening.TweenType.
 */
using System;
using SLua;
using DG.Tweening;

[UnityEngine.Scripting.Preserve]
public class Lua_DG_Tweening_TweenType : LuaObject
{
    public Lua_DG_Tweening_TweenType() {}
    public static void reg(IntPtr l)
    {
        getEnumTable(l,"DG.Tweening.TweenType");        addMember(l,(int)TweenType.Tweener,"Tweener");
        addMember(l,(int)TweenType.Sequence,"Sequence");
        addMember(l,(int)TweenType.Callback,"Callback");
        // Pops the enum table so the Lua stack is left balanced.
        LuaDLL.lua_pop(l, 1);
    }
}
