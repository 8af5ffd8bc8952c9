/*
 * A Unity component that stays alive across scene loads and passes each engine lifecycle callback
 * (start, per-frame update, destroy, pause, focus, quit) on to the AppDelegate singleton. Before
 * the delegate starts, it publishes its own coroutine and AddComponent methods through
 * AppInterface. It also turns string messages from native code into SdkHelper events, passing the
 * text after '#' as a named parameter, or quits the application.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameClient
{
    public class GameClient : MonoBehaviour
    {
        // Use this for initialization
        void Awake()
        {
            // Keeps this component's object alive when scenes change; otherwise a scene load would
            // destroy it, fire OnDestroy and end the forwarding.
            DontDestroyOnLoad(this);
        }

        void Start()
        {
            // Runs first so AppInterface already holds this component's methods when
            // AppDelegate.Start runs.
            InitInterface();
            Singleton<AppDelegate>.Instance.Start();
        }

        // Update is called once per frame
        void Update()
        {
            // Drives AppDelegate's per-frame work from Unity's frame loop.
            Singleton<AppDelegate>.Instance.Update();
        }

        void OnDestroy()
        {
            Singleton<AppDelegate>.Instance.Destroy();
        }

        void OnApplicationPause(bool pause)
        {
            Singleton<AppDelegate>.Instance.OnPause(pause);
        }

        void OnApplicationFocus(bool focus)
        {
            Singleton<AppDelegate>.Instance.OnFocus(focus);
        }

        void OnApplicationQuit()
        {
            Singleton<AppDelegate>.Instance.OnQuit();
        }

        void InitInterface()
        {
            // These method groups are bound to this instance, so coroutines started through
            // AppInterface run on this persistent object and stop if it is destroyed.
            AppInterface.StartCoroutine = StartCoroutine;
            AppInterface.StopCoroutine = StopCoroutine;
            // New components are added to this same persistent game object.
            AppInterface.AddComponent = gameObject.AddComponent;
        }

        /// <summary>
        /// Prefixed messages carry a payload after the first '#', for example "AuthSuccess#x1"
        /// gives code "x1", while exact-match names carry none; a message matching no branch is
        /// ignored.
        /// </summary>
        void OnNativeMessage(string msg)
        {
            if (msg.StartsWith("LoginSuccess"))
            {
                // With no '#', IndexOf returns -1 and Substring(0) yields the whole message, so a
                // bare "LoginSuccess" passes account "LoginSuccess".
                string account = msg.Substring(msg.IndexOf("#") + 1);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("account", account);
                Singleton<SdkHelper>.Instance.OnSdkEvent("LoginSuccess", param);
            }
            else if (msg == "LoginFail")
            {
                Singleton<SdkHelper>.Instance.OnSdkEvent("LoginFail", null);
            }
            else if (msg.StartsWith("AuthSuccess"))
            {
                string code = msg.Substring(msg.IndexOf("#") + 1);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("code", code);
                Singleton<SdkHelper>.Instance.OnSdkEvent("AuthSuccess", param);
            }
            else if (msg == "AuthFail")
            {
                Singleton<SdkHelper>.Instance.OnSdkEvent("AuthFail", null);
            }
            else if (msg.StartsWith("SyncDitchID"))
            {
                string ditchID = msg.Substring(msg.IndexOf("#") + 1);
                // Unlike the other branches, this one stores the value through SetDitchID instead
                // of raising an SDK event.
                Singleton<SdkHelper>.Instance.SetDitchID(ditchID);
            }
            else if (msg == "SwitchAccount")
            {
                Singleton<SdkHelper>.Instance.OnSdkEvent("SwitchAccount", null);
            }
            else if (msg == "LogoutSuccess")
            {
                Singleton<SdkHelper>.Instance.OnSdkEvent("LogoutSuccess", null);
            }
            else if (msg == "LogoutFail")
            {
                Singleton<SdkHelper>.Instance.OnSdkEvent("LogoutFail", null);
            }
            else if (msg == "QuitGame")
            {
                // Quits directly without going through SdkHelper; AppDelegate is told through
                // OnApplicationQuit above.
                Application.Quit();
            }
            else if (msg.StartsWith("PhotoGraph"))
            {
                string url = msg.Substring(msg.IndexOf("#") + 1);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("path", url);
                Singleton<SdkHelper>.Instance.OnSdkEvent("PhotoGraph", param);
            }
            else if (msg.StartsWith("AntiSign"))
            {
                string anti = msg.Substring(msg.IndexOf("#") + 1);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("anti", anti);
                Singleton<SdkHelper>.Instance.OnSdkEvent("AntiSign", param);
            }
            else if (msg.StartsWith("PayLimit"))
            {
                // The limit is passed on as raw text and is not parsed here.
                string bPay = msg.Substring(msg.IndexOf("#") + 1);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("limit", bPay);
                Singleton<SdkHelper>.Instance.OnSdkEvent("PayLimit", param);
            }
            else if (msg.StartsWith("WebusStatus"))
            {
                string wstatus = msg.Substring(msg.IndexOf("#") + 1);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("status", wstatus);
                Singleton<SdkHelper>.Instance.OnSdkEvent("WebusStatus", param);
            }
            else if (msg.StartsWith("WebusNewMsg"))
            {
                string wnmsg = msg.Substring(msg.IndexOf("#") + 1);

                Dictionary<string, string> param = new Dictionary<string, string>();
                param.Add("wnmsg", wnmsg);
                Singleton<SdkHelper>.Instance.OnSdkEvent("WebusNewMsg", param);
            }
        }
    }
}
