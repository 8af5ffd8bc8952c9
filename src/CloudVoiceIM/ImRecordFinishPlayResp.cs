/*
 * Reads a finish-play response from a native parser handle, with field 1 as an unsigned result and
 * fields 2 and 3 as strings, then queues itself on the shared event queue as
 * IM_RECORD_FINISHPLAY_RESP and logs the values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

using UnityEngine.Networking;

namespace CloudVoiceIM
{
    public class ImRecordFinishPlayResp : CloudVoiceMsgBase
    {
        public uint result = 0;
        public string describe = null;
        public string ext = null;
        public ImRecordFinishPlayResp(System.Object Parser)
        {
            // Parser must hold a boxed uint or this unbox throws.
            uint uParser = (uint)Parser;

            result = CloudVoiceImInterface.parser_get_uint32(uParser, 1, 0);
            describe = CloudVoiceImInterface.IntPtrToString(CloudVoiceImInterface.parser_get_string(uParser, 2, 0), false);
            ext = CloudVoiceImInterface.IntPtrToString(CloudVoiceImInterface.parser_get_string(uParser, 3, 0), false);
            CloudVoiceImInterface.eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_FINISHPLAY_RESP, this));
            CloudVoiceLogPrint.DebugLog("ImRecordFinishPlayResp", $"result:{result},describe:{describe},ext:{ext}");
        }
    }
}
