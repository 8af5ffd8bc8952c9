/*
 * Runs the resource download step. On enter it allows three concurrent downloads and starts
 * ResDownloadMgr with a priority from config, forced to 0 on Windows, and caches the total byte
 * length. Each frame it moves to Loading once the downloaded count reaches the total. Otherwise it
 * refreshes the MB text and progress bar whenever the byte count changes. On quit it sets the
 * download limit to 0.
 */
using SLua;
using UnityEngine;

namespace GameClient
{
    /// <summary>
    /// Update Resource State
    /// </summary>
    [DoNotToLua]
    public class UpdateResState : GameStateBase
    {
        private int _dataCurLength;
        private int _downloadTotalLength;

        public override void StateEnter()
        {
            Debug.Log("GameClient UpdateResState Enter!");

            Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent(0f);

            Singleton<ResDownloadMgr>.Instance.SetCoroutineNum(3);

            // Windows平台不需要下载优化
            int priority = GameConfig.GetClientConfigInt("DownloadPriority", 0);
            if (Application.platform==RuntimePlatform.WindowsPlayer || Application.platform==RuntimePlatform.WindowsEditor)
            {
                priority = 0;
            }

            Singleton<ResDownloadMgr>.Instance.StartDownload(priority);

            _dataCurLength = 0;
            _downloadTotalLength = Singleton<ResDownloadMgr>.Instance.DownloadTotalLength;
            // A total of 0 or less is raised to 1 so the percent division never divides by zero,
            // for example when nothing needs downloading.
            if (_downloadTotalLength <= 0)
            {
                _downloadTotalLength = 1;
            }
        }

        public override void StateUpdate()
        {
            if (Singleton<ResDownloadMgr>.Instance.DownloadCurNum >= Singleton<ResDownloadMgr>.Instance.DownloadTotalNum)
            {
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.Loading);
            }
            else
            {
                // The view is touched only when the byte count changed since the last frame.
                if (Singleton<ResDownloadMgr>.Instance.DataCurLength != _dataCurLength)
                {
                    _dataCurLength = Singleton<ResDownloadMgr>.Instance.DataCurLength;

                    if (Singleton<ResDownloadMgr>.Instance.DataCurLength <= _downloadTotalLength)
                    {
                        // 5,242,880 of 10,485,760 bytes shows 5.0 and 10.0 MB, and the bar reads
                        // 0.5.
                        string text = string.Format(GameConstants.LoadingWords[6], _dataCurLength / 1024f / 1024f, _downloadTotalLength / 1024f / 1024f);
                        Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(text);

                        float percent = _dataCurLength * 1f / _downloadTotalLength;
                        Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent(percent);
                    }
                    else
                    {
                        // Past the expected total, text index 11 replaces the MB figures and the
                        // bar keeps its last value.
                        Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[11]);
                    }
                }
            }
        }

        public override void StateQuit()
        {
            Singleton<ResDownloadMgr>.Instance.SetCoroutineNum(0);
        }
    }
}
