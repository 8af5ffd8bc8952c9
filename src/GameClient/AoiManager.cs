/*
 * Wraps one native instance created through GamePlugins.AoiDll and forwards every call to it with
 * the stored handle. The constructor creates the instance and at once hands it the Lua state and
 * error handler from ScriptManager, so ScriptManager must already hold a Lua state when this
 * singleton is first touched. Objects and watchers are added by position and get integer ids that
 * the later update and delete calls take. Update advances the native side, and the Lua functions
 * registered here are how results reach scripts.
 */
using UnityEngine;
using System;
using GameClient;
namespace GameClient
{
    public class AoiManager : Singleton<AoiManager>
    {
        private SLua.LuaFunction _enterFunc;
        private SLua.LuaFunction _leaveFunc;
        /// <summary>
        /// Native handle returned by AoiManager_Create; every wrapper method passes it back without
        /// checking it.
        /// </summary>
        private System.IntPtr _aoiPtr = IntPtr.Zero;

        public AoiManager()
        {
           _aoiPtr = GamePlugins.AoiDll.AoiManager_Create();
            GamePlugins.AoiDll.AoiManager_RegisterLuaState(_aoiPtr, Singleton<ScriptManager>.Instance.GetLuaState().handle, Singleton<ScriptManager>.Instance.GetLuaErrorHandler());
        }

        public static AoiManager GetInstance()
        {
            return Singleton<AoiManager>.Instance;
        }

        public void Update()
        {
            GamePlugins.AoiDll.AoiManager_Update(_aoiPtr);
        }

        public void RegisterLuaHandler(SLua.LuaFunction enterFunc, SLua.LuaFunction leaveFunc)
        {
            // Keeping the LuaFunction objects in fields holds them reachable while the native side
            // works only with their Ref numbers.
            _enterFunc = enterFunc;
            _leaveFunc = leaveFunc;
            GamePlugins.AoiDll.AoiManager_RegisterLuaHandler(_aoiPtr, _enterFunc.Ref, _leaveFunc.Ref);
        }

        public void InitAoiInfo(int width, int height, int zoneWidth, int zoneHeight) 
        {
            GamePlugins.AoiDll.AoiManager_InitAoiInfo(_aoiPtr, width, height, zoneWidth, zoneHeight);
        }

        public void Clear()
        {
            GamePlugins.AoiDll.AoiManager_Clear(_aoiPtr);
        }

        public int AddObj(int x, int y, int type, int userData)
        {
            // The returned id is what UpdateObj and DelObj expect for this object.
            return GamePlugins.AoiDll.AoiManager_AddObj(_aoiPtr, x, y, type, userData);
        }

        public void UpdateObj(int id, int x, int y)
        {
            GamePlugins.AoiDll.AoiManager_UpdateObj(_aoiPtr, id, x, y);
        }

        public void DelObj(int id)
        {
            GamePlugins.AoiDll.AoiManager_DelObj(_aoiPtr, id);
        }

        public int AddWatcher(int x, int y, int w, int h, int mask)
        {
            // The returned id is the one UpdateWatcher and DelWatcher take, kept apart from object
            // ids.
            return GamePlugins.AoiDll.AoiManager_AddWatcher(_aoiPtr, x, y, w, h, mask);
        }

        public void UpdateWatcher(int id, int x, int y)
        {
            GamePlugins.AoiDll.AoiManager_UpdateWatcher(_aoiPtr,id, x, y);
        }

        public void DelWatcher(int id)
        {
            GamePlugins.AoiDll.AoiManager_DelWatcher(_aoiPtr, id);
        }

        public void GetAoiZoneObjs(int id, SLua.LuaFunction luaFunc)
        {
            GamePlugins.AoiDll.AoiManager_GetAoiZoneObjs(_aoiPtr, id, luaFunc.Ref);
        }

        public string GetWatcherListInfo()
        {
            return System.Runtime.InteropServices.Marshal.PtrToStringAnsi(System.IntPtr.Zero);
        }   
    }
}
