/*
 * Startup state that fetches server settings. Each frame it first waits for the SDK to report a
 * channel id and copies it into client config; then it sends one signed GET request to the root
 * URL. A response with info equal to "1" replaces the server config and moves to CheckRes; any
 * failure shows a message box whose OK button re-enters this state to try again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

using Debug = UnityEngine.Debug;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public class GetServerInfoState : GameStateBase
    {
        /// <summary>
        /// Set once the request is sent; it is cleared only by StateEnter, so at most one request
        /// is in flight per visit.
        /// </summary>
        private bool _isRequest = false;
        /// <summary>
        /// Set by the success callback; the next StateUpdate changes to CheckRes.
        /// </summary>
        private bool _isFinish = false;
        private bool _isDitchIDSynced = false;
        public GetServerInfoState()
        {
        }

        public override void StateEnter()
        {
            Debug.Log("GameClient GetServerInfoState Enter!");
            Singleton<InitModule>.Instance.InitLoadingView.SetLoadingPercent(0f);
            Singleton<InitModule>.Instance.InitLoadingView.SetLoadingText(GameConstants.LoadingWords[1]);
            _isRequest = false;
            _isFinish = false;
            _isDitchIDSynced = false;
        }

        public override void StateUpdate()
        {
            // Polls every frame until the SDK returns a non-null channel id; no request is sent
            // before that.
            if (!_isDitchIDSynced)
            {
                // 同步渠道ID
                if (Singleton<SdkHelper>.Instance.GetDitchID() != null)
                {
                    _isDitchIDSynced = true;
                    GameConfig.SetClientConfig(GameConstants.DitchIDKey, Singleton<SdkHelper>.Instance.GetDitchID());
                }
            }
            else {
                if (_isRequest == false)
                {
                    _isRequest = true;
                    string ditchID = GameConfig.GetClientConfig(GameConstants.DitchIDKey, string.Empty);
                    string rootUrl = GameConfig.GetRootUrl();
                    // The failure path runs without sending anything, and _isRequest stays true,
                    // so nothing more happens until OK is pressed.
                    if (ditchID == string.Empty || rootUrl == string.Empty)
                    {
                        Debug.LogError("GetServerInfo Error: DitchID Or RootUrl is Null!");
                        OnHttpGetFail("Config Error");
                        return;
                    }
                    string channel = "channel=" + ditchID;
                    string time = "time=" + GameTool.GetTimeStamp();
                    string version = "ios_version=" + GameConfig.GetClientConfig("AppVersion", string.Empty);
                    // The signature is the MD5 of "channel=<id>&time=<stamp>" followed by the
                    // secret key; the server receives the channel, time and this hash.
                    string ticket = "ticket=" + GameTool.GetMD5(string.Format("{0}&{1}{2}", channel, time, GameTool.HttpSecretKey));
                    string url = string.Format("{0}?{1}&{2}&{3}", rootUrl, channel, time, ticket);
                    Debug.LogFormat("Root Url: {0}", url);
                    HttpRequest.CreateGetRequest(url, OnHttpGetSuccess, OnHttpGetFail);
                }
                if (_isFinish)
                {
                    Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.CheckRes);
                }
            }
            
        }

        public override void StateQuit()
        {
            // Also runs when the retry re-enters this state, since ChangeState quits the current
            // state first.
            Singleton<InitModule>.Instance.InitView.CloseView();
        }

        public void OnHttpGetSuccess(byte[] data)
        {
            // Decoded only for the log; parsing works on the raw bytes.
            string jsonStr = Encoding.Default.GetString(data);
            Debug.Log("OnHttpGetSuccess " + jsonStr);
            Dictionary<string, string> dataDic = new Dictionary<string, string>();
            if (!JsonConverter.ParseJson(data, ref dataDic))
            {
                Debug.LogError("GetServerInfoState: Parse ServerConfig Error!");
                OnHttpGetFail("Parse Error");
                return;
            }
            string info;
            // Anything but the string "1" counts as a failure, including a missing key.
            if (dataDic.TryGetValue("info", out info) && info == "1")
            {
                // Old server settings are dropped first, so keys absent from this response do not
                // survive; every pair, including info, is stored.
                GameConfig.ClearServerConfig();
                foreach (KeyValuePair<string, string> kv in dataDic)
                {
                    GameConfig.AddServerConfig(kv.Key, kv.Value);
                }
                _isFinish = true;
            }
            else
            {
                OnHttpGetFail("Info Error");
            }
        }

        public void OnHttpGetFail(string msg)
        {
            InitMsgBox msgBox = Singleton<InitModule>.Instance.ShowMsgBox();
            msgBox.SetTitle(GameConstants.LoadingWords[2]);
            msgBox.SetContent(GameConstants.LoadingWords[3]);
            // Re-entering resets all three flags in StateEnter, which causes a new request on a
            // later frame.
            msgBox.SetOKCallback((x, y) => {
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.GetServerInfo);
                msgBox.CloseView();
            });
        }
    }
}
