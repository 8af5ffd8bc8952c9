/*
 * First startup state; it picks a path to GetServerInfo. In ResRawMode it goes there at once; on a
 * first entry it resets the stored resource version, deletes the database rows and records AppDate
 * over several frames; otherwise it merges the database CRCs into AssetPathCache before moving on.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class FirstEnterState : GameStateBase
    {
        public FirstEnterState()
        {
        }

        public override void StateEnter()
        {
            Debug.Log("GameClient FirstEnterState Enter!");

            // Raw mode skips every resource database step, including the CRC merge.
            if (GameConfig.GetClientConfigBool("ResRawMode", false))
            {
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.GetServerInfo);
            }
            else if (Singleton<AppDelegate>.Instance.IsFirstEnterGame())
            {
                Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent(0f);
                // iOS with CustomResMode shows LoadingWords[10]; every other case shows entry 7.
                if (Application.platform == RuntimePlatform.IPhonePlayer && GameConfig.GetClientConfigBool("CustomResMode", false))
                {
                    Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[10]);
                }
                else
                {
                    Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[7]);
                }

                AppInterface.StartCoroutine(StartInitDB());
            }
            else
            {
                // Overlays CRCs of previously downloaded bundles on the built-in ones before any
                // version check.
                Singleton<AssetPathCache>.Instance.UpdateBundleCrcMap();
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.GetServerInfo);
            }
        }

        public override void StateUpdate()
        {
        }

        public override void StateQuit()
        {
        }

        /// <summary>
        /// Each yield puts the next step in a later frame, so the steps run one per frame after
        /// entry.
        /// </summary>
        IEnumerator StartInitDB()
        {
            yield return null;
            // With ResVersion at 0, CheckResState sees a mismatch unless the server version is
            // also 0, which leads to a fresh file list download.
            Singleton<UserRecord>.Instance.SetInt("ResVersion", 0);
            yield return null;
            // Clears downloaded bundle records, so paths fall back to the built-in file list.
            Singleton<AssetPathCache>.Instance.DropDB();
            yield return null;

            string cfgAppDate = GameConfig.GetClientConfig("AppDate", string.Empty);
            Singleton<UserRecord>.Instance.SetString("AppDate", cfgAppDate);
            yield return null;
            Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.GetServerInfo);
        }
    }
}
