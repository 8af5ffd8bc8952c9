using System;
using System.Runtime.InteropServices;
using KeraLua;

namespace GamePlugins
{
    /// <summary>
    /// The game's native tool plugin, written in C#; it also holds what the other plugins share.
    /// </summary>
    public static class GameToolDll
    {
        public delegate void LOGGER_DELEGATE(string str);

        static LOGGER_DELEGATE _logger;

        public static void GameTool_SetLoggerFunc(LOGGER_DELEGATE func)
        {
            _logger = func;
        }

        internal static void Log(string str)
        {
            _logger?.Invoke(str);
        }

        /// <summary>
        /// Plugin instances travel to the callers as GCHandle pointers.
        /// </summary>
        internal static IntPtr NewHandle(object o)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(o));
        }

        internal static T FromHandle<T>(IntPtr p) where T : class
        {
            return p == IntPtr.Zero ? null : (T)GCHandle.FromIntPtr(p).Target;
        }

        /// <summary>
        /// Calls the registry ref func with n arguments pushed by push, under the registry ref errFunc.
        /// </summary>
        internal static void CallLua(Lua l, int errFunc, int func, int n, Action push)
        {
            int top = l.GetTop();
            l.RawGetInteger(LuaRegistry.Index, errFunc);
            l.RawGetInteger(LuaRegistry.Index, func);
            push();
            if (l.PCall(n, 0, top + 1) != LuaStatus.OK)
            {
                Log(l.ToString(-1));
            }
            l.SetTop(top);
        }
    }
}
