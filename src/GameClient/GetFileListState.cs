/*
 * Startup state that starts the file list download through ResDownloadMgr and polls it each frame,
 * moving to CompareFileList on success and to Loading on failure so startup continues.
 */
using UnityEngine;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class GetFileListState : GameStateBase
    {
        public GetFileListState()
        {
        }

        public override void StateEnter()
        {
            Debug.Log("GameClient GetFileListState Enter!");
            Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent(0f);
            Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[5]);
            Singleton<ResDownloadMgr>.Instance.StartGetFileList();
        }

        public override void StateUpdate()
        {
            if (Singleton<ResDownloadMgr>.Instance.IsGetFileListFinish)
            {
                if (Singleton<ResDownloadMgr>.Instance.IsGetFileListSuccess)
                {
                    Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.CompareFileList);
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
