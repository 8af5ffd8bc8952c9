/*
 * Boots the client and forwards application lifecycle events. Start installs global handlers,
 * loads GameConfig, adds optional components from config flags, starts the subsystem singletons,
 * registers the game states and then enters the Init state. Update ticks assets, voice and the
 * state machine in that order each frame, and Destroy stops services before closing the two record
 * databases. Pause, focus, quit and low-memory events are passed to Lua through ScriptManager by
 * function name.
 */
using System;
using System.Text;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using GameClient;
using SLua;

namespace GameClient
{
    public class AppDelegate : Singleton<AppDelegate>
    {
        public AppDelegate()
        {
        }

        public void Start()
        {
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            UnityEngine.Application.targetFrameRate = 45;
            UnityEngine.Application.lowMemory += OnAppLowMemory;
            // LogCore is a static method marked as a P/Invoke callback so native code can call it
            // through the delegate.
            GamePlugins.GameToolDll.GameTool_SetLoggerFunc(LogCore);
            // GameConfig must be initialised here, before any GetClientConfigBool read below; each
            // flag defaults to false when the key is absent.
            GameConfig.Init();
            UnityEngine.Debug.unityLogger.logEnabled = GameConfig.GetClientConfigBool("LogEnable", false);
            if (GameConfig.GetClientConfigBool("ShowFPS", false))
            {
                AppInterface.AddComponent(typeof(FPSMonitor));
            }
            if (GameConfig.GetClientConfigBool("LogEnable", false))
            {
                AppInterface.AddComponent(typeof(Logger));
            }
            if (GameConfig.GetClientConfigBool("BuglyEnable", false))
            {
                BuglyAgent.EnableExceptionHandler();
            }
            Singleton<AssetManager>.Instance.Start();
            Singleton<UIManager>.Instance.Start();
            Singleton<SdkHelper>.Instance.Start();
            Singleton<AsyncImageDownload>.Instance.Start();
            Singleton<VoiceManager>.Instance.Start();
            UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
            // States are registered before ChangeState so the Init state already exists in the
            // machine when it is entered.
            InitGameStates();
            Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Init);
        }

        public void Update()
        {
            Singleton<AssetManager>.Instance.Update();
            Singleton<VoiceManager>.Instance.Update();
            Singleton<GameStateMachine>.Instance.Update();
        }

        public void Destroy()
        {
            Singleton<VoiceManager>.Instance.Stop();
            Singleton<NetManager>.Instance.Stop();
            Singleton<AssetManager>.Instance.Stop();
            Singleton<AssetPathCache>.Instance.CloseDB();
            Singleton<UserRecord>.Instance.CloseDB();
        }

        public void OnPause(bool pauseStatus)
        {
            Singleton<ScriptManager>.Instance.CallFunction("OnPause", pauseStatus);
        }

        public void OnFocus(bool hasFocus)
        {
            Singleton<ScriptManager>.Instance.CallFunction("OnFocus", hasFocus);
        }

        public void OnQuit()
        {
            Singleton<ScriptManager>.Instance.CallFunction("OnQuit");
        }

        public bool IsFirstEnterGame()
        {
            string appDate = GameConfig.GetClientConfig("AppDate", string.Empty);
            string storedAppDate = Singleton<UserRecord>.Instance.GetString("AppDate", string.Empty);
            // Returns true when the configured AppDate differs from the one saved in UserRecord;
            // if both are missing, both fall back to the empty string and the result is false.
            return appDate != storedAppDate;
        }

        private void InitGameStates()
        {
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.Init, new InitialState());
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.FirstEnter, new FirstEnterState());
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.CheckRes, new CheckResState());
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.GetFileList, new GetFileListState());
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.CompareFileList, new CompareFileListState());
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.UpdateRes, new UpdateResState());
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.GetServerInfo, new GetServerInfoState());
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.Loading, new LoadingState());
            Singleton<GameStateMachine>.Instance.AddState(GameStateID.Playing, new PlayingState());
        }

        private void OnAppLowMemory()
        {
            Singleton<ScriptManager>.Instance.CallFunction("OnAppLowMemory");
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var traceBack = Singleton<ScriptManager>.Instance.GetLuaTraceback();
            // Only the Lua traceback is written; when ScriptManager reports none, the exception
            // leaves no file.
            if (traceBack != null)
            {
                // The file name carries local time as year, month, day, underscore, hour, minute,
                // second, so files from different seconds get different names.
                var path = AssetConfig.PersistentDataPath + "exception_"+ DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt";
                File.WriteAllText(path,traceBack);
            }
        }
        [MonoPInvokeCallback(typeof(GamePlugins.GameToolDll.LOGGER_DELEGATE))]
        private static void LogCore(string str)
        {
            UnityEngine.Debug.Log(str);
        }
    }
}
