// Stand-in for the cloud voice SDK and the voice service and microphone behind it: each request is
// answered on a later frame by a native message (a parser handle) that goes through
// CloudVoiceMsgBase.GetMsg, the event queue and EventListenerManager to the caller's callback.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace CloudVoiceIM
{
    public class CloudVoiceImSDK : MonoSingleton<CloudVoiceImSDK>
    {
        string _dir, _recPath, _recExt;
        float _recStart;
        // The service's answers, each with the frame it was asked on.
        readonly Queue<KeyValuePair<int, Action>> _answers = new Queue<KeyValuePair<int, Action>>();
        // Callbacks of requests awaiting their answer, first asked first answered, by message type.
        readonly Dictionary<Type, Queue<Action<object>>> _waits = new Dictionary<Type, Queue<Action<object>>>();

        public int Init(int context, uint appId, string path, bool isDebug)
        {
            CloudVoiceLogPrint.debug = isDebug;
            try
            {
                _dir = Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, path)).FullName;
                return 0;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return -1;
            }
        }

        public void Login(string info, string serverId, string[] wildCard, int readStatus, Callback<ImThirdLoginResp> cb)
        {
            if (_dir == null) Reply(ProtocolEnum.IM_THIRD_LOGIN_RESP, cb, 1u, "not initialised");
            else Reply(ProtocolEnum.IM_THIRD_LOGIN_RESP, cb, 0u, "login ok");
        }

        // speech is 0 here (no upload or recognition follows the stop); a new start restarts the recording.
        public void RecordStartRequest(string filePath, int speech, string ext)
        {
            _recPath = Path.Combine(_dir, string.IsNullOrEmpty(filePath) ? DateTime.Now.Ticks + ".amr" : filePath);
            _recExt = ext;
            _recStart = Time.time;
        }

        public void RecordStopRequest(Callback<ImRecordStopResp> stop, Callback<ImUploadFileResp> upload, Callback<ImSpeechStopResp> speech)
        {
            if (_recPath == null) return;
            uint ms = (uint)((Time.time - _recStart) * 1000);
            // The microphone's file: an AMR header and one silent 20 ms frame per 20 ms recorded.
            byte[] b = new byte[6 + ms / 20];
            for (int i = 6; i < b.Length; i++) b[i] = 0x7C;
            System.Text.Encoding.ASCII.GetBytes("#!AMR\n").CopyTo(b, 0);
            Directory.CreateDirectory(Path.GetDirectoryName(_recPath));
            File.WriteAllBytes(_recPath, b);
            Reply(ProtocolEnum.IM_RECORD_STOP_RESP, stop, ms, _recPath, _recExt);
            _recPath = null;
        }

        // Recognition answers "[name:duration ms]" for a recording; upload gives the file's URL.
        public void SpeechStartRequest(string filePath, string ext, Callback<ImSpeechStopResp> cb, int upload)
        {
            string f = Path.Combine(_dir, filePath);
            if (!File.Exists(f))
            {
                Reply(ProtocolEnum.IM_SPEECH_STOP_RESP, cb, 1u, "file not found: " + filePath, "", "", ext);
                return;
            }
            long ms = Math.Max(0, new FileInfo(f).Length - 6) * 20;
            Reply(ProtocolEnum.IM_SPEECH_STOP_RESP, cb, 0u, "", $"[{Path.GetFileNameWithoutExtension(f)}:{ms} ms]",
                upload != 0 ? new Uri(f).AbsoluteUri : "", ext);
        }

        // Nothing is heard: a play finishes once its url (if given) is read or its file found, so stopping has
        // nothing left to stop; a failed url or a missing file answers result 1 with the reason.
        public void RecordStartPlayRequest(string filePath, string url, string ext, Callback<ImRecordFinishPlayResp> cb)
        {
            if (!string.IsNullOrEmpty(url)) { StartCoroutine(PlayUrl(url, ext, cb)); return; }
            bool found = File.Exists(Path.Combine(_dir, filePath));
            Reply(ProtocolEnum.IM_RECORD_FINISHPLAY_RESP, cb, found ? 0u : 1u, found ? "play finished" : "file not found: " + filePath, ext);
        }

        IEnumerator PlayUrl(string url, string ext, Callback<ImRecordFinishPlayResp> cb)
        {
            var www = new WWW(url);
            yield return www;
            Reply(ProtocolEnum.IM_RECORD_FINISHPLAY_RESP, cb, www.error == null ? 0u : 1u, www.error ?? "play finished", ext);
        }

        public void RecordStopPlayRequest()
        {
            CloudVoiceLogPrint.DebugLog("CloudVoiceImSDK", "RecordStopPlayRequest");
        }

        void Reply<T>(ProtocolEnum p, Callback<T> cb, params object[] fields)
        {
            if (!_waits.TryGetValue(typeof(T), out var q)) _waits[typeof(T)] = q = new Queue<Action<object>>();
            q.Enqueue(m => cb((T)m));
            EventListenerManager.RemoveListener(p, OnMessage); // keeps exactly one OnMessage listener
            EventListenerManager.AddListener(p, OnMessage);
            _answers.Enqueue(new KeyValuePair<int, Action>(Time.frameCount, () =>
            {
                uint parser = CloudVoiceImInterface.parser_new(fields);
                CloudVoiceMsgBase.GetMsg((uint)p, parser);
                CloudVoiceImInterface.parser_destroy(parser);
            }));
        }

        void OnMessage(object msg)
        {
            if (_waits.TryGetValue(msg.GetType(), out var q) && q.Count > 0) q.Dequeue()(msg);
        }

        void Update()
        {
            while (_answers.Count > 0 && _answers.Peek().Key < Time.frameCount) _answers.Dequeue().Value();
            while (CloudVoiceImInterface.eventQueue.Count > 0)
            {
                InvokeEventClass e = CloudVoiceImInterface.eventQueue.Dequeue();
                CloudVoiceLogPrint.DebugLog("CloudVoiceImSDK", e.protocol.ToString());
                EventListenerManager.Invoke(e.protocol, e.msg);
            }
        }
    }
}
