/*
 * Startup state that compares file lists through ResDownloadMgr and decides whether to download.
 * When nothing at priority 0 needs downloading, it stores the new version as ResVersion and goes
 * to Loading. Otherwise it checks the size for the configured priority and moves to UpdateRes,
 * after asking the player first when not on a local network. A failed comparison, or nothing to
 * fetch at the configured priority, leads to Loading.
 */
using UnityEngine;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class CompareFileListState : GameStateBase
    {
        public CompareFileListState()
        {
        }

        public override void StateEnter()
        {
            Debug.Log("GameClient CompareFileListState Enter!");
            Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent(0f);
            Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[8]);
            Singleton<ResDownloadMgr>.Instance.StartCompareFileList();
        }

        public override void StateUpdate()
        {
            if (Singleton<ResDownloadMgr>.Instance.IsCompareFileListFinish)
            {
                if (Singleton<ResDownloadMgr>.Instance.IsCompareFileListSuccess)
                {
                    // A length of 0 at priority 0 means every file is current.
                    int length = Singleton<ResDownloadMgr>.Instance.GetDownloadLengthByPriority(0);
                    if (length == 0)
                    {
                        // The version is stored only here, so a run that downloads nothing at the
                        // configured priority compares again on the next launch.
                        Singleton<UserRecord>.Instance.SetInt("ResVersion", Singleton<ResDownloadMgr>.Instance.NewVersion);
                        Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Loading);
                    }
                    else
                    {
                        // Priority comes from client config, defaulting to 0.
                        int priority = GameConfig.GetClientConfigInt("DownloadPriority", 0);
                        int needLength = Singleton<ResDownloadMgr>.Instance.GetDownloadLengthByPriority(priority);
                        if (needLength > 0)
                        {
                            // Only a local-network connection skips the prompt; a carrier
                            // connection or no connection shows it.
                            if (UnityEngine.Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
                            {
                                // The length is divided by 1024 twice for the M figure: 3145728
                                // shows as 3.00 with the N2 format of entry 9.
                                string str = string.Format(GameConstants.LoadingWords[9], needLength / 1024f / 1024f);
                                Singleton<InitModule>.Instance.InitLoadingView.ShowDownloadTips(str,
                                    () => {
                                        // Confirming continues to the download; cancelling quits
                                        // the application.
                                        Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.UpdateRes);
                                    },
                                    () => {
                                        Application.Quit();
                                    });
                            }
                            else
                            {
                                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.UpdateRes);
                            }
                        }
                        else
                        {
                            Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Loading);
                        }
                    }
                }
                else
                {
                    Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Loading);
                }
            }
        }

        public override void StateQuit()
        {
        }
    }
}
