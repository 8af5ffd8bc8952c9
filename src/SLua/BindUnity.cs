using System;

namespace SLua
{
    /// <summary>
    /// Registers the bindings of Unity's own types; only WWWForm, which scripts need to build a POST
    /// for HttpRequest.CreatePostRequest.
    /// </summary>
    [LuaBinder(0)]
    public class BindUnity
    {
        public static Action<IntPtr>[] GetBindList()
        {
            Action<IntPtr>[] list= {
                Lua_UnityEngine_WWWForm.reg
            };
            return list;
        }
    }
}
