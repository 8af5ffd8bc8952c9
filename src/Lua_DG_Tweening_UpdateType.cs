/*
 * Exposes the UpdateType values Normal, Late and Fixed to Lua as integer fields of the table
 * DG.Tweening.UpdateType.
 */
using System;
using SLua;
using DG.Tweening;

[UnityEngine.Scripting.Preserve]
public class Lua_DG_Tweening_UpdateType : LuaObject
{
    public Lua_DG_Tweening_UpdateType() {}
    public static void reg(IntPtr l)
    {
        getEnumTable(l,"DG.Tweening.UpdateType");        addMember(l,(int)UpdateType.Normal,"Normal");
        addMember(l,(int)UpdateType.Late,"Late");
        addMember(l,(int)UpdateType.Fixed,"Fixed");
        // Pops the enum table so the Lua stack is left balanced.
        LuaDLL.lua_pop(l, 1);
    }
}
