/*
 * Wraps the cloud voice SDK for the game. Start binds the SDK instance and marks the manager
 * running, then Init and Login must succeed in that order; record, play and speech requests do
 * nothing until all three flags are set. Results that Lua needs are formatted as pipe-separated
 * strings in SDK callbacks and pushed onto a locked queue, and Update takes at most one entry per
 * call and passes it to the Lua function CloudVoiceCallback. Stop clears pending entries and turns
 * Update and the requests into no-ops until Start runs again.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

using CloudVoiceIM;

namespace GameClient
{
    [SLua.DoNotToLua]
	struct LuaCallback
	{
        public LuaCallbackType callbackType;
        public string paramList;

        public LuaCallback(LuaCallbackType _callbacktype, string _paramlist)
        {
            this.callbackType = _callbacktype;
            this.paramList = _paramlist;
        }

        /// <summary>
        /// Unknown marks "no entry" and Update skips it, so a real callback must never use Unknown.
        /// </summary>
        public static LuaCallback EmptyCallback = new LuaCallback(LuaCallbackType.Unknown, null);
    }

	public class VoiceManager:Singleton<VoiceManager>
	{
        public static VoiceManager GetInstance()
        {
            return Singleton<VoiceManager>.Instance;
        }

        private CloudVoiceImSDK _cloudVoiceSdk;

        private bool _initSuccess = false;
        private bool _loginSuccess = false;
        private bool _isRunning = false;

        private static string[] WildCard = new string[2] {"0x001","0x002"};

        /// <summary>
        /// Filled by AddLuaCallback from SDK callbacks and drained by Update and Stop, always under
        /// _callbackQueueLock.
        /// </summary>
        Queue<LuaCallback> _callbackQueue = new Queue<LuaCallback>();

        readonly object _callbackQueueLock = new object();

        public bool IsInitSuccess()
        {
            return _initSuccess;
        }

        public bool IsLoginSuccess()
        {
            return _loginSuccess;
        }

        public VoiceManager()
        {
            
        }

        [SLua.DoNotToLua]
        public void Start()
        {
            _cloudVoiceSdk = CloudVoiceImSDK.instance;

            if (_isRunning == false)
            {
                _isRunning = true;
            }
        }
		
		[SLua.DoNotToLua]
        public void Update()
        {
            if (_isRunning == false)
            {
                return;
            }

            // If the lock is busy, this call skips the queue and the entry waits for a later
            // Update instead of blocking.
            LuaCallback obj = LuaCallback.EmptyCallback;

            //尽量减少锁等候的代价，使用线程锁，如果一下没拿到就退出
            if(Monitor.TryEnter(_callbackQueueLock))
            {
                if (_callbackQueue.Count > 0)
                {
                    obj = _callbackQueue.Dequeue();
                }

                Monitor.Exit(_callbackQueueLock);
            }

            // Only one entry is handled per call, so a burst of three results takes three Update
            // calls to reach Lua.
            if (obj.callbackType != LuaCallbackType.Unknown)
            {
                ProcessLuaCallback(obj);
            }
        }

        [SLua.DoNotToLua]
		public void Stop()
		{
			if (_isRunning)
			{
                // Only entries queued so far are dropped. AddLuaCallback does not check
                // _isRunning, so results arriving after Stop are still queued and are delivered
                // after the next Start.
                lock (_callbackQueueLock)
                {
                    _callbackQueue.Clear();
                }
                _isRunning = false;
			}
		}

        public void Init(int appId, string path, bool isDebug)
        {
            if (_isRunning == false)
            {
                return;
            }

            // A return of 0 counts as success; any other value leaves _initSuccess false, which
            // blocks Login.
            if (_cloudVoiceSdk.Init(0, (uint)appId, path, isDebug) == 0)
            {
                Debug.LogFormat("CloudVoiceImSDK.instance.Init success");
                _initSuccess = true;
            }
            else
            {
                Debug.LogFormat("CloudVoiceImSDK.instance.Init fail");
                _initSuccess = false;
            }
        }

        public void Login(string uid, string name, string serverId)
        {
            if (_isRunning == false || _initSuccess == false)
            {
                return;
            }

            // Doubled braces are literal braces, so name A and uid 7 give
            // {"nickname":"A","uid":"7"}.
            string info = string.Format("{{\"nickname\":\"{0}\",\"uid\":\"{1}\"}}", name, uid);
            // _loginSuccess changes only when the SDK invokes this callback; until it reports
            // result 0, record, play and speech requests are ignored.
            _cloudVoiceSdk.Login(info, serverId, VoiceManager.WildCard, 0, (ImThirdLoginResp data) => {
                Debug.LogFormat("CloudVoiceImSDK.instance.Login: {0} {1}", data.result, data.msg);

                if (data.result == 0)
                {
                    _loginSuccess = true;
                }
                else
                {
                    _loginSuccess = false;
                }
            });
        }

        public bool StartRecord(string savePath, string ext)
        {
            Debug.LogFormat("VoiceManager:StartRecord {0} {1}", savePath, ext);

            if (_isRunning == false || _initSuccess == false || _loginSuccess == false)
            {
                return false;
            }

            // True means only that the request was issued, not that recording started.
            _cloudVoiceSdk.RecordStartRequest(savePath, 0, ext);

            return true;
        }

		public void StopRecord()
		{
			Debug.LogFormat("VoiceManager:StopRecord");

            if (_isRunning == false || _initSuccess == false || _loginSuccess == false)
            {
                return;
            }

            _cloudVoiceSdk.RecordStopRequest((ImRecordStopResp data) => {

                // paramList starts with the callback type, so it looks like "1|path|time|ext". The
                // upload and speech results below are ignored.
                AddLuaCallback(LuaCallbackType.StopRecord, $"{(int)LuaCallbackType.StopRecord}|{data.strfilepath}|{data.time}|{data.ext}");

            }, (ImUploadFileResp data) => {

            }, (ImSpeechStopResp data) => {

            });
        }

        public void PlayFromUrl(string url)
        {
            Debug.LogFormat("VoiceManager:PlayFromUrl {0}", url);

            if (_isRunning == false || _initSuccess == false || _loginSuccess == false)
            {
                return;
            }

            // The finish result is only logged and never reaches the Lua queue.
            _cloudVoiceSdk.RecordStartPlayRequest(string.Empty, url, string.Empty, (ImRecordFinishPlayResp data) => {
                Debug.LogFormat("CloudVoiceImSDK.instance.PlayFromUrl: {0}", data.result);
            });
        }

        public void StopPlay()
        {
            Debug.LogFormat("VoiceManager:StopPlay");

            if (_isRunning == false || _initSuccess == false || _loginSuccess == false)
            {
                return;
            }

            _cloudVoiceSdk.RecordStopPlayRequest();
        }

        public void SpeechVoice(string path, bool isUpload, string ext)
        {
            Debug.LogFormat("VoiceManager:SpeechVoice {0} {1} {2}", path, isUpload, ext);

            if (_isRunning == false || _initSuccess == false || _loginSuccess == false)
            {
                return;
            }

            CloudVoiceImSDK.instance.SpeechStartRequest(path, ext, (ImSpeechStopResp data) => {
                if (data.result == 0)
                {
                    // Success strings look like N|1|text|url|ext and failures like N|0|msg|ext,
                    // where N is the SpeechVoice value, so Lua must check the second field before
                    // reading the rest.
                    string paramlist = $"{(int)LuaCallbackType.SpeechVoice}|1|{data.text}|{data.url}|{data.ext}";
                    AddLuaCallback(LuaCallbackType.SpeechVoice, paramlist);
                }
                else
                {
                    string paramlist = $"{(int)LuaCallbackType.SpeechVoice}|0|{data.msg}|{data.ext}";
                    AddLuaCallback(LuaCallbackType.SpeechVoice, paramlist);
                }
            }, isUpload ? 1 : 0);
        }

		void AddLuaCallback(LuaCallbackType _callbacktype, string _paramlist)
		{
			LuaCallback luacallback = LuaCallback.EmptyCallback;
			luacallback.callbackType = _callbacktype;
			luacallback.paramList = _paramlist;

			//尽量减少锁等候的代价，使用线程锁
			Monitor.Enter(_callbackQueueLock);
			// Unlike Update's TryEnter, Monitor.Enter waits for the lock, so a result is not
			// dropped because of lock contention.
			_callbackQueue.Enqueue(luacallback);
			Monitor.Exit(_callbackQueueLock);
		}

		void ProcessLuaCallback(LuaCallback callback)
		{
			// Both known types go to the same Lua function, and Lua tells them apart by the type
			// number at the start of paramList; other types are discarded.
			switch (callback.callbackType)
			{
			case LuaCallbackType.StopRecord:
				ScriptManager.Instance.CallFunction("CloudVoiceCallback", callback.paramList);
				break;
			case LuaCallbackType.SpeechVoice:
                ScriptManager.Instance.CallFunction("CloudVoiceCallback", callback.paramList);
                break;
			default:
				{
				}
				break;
			}
		}
    }
}
