/*
 * Hosts the game's Lua runtime. Init picks where required modules are read from: loose .lua files
 * under a configured folder in raw mode, or a zip decoded from an encrypted text asset in a bundle
 * otherwise. StartLoadScript then initialises the Lua server and runs the "main" module, which
 * must return a table. That table is kept as the entry point for the per-frame Update call and for
 * the CallFunction overloads. Lua errors, tracebacks and garbage-collector control go directly
 * through the Lua state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using SLua;
using ICSharpCode.SharpZipLib.Zip;

namespace GameClient
{
    public class ScriptManager : Singleton<ScriptManager>
    {
        private LuaSvr _luaServer = null;
        private LuaTable _luaGameObject = null;
        private LuaFunction _luaUpdateFunc = null;
        private bool _loadFinish = false;
        /// <summary>
        /// Read once in Init; decides both the loader delegate and which load path StartLoadScript
        /// uses.
        /// </summary>
        private bool _isRawMode = false;        
        private ZipFile _zipFile = null;
        private string _scriptPath = string.Empty;
        private string _scriptConfigPath = string.Empty;
        /// <summary>
        /// Bundle and asset holding the encrypted script archive, and the seed passed to the
        /// decrypt routine.
        /// </summary>
        private readonly string _scriptBundleName = "data.ab";
        private readonly string _scriptAssetName = "data";
        private readonly uint _scriptDecryptSeed = 997;

        public ScriptManager()
        {

        }

        public static ScriptManager GetInstance()
        {
            return Singleton<ScriptManager>.Instance;
        }

        /// <summary>
        /// Must run before StartLoadScript, because the loader delegate set here decides where
        /// every require looks up its file.
        /// </summary>
        public void Init()
        {
            _isRawMode = GameConfig.GetClientConfigBool("ScriptRawMode", false);

            LuaState.errorDelegate = OnError;

            if (_isRawMode)
            {
                // The raw script folder is configured relative to the application's data path.
                _scriptPath = FileUtils.CombinePath(Application.dataPath, GameConfig.GetClientConfig("ScriptRawPath", string.Empty));
                LuaState.loaderDelegate = RawFileLoader;
            }
            else
            {
                LuaState.loaderDelegate = ResFileLoader;
            }
            _luaServer = new LuaSvr();
        }

        /// <summary>
        /// Returns immediately once the main module has loaded successfully.
        /// </summary>
        public void StartLoadScript()
        {
            if (_loadFinish)
            {
                return;
            }

            if (_isRawMode)
            {
                LoadScriptRawMode();
            }
            else
            {
                LoadScriptResMode();
            }
        }

        void LoadScriptRawMode()
        {
            _luaServer.init(null, delegate ()
            {
                OnLoadComplete();
            });
        }

        void LoadScriptResMode()
        {
            AppInterface.StartCoroutine(_LoadScriptFromBundle());           
        }

        /// <summary>
        /// Starts an async load and polls the finished-request ID each frame until it matches this
        /// request's ID. On failure it logs and stops, leaving scripts unloaded.
        /// </summary>
        IEnumerator _LoadScriptFromBundle()
        {
            int reqID = AssetManager.GetInstance().LoadAssetAsync(_scriptBundleName, _scriptAssetName);
            bool success = false;
            while (true)
            {
                int finishReqID = AssetManager.GetInstance().GetFinishRequest(out success);
                if (reqID == finishReqID)
                {
                    break;
                }
                yield return null;
            }

            if(!success)
            {
                Debug.LogError("ScriptManager: Load Script From Bundle Error!");
                yield break;
            }

            TextAsset textAsset = AssetManager.GetInstance().GetTextAsset(_scriptBundleName, _scriptAssetName);
            byte[] scriptData = textAsset.bytes;
            // Decrypts the bytes in place before they are opened as a zip archive.
            GameTool.DecryptData(scriptData, (uint)scriptData.Length, _scriptDecryptSeed);
            _zipFile = ZipUtility.CreateZipFile(scriptData);

            // The Lua server is initialised only after _zipFile exists, since ResFileLoader reads
            // from it.
            _luaServer.init(null, delegate ()
            {
                OnLoadComplete();
            });
        }

        /// <summary>
        /// Runs require("main"). The result must be a table for loading to count as finished; its
        /// Update field is cached for OnUpdate.
        /// </summary>
        void OnLoadComplete()
        {
            string initString = @"return require(""main"")";
            _luaGameObject = _luaServer.luaState.doString(initString) as LuaTable;
            if (_luaGameObject != null)
            {                
                _luaUpdateFunc = _luaGameObject["Update"] as LuaFunction;
                _loadFinish = true;
            }
            else
            {
                Debug.LogError("ScriptManager: Load main.lua Error!");
            }                      
        }

        public bool IsLoadFinish()
        {
            return _loadFinish;
        }

        /// <summary>
        /// Meant to be called once per frame by the host; it does nothing until loading finishes.
        /// </summary>
        public void OnUpdate()
        {
            if (_loadFinish)
            {
                _luaUpdateFunc.call();
            }
        }

        /// <summary>
        /// Every error is logged as a warning. Once loaded, it is also passed to the Lua global
        /// __G__TRACEBACK__ when that global is a function. Otherwise the pushed value is popped so
        /// the Lua stack stays balanced.
        /// </summary>
        void OnError(string err)
        {
            Debug.LogWarning(err);
            if (_loadFinish)
            {
                LuaDLL.lua_getglobal(_luaServer.luaState.L, "__G__TRACEBACK__");
                if(LuaDLL.lua_isfunction(_luaServer.luaState.L, -1))
                {
                    LuaDLL.lua_pushstring(_luaServer.luaState.L, err);
                    LuaDLL.lua_call(_luaServer.luaState.L, 1, 0);
                }
                else
                {
                    LuaDLL.lua_pop(_luaServer.luaState.L, 1);
                }
            }
        }

        public LuaState GetLuaState()
        {
            return _luaServer.luaState;
        }

        public int GetLuaErrorHandler()
        {
            return LuaObject.ErrorHandler;
        }

        /// <summary>
        /// Pushes debug, then debug.traceback, and calls it with no arguments and one result. It
        /// removes the debug table below the result, reads the string, and pops it, leaving the
        /// stack as it was.
        /// </summary>
        public string GetLuaTraceback()
        {
            if (_luaServer != null && _luaServer.luaState != null)
            {
                LuaDLL.lua_getglobal(_luaServer.luaState.L, "debug");
                LuaDLL.lua_getfield(_luaServer.luaState.L, -1, "traceback");
                LuaDLL.lua_call(_luaServer.luaState.L, 0, 1);
                LuaDLL.lua_remove(_luaServer.luaState.L, -2);

                string log = LuaDLL.lua_tostring(_luaServer.luaState.L, -1);
                LuaDLL.lua_pop(_luaServer.luaState.L, 1);
                return log;
            }

            return null;
        }
        byte[] RawFileLoader(string name)
        {
            // Module names use dots as separators, so "ui.login" maps to ui/login.lua under the
            // raw folder. Returning null tells the loader the file was not found.
            string filePath = FileUtils.CombinePath(_scriptPath, name.Replace('.', '/') + ".lua");
            if (!File.Exists(filePath))
            {
                return null;
            }

            using (FileStream sourceStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                byte[] scriptData = new byte[sourceStream.Length];
                sourceStream.Read(scriptData, 0, scriptData.Length);
                return scriptData;
            }
        }

        /// <summary>
        /// Uses the same dot-to-slash mapping, but looks the entry up inside the decrypted zip
        /// archive and logs an error when it is missing.
        /// </summary>
        byte[] ResFileLoader(string name)
        {
            string fileName = name.Replace('.', '/') + ".lua";
            byte[] data = ZipUtility.GetUnzipData(_zipFile, fileName, null);
            if (data == null)
            {
                Debug.LogErrorFormat("ScriptManager: Can't Find File {0}!", name);
                return null;
            }
            return data;
        }

        /// <summary>
        /// When a config folder is set, names starting with "config/" are read from disk there and
        /// return null if absent. All other names fall back to the zip archive.
        /// </summary>
        byte[] ResFileLoaderExtra(string name)
        {
            if (_scriptConfigPath != string.Empty)
            {
                if (name.StartsWith("config/"))
                {
                    string filePath = FileUtils.CombinePath(_scriptConfigPath, name.Replace('.', '/') + ".lua");

                    if (File.Exists(filePath))
                    {
                        using (FileStream sourceStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            byte[] scriptData = new byte[sourceStream.Length];
                            sourceStream.Read(scriptData, 0, scriptData.Length);
                            return scriptData;
                        }
                    }
                    return null;
                }
            }

            return ResFileLoader(name);
        }

        /// <summary>
        /// Every CallFunction overload returns false when main has not loaded or the named field is
        /// not a function; the second case is also logged.
        /// </summary>
        public bool CallFunction(string name)
        {
            if (_luaGameObject == null)
            {
                return false;
            }

            LuaFunction func = _luaGameObject[name] as LuaFunction;
            if (func != null)
            {
                func.call();
                return true;
            }
            Debug.LogErrorFormat("ScriptManager : Function {0} Not Found!", name);
            return false;
        }

        public bool CallFunction(string name, out object ret)
        {
            if (_luaGameObject == null)
            {
                ret = null;
                return false;
            }

            LuaFunction func = _luaGameObject[name] as LuaFunction;
            if (func != null)
            {
                // ret receives whatever the Lua call returns.
                ret = func.call();
                return true;
            }
            Debug.LogErrorFormat("ScriptManager : Function {0} Not Found!", name);
            ret = null;
            return false;
        }

        public bool CallFunction(string name, object param)
        {
            if (_luaGameObject == null)
            {
                return false;
            }

            LuaFunction func = _luaGameObject[name] as LuaFunction;
            if (func != null)
            {
                func.call(param);
                return true;
            }
            Debug.LogErrorFormat("ScriptManager : Function {0} Not Found!", name);
            return false;
        }

        public bool CallFunction(string name, object param1, object param2)
        {
            if (_luaGameObject == null)
            {
                return false;
            }

            LuaFunction func = _luaGameObject[name] as LuaFunction;
            if (func != null)
            {
                func.call(param1, param2);
                return true;
            }
            Debug.LogErrorFormat("ScriptManager : Function {0} Not Found!", name);
            return false;
        }

        public int GetMemory()
        {
            // LUA_GCCOUNT reports the Lua heap in use, in kilobytes.
            return LuaDLL.lua_gc(_luaServer.luaState.L, LuaGCOptions.LUA_GCCOUNT, 0);
        }

        /// <summary>
        /// A step of 0 runs a full collection; any other value runs one incremental step of that
        /// size.
        /// </summary>
        public int RunGC(int step = 0)
        {
            if(step == 0)
            {
                return LuaDLL.lua_gc(_luaServer.luaState.L, LuaGCOptions.LUA_GCCOLLECT, step);
            }

            return LuaDLL.lua_gc(_luaServer.luaState.L, LuaGCOptions.LUA_GCSTEP, step);
        }

        public void StopGC()
        {
            // Stops the Lua collector until it is restarted elsewhere.
            LuaDLL.lua_gc(_luaServer.luaState.L, LuaGCOptions.LUA_GCSTOP, 0);
        }
    }
}
