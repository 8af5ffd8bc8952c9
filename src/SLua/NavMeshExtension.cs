/*
 * Lua-callable NavMesh functions that take plain numbers instead of Vector3 objects and return
 * plain numbers or tables. Each call returns a leading true when the argument count matched, then
 * whether the NavMesh query succeeded, then any result values. A wrong count returns false and a
 * message. Both functions share three static scratch fields, so no vectors or hits are allocated
 * per call.
 */
using System;
using UnityEngine.AI;

namespace SLua
{
    [OverloadLuaClass(typeof(NavMesh))]
	public class NavMeshExtension : LuaObject
    {
        /// <summary>
        /// Scratch values shared by both functions; CalculatePath overwrites mSrcPos and mDstPos
        /// with snapped positions, so nothing in them is meaningful between calls.
        /// </summary>
        static UnityEngine.Vector3 mSrcPos = new UnityEngine.Vector3();
        static UnityEngine.Vector3 mDstPos = new UnityEngine.Vector3();
        static UnityEngine.AI.NavMeshHit mHit = new UnityEngine.AI.NavMeshHit();

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        [UnityEngine.Scripting.Preserve]
        static public int SamplePosition_s(IntPtr l)
        {
            try
            {
                int argc = LuaDLL.lua_gettop(l);

                // Arguments are x, z, max distance and area mask; y is forced to 0. For example,
                // (3, 5, 2, -1) samples around (3,0,5) within 2 units in all areas.
                if (argc == 4)
                {
                    float x1;
                    checkType(l, 1, out x1);
                    float z1;
                    checkType(l, 2, out z1);
                    float d1;
                    checkType(l, 3, out d1);
                    int a1;
                    checkType(l, 4, out a1);

                    mSrcPos.Set(x1, 0, z1);
                    if (NavMesh.SamplePosition(mSrcPos, out mHit, d1, a1))
                    {
                        // A hit returns four values: true, true, then the hit's x and z; its y is
                        // dropped.
                        pushValue(l, true);
                        pushValue(l, true);
                        pushValue(l, mHit.position.x);
                        pushValue(l, mHit.position.z);
                        return 4;
                    }
                    else
                    {
                        // No point found within range gives two values, true and false.
                        pushValue(l, true);
                        pushValue(l, false);
                        return 2;
                    }
                }

                // Any argument count other than 4 reports a mismatch instead of calling NavMesh.
                pushValue(l, false);
                LuaDLL.lua_pushstring(l, "No matched override function to call");

                return 2;
            }
            catch (Exception e)
            {
                return error(l, e);
            }
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        [UnityEngine.Scripting.Preserve]
        static public int CalculatePath_s(IntPtr l)
        {
            try
            {
                int argc = LuaDLL.lua_gettop(l);

                // Arguments are source x,y,z, destination x,y,z and an area mask.
                if (argc == 7)
                {
                    float srcX;
                    checkType(l, 1, out srcX);
                    float srcY;
                    checkType(l, 2, out srcY);
                    float srcZ;
                    checkType(l, 3, out srcZ);
                    float dstX;
                    checkType(l, 4, out dstX);
                    float dstY;
                    checkType(l, 5, out dstY);
                    float dstZ;
                    checkType(l, 6, out dstZ);
                    int a1;
                    checkType(l, 7, out a1);

                    mSrcPos.Set(srcX, srcY, srcZ);
                    // The source is snapped to the nearest NavMesh point within 32 units so
                    // CalculatePath gets an on-mesh start; a miss returns true,false before any
                    // path work.
                    if (NavMesh.SamplePosition(mSrcPos, out mHit, 32, a1))
                    {
                        mSrcPos = mHit.position;
                    }
                    else
                    {
                        //传入的位置无法移动到该处
                        pushValue(l, true);
                        pushValue(l, false);
                        return 2;
                    }

                    // The destination is snapped the same way, with the same 32-unit radius and
                    // early true,false return.
                    mDstPos.Set(dstX, dstY, dstZ);
                    //注意:该接口非常耗时
                    if (NavMesh.SamplePosition(mDstPos, out mHit, 32, a1))
                    {
                        mDstPos = mHit.position;
                    }
                    else
                    {
                        //传入的位置无法移动到该处
                        pushValue(l, true);
                        pushValue(l, false);
                        return 2;
                    }

                    // A fresh NavMeshPath is made for each call and filled by CalculatePath.
                    NavMeshPath path = new NavMeshPath();
                    var bRet = NavMesh.CalculatePath(mSrcPos, mDstPos, a1, path);
                    if (bRet)
                    {
                        //先推送函数调用结果
                        pushValue(l, true);
                        //再推送是否寻路成功
                        pushValue(l, true);
                        // The result is a 1-based array of {x,y,z} tables, one per path corner,
                        // for example {[1]={x=..,y=..,z=..},[2]={...}}.
                        LuaDLL.lua_newtable(l);
                        {
                            UnityEngine.Vector3 pos;
                            for (int idx = 0; idx < path.corners.Length; idx++)
                            {
                                pos = path.corners[idx];

                                // The stack holds outer table, key, inner table; setfield at -2
                                // writes into the inner table, then settable at -3 stores the
                                // inner table under the key in the outer one and pops both.
                                LuaDLL.lua_pushinteger(l, idx + 1);
                                LuaDLL.lua_newtable(l);
                                LuaDLL.lua_pushnumber(l, pos.x);
                                LuaDLL.lua_setfield(l, -2, "x");
                                LuaDLL.lua_pushnumber(l, pos.y);
                                LuaDLL.lua_setfield(l, -2, "y");
                                LuaDLL.lua_pushnumber(l, pos.z);
                                LuaDLL.lua_setfield(l, -2, "z");
                                LuaDLL.lua_settable(l, -3);
                            }
                        }
                        // Three values are returned: true, true and the corner table.
                        return 3;
                    }
                    else
                    {
                        pushValue(l, true);
                        pushValue(l, false);
                        return 2;
                    }
                }

                pushValue(l, false);
                LuaDLL.lua_pushstring(l, "No matched override function to call");

                return 2;
            }
            catch (Exception e)
            {
                return error(l, e);
            }
        }
    }
}
