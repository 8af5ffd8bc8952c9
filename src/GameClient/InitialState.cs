/*
 * Runs the first client state. On enter it opens the user record database and, unless ResRawMode
 * is set, builds the asset file list and, when UpdateResEnable is set, the asset database. It then
 * starts a coroutine that preloads startup resources, and on iOS it may query a remote endpoint
 * about the app version. StateUpdate waits for two flags: _loadFinish, set at the end of the
 * preload coroutine, and _getVersion, which is cleared only when the iOS request is sent and set
 * again by either HTTP callback. Once both hold, it opens the loading view and switches to
 * FirstEnter. The HTTP answer ends up in the CustomResMode client config value.
 */
using UnityEngine;
using SLua;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace GameClient
{
    [DoNotToLua]
    public class InitialState : GameStateBase
    {
        private static readonly string FirstUrl = "http://game-manager.example/wx/api_first.php";

        /// <summary>
        /// Set to true only as the last step of PreloadAsset, so it gates StateUpdate on every
        /// startup load having finished.
        /// </summary>
        private bool _loadFinish;
        /// <summary>
        /// False only while the iOS version request is in flight.
        /// </summary>
        private bool _getVersion;

        public InitialState()
        {
            
        }

        public override void StateEnter()
        {
            Debug.Log("GameClient InitialState Enter!");

            // Starts true so that platforms other than iOS, and iOS with CustomResMode already
            // set, never wait for a reply.
            _getVersion = true;
            _loadFinish = false;

            Singleton<UserRecord>.Instance.InitDB();

            if (!GameConfig.GetClientConfigBool("ResRawMode", false))
            {
                Singleton<AssetPathCache>.Instance.InitFileList();

                if (GameConfig.GetClientConfigBool("UpdateResEnable", false))
                {
                    Singleton<AssetPathCache>.Instance.InitDB();
                }
            }

            AppInterface.StartCoroutine(PreloadAsset());

            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                RequestIOSVersion();
            }
        }

        public override void StateUpdate()
        {
            if (!_loadFinish)
            {
                return;
            }

            if (!_getVersion)
            {
                return;
            }

            // Checking _isOpen keeps this block from running again on later frames once the view
            // is open.
            if (!Singleton<InitModule>.Instance.InitLoadingView._isOpen)
            {
                Singleton<InitModule>.Instance.InitLoadingView.OpenView();

                // 通知android unity加载完成
                GameTool.CallAndroidFunc("OnUnityEngineLoaded");

                // iOS不显示进度条和进度文本
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Singleton<InitModule>.Instance.InitLoadingView.ShowLoadingBar(false);
                    Singleton<InitModule>.Instance.InitLoadingView.ShowLoadingText(false);
                }
                    
                Singleton<GameStateMachine>.Instance.ChangeState(GameStateID.FirstEnter);
            }
        }

        public override void StateQuit()
        {
            Singleton<InitModule>.Instance.InitView.CloseView();
        }

        private IEnumerator PreloadAsset()
        {
            // Loads run one after another in this order; the font and atlas are read from
            // "default.ab" only after all three yields finish.
            yield return Singleton<InitModule>.Instance.LoadDefaultRes();

            yield return Singleton<InitModule>.Instance.LoadInitRes();

            yield return Singleton<InitModule>.Instance.InitLoadingView.LoadTexture();

            GameConfig.DefaultFont = Singleton<AssetManager>.Instance.GetAssetObjWithType<Font>("default.ab", "default");

            UIAtlasDesc desc = Singleton<AssetManager>.Instance.GetAssetObjWithType<UIAtlasDesc>("default.ab", "ui_atlas_desc");
            // A missing atlas leaves GameConfig.DefaultSprite unchanged and only logs a warning.
            if (desc != null)
            {
                GameConfig.DefaultSprite = desc.GetSprite("empty");
            }
            else
            {
                Debug.LogWarning("InitialState: Can not find Default Sprite!");
            }

            _loadFinish = true;
        }

        private void RequestIOSVersion()
        {
            // 请求ios安装渠道
            if (!GameConfig.GetClientConfigBool("CustomResMode", false))
            {
                _getVersion = false;

                string channel = "channel=" + GameConfig.GetClientConfig(GameConstants.DitchIDKey, string.Empty);
                string time = "time=" + GameTool.GetTimeStamp();
                // The hashed text is the channel and time parts joined by "&" with GameTool's key
                // appended directly; for channel "channel=7" and time "time=100" it is
                // "channel=7&time=100" followed by the key.
                string ticket = "ticket=" + GameTool.GetMD5(string.Format("{0}&{1}{2}", channel, time, GameTool.HttpSecretKey));

                string url = string.Format("{0}?{1}&{2}&{3}", FirstUrl, channel, time, ticket);

                // Both callbacks set _getVersion back to true, so StateUpdate resumes whichever
                // way the request ends.
                HttpRequest.CreateGetRequest(url, OnHttpGetSuccess, OnHttpGetFail);
            }
        }

        private void OnHttpGetSuccess(byte[] data)
        {
            _getVersion = true;

            // The decoded string is only logged; parsing works on the raw bytes.
            string jsonStr = Encoding.Default.GetString(data);
            Debug.Log("OnHttpGetSuccess " + jsonStr);

            Dictionary<string, string> jsonData = new Dictionary<string, string>();
            // On a parse failure the method returns after logging, leaving CustomResMode
            // unchanged; _getVersion was already set above.
            if (!JsonConverter.ParseJson(data, ref jsonData))
            {
                Debug.LogError("GetServerInfoState: Parse ServerConfig Error!");
                return;
            }

            string value;
            // Only info "1" with a data value equal to AppVersion sets CustomResMode to "true".
            // info "1" without data gives "false", and any other info goes through the failure
            // path, which also writes "false".
            if (jsonData.TryGetValue("info", out value) && value == "1")
            {
                if (jsonData.TryGetValue("data", out value))
                {
                    // 版本相同不更新
                    string appVersion = GameConfig.GetClientConfig("AppVersion", string.Empty);
                    GameConfig.SetClientConfig("CustomResMode", appVersion == value ? "true" : "false");
                }
                else
                {
                    GameConfig.SetClientConfig("CustomResMode", "false");
                }
            }
            else
            {
                OnHttpGetFail(null);
            }
        }

        private void OnHttpGetFail(string msg)
        {
            _getVersion = true;
            GameConfig.SetClientConfig("CustomResMode", "false");
        }
    }
}
