/*
 * Wraps a native Lua profiler handle created once in the singleton's constructor. Every method
 * forwards to the native library only when that handle is non-zero, so if creation returns zero
 * all calls do nothing and GetProfileTime returns 0. Start attaches the profiler to the
 * ScriptManager's Lua state.
 */
using System;
using SLua;
using UnityEngine;

namespace GameClient
{
    public class LuaProfile : Singleton<LuaProfile>
    {
        IntPtr _ptr = IntPtr.Zero;

        public LuaProfile()
        {
            _ptr = GamePlugins.LuaProfileDll.LuaProfile_Create();
        }

        public static LuaProfile GetInstance()
        {
            return Instance;
        }

        public void Start()
        {
            if (_ptr != IntPtr.Zero)
            {
                GamePlugins.LuaProfileDll.LuaProfile_Start(_ptr, Singleton<ScriptManager>.Instance.GetLuaState().handle);
            }
        }

        public void Stop()
        {
            if (_ptr != IntPtr.Zero)
            {
                GamePlugins.LuaProfileDll.LuaProfile_Stop(_ptr);
            }
        }

        public void Save()
        {
            if (_ptr != IntPtr.Zero)
            {
                // The frame count goes into the name, so frame 1200 gives "profile_1200.txt" under
                // the persistent data path, and saves made on different frames produce separate
                // files.
                string profileFilename = string.Format("{0}profile_{1}.txt", AssetConfig.PersistentDataPath, Time.frameCount);
                GamePlugins.LuaProfileDll.LuaProfile_Save(_ptr, profileFilename);
            }
        }

        public void AddUserData(string key, string value)
        {
            if (_ptr != IntPtr.Zero)
            {
                GamePlugins.LuaProfileDll.LuaProfile_AddUserData(_ptr, key, value);
            }
        }

        public int GetProfileTime()
        {
            if (_ptr != IntPtr.Zero)
            {
                return GamePlugins.LuaProfileDll.LuaProfile_GetProfileTime(_ptr);
            }

            return 0;
        }
    }
}
