using System;

namespace SLua
{
    /// <summary>
    /// Registers the DOTween enum bindings, which no other binder lists.
    /// </summary>
    [LuaBinder(4)]
    public class BindDll
    {
        public static Action<IntPtr>[] GetBindList()
        {
            Action<IntPtr>[] list= {
                Lua_DG_Tweening_TweenType.reg
                ,Lua_DG_Tweening_UpdateType.reg
            };
            return list;
        }
    }
}
