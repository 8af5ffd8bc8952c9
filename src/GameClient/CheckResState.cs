/*
 * Startup state that decides whether resources need updating. If the UpdateResEnable setting is
 * off it goes straight to Loading; otherwise it asks ResDownloadMgr for the server's resource
 * version and polls each frame until that request finishes. A version equal to the stored
 * ResVersion leads to Loading, a different one to GetFileList, and a failed request also to
 * Loading.
 */
using UnityEngine;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class CheckResState : GameStateBase
    {
        public CheckResState()
        {
        }

        public override void StateEnter()
        {
            Debug.Log("GameClient CheckResState Enter!");
            // Defaults to false, so resource updating is skipped unless client config turns it on.
            if (!GameConfig.GetClientConfigBool("UpdateResEnable", false))
            {
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Loading);
            }
            else
            {
                Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent(0f);
                Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[4]);
                Singleton<ResDownloadMgr>.Instance.StartGetVersion();
            }
        }

        public override void StateUpdate()
        {
            if (Singleton<ResDownloadMgr>.Instance.IsGetVersionFinish)
            {
                if (Singleton<ResDownloadMgr>.Instance.IsGetVersionSuccess)
                {
                    int newVersion = Singleton<ResDownloadMgr>.Instance.NewVersion;
                    // Zero when no version has been stored yet, for example after FirstEnterState
                    // resets it.
                    int curVersion = Singleton<UserRecord>.Instance.GetInt("ResVersion", 0);

                    Debug.LogFormat("CheckVersion : {0} {1}", curVersion, newVersion);
                    // The stored version is passed to ResDownloadMgr whether or not an update
                    // follows.
                    Singleton<ResDownloadMgr>.Instance.SetCurVersion(curVersion);
                    if (curVersion == newVersion)
                    {
                        Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Loading);
                    }
                    else
                    {
                        Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.GetFileList);
                    }
                }
                else
                {
                    // A failed version request does not block startup; the game continues with the
                    // resources it already has.
                    Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Loading);
                }
            }
        }

        public override void StateQuit()
        {

        }
    }
}
