/*
 * Brings Lua scripts up and preloads their resources, advancing one step per frame through
 * _loadState. Step 0 initialises ScriptManager and starts loading scripts. Step 1 waits for the
 * load to finish and then calls Lua "Init". Step 2 calls "Preload" to get a total count. Step 3
 * polls "UpdatePreload" every frame and shows curNum/total on the loading view. Step 4 requests
 * the Playing state. Background loading priority is raised on enter and lowered on quit.
 */
using SLua;
using System;
using UnityEngine;

namespace GameClient
{
    [DoNotToLua]
    public class LoadingState : GameStateBase
    {
        private int _loadTotalNum;
        private int _loadCurNum;
        private int _loadState;

        public LoadingState()
        {
            
        }

        public override void StateEnter()
        {
            Debug.Log("GameClient LoadingState Enter!");

            // 添加qdazzle渠道特殊处理，开始加载资源
            if (SdkHelper.GetInstance().GetSdkTag() == "qdazzle")
            {
                GameTool.CallAndroidFunc("SendGameBeginLoadResource");
            }

            _loadState = 0;
            Singleton<InitModule>.Instance.InitLoadingView.OpenView();

            // Loading text index 10 is used on iOS when CustomResMode is true; index 0 is used
            // otherwise.
            if (Application.platform == RuntimePlatform.IPhonePlayer && GameConfig.GetClientConfigBool("CustomResMode", false))
            {
                Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[10]);
            }
            else
            {
                Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[0]);
            }
            Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent(0f);

            // 提升后台加载的优先级
            Application.backgroundLoadingPriority = ThreadPriority.High;
        }

        public override void StateUpdate()
        {
            switch (_loadState)
            {
                case 0:
                    // The step counter is advanced before the calls, so script loading is started
                    // only once.
                    _loadState++;
                    Singleton<ScriptManager>.Instance.Init();
                    Singleton<ScriptManager>.Instance.StartLoadScript();
                    break;
                case 1:
                    if (Singleton<ScriptManager>.Instance.IsLoadFinish())
                    {
                        Singleton<ScriptManager>.Instance.CallFunction("Init");
                        _loadState++;
                    }
                    break;
                case 2:
                    _loadState++;
                    object totalNum;
                    Singleton<ScriptManager>.Instance.CallFunction("Preload", out totalNum);
                    // The Lua return value arrives as object and is converted to int; it becomes
                    // the denominator for progress.
                    _loadTotalNum = Convert.ToInt32(totalNum);
                    break;
                case 3:
                    object curNum;
                    Singleton<ScriptManager>.Instance.CallFunction("UpdatePreload", out curNum);
                    _loadCurNum = Convert.ToInt32(curNum);
                    // With total 40 and current 10 the bar shows 0.25. A total of 0 makes this
                    // 0f/0f for one frame, and the next check then advances because 0 >= 0.
                    Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent((float)_loadCurNum / (float)_loadTotalNum);

                    if (_loadCurNum >= _loadTotalNum)
                    {
                        _loadState++;
                    }
                    break;
                case 4:
                    // Step 4 is never advanced, so the request to change to Playing is made from
                    // this branch.
                    Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Playing);
                    break;
                default:
                    break;
            }
        }

        public override void StateQuit()
        {
            // 退出的时候把加载的优先级修改为低
            Application.backgroundLoadingPriority = ThreadPriority.Low;
        }
    }
}
