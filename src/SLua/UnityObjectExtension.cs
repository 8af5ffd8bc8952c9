/*
 * A Lua-callable Destroy for Unity objects, taking an object and an optional delay in seconds. It
 * returns true when the argument count matched, or false and a message otherwise.
 */
using System;

namespace SLua
{
    [OverloadLuaClass(typeof(UnityEngine.Object))]
	public class UnityObjectExtension : LuaObject
    {
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        [UnityEngine.Scripting.Preserve]
        static public int Destroy_s(IntPtr l)
        {
            try
            {
                int argc = LuaDLL.lua_gettop(l);

                if (argc == 1)
                {
                    UnityEngine.Object a1;
                    checkType<UnityEngine.Object>(l, 1, out a1);

                    // if we are destroying a transform, destroy the gameobject instead
                    // Since this is most likely a mistake by the user
                    UnityEngine.Transform trans = a1 as UnityEngine.Transform;
                    // a1 as Transform is null for non-Transform objects, and Unity's bool
                    // conversion is false for null, so only real Transforms take the GameObject
                    // branch.
                    if (!trans)
                    {
                        UnityEngine.Object.Destroy(a1);
                    }
                    else
                    {
                        UnityEngine.Object.Destroy(trans.gameObject);
                    }

                    pushValue(l, true);

                    return 1;
                }
                else if (argc == 2)
                {
                    // The two-argument form passes the delay straight to Destroy and has no
                    // Transform-to-GameObject redirect.
                    UnityEngine.Object a1;
                    checkType<UnityEngine.Object>(l, 1, out a1);

                    float a2;
                    checkType(l, 2, out a2);

                    UnityEngine.Object.Destroy(a1, a2);

                    pushValue(l, true);

                    return 1;
                }

                // Any other argument count reports a mismatch and destroys nothing.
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
