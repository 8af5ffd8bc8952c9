// Stand-in for the cloud voice SDK's messages: each reads the fields the game uses from a native parser
// handle and queues itself for dispatch, as ImRecordFinishPlayResp does.
using static CloudVoiceIM.CloudVoiceImInterface;

namespace CloudVoiceIM
{
    public class ImThirdLoginResp : CloudVoiceMsgBase
    {
        public uint result; public string msg;
        public ImThirdLoginResp(object Parser)
        {
            uint p = (uint)Parser;
            result = parser_get_uint32(p, 1, 0); msg = parser_string(p, 2);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_THIRD_LOGIN_RESP, this));
        }
    }

    public class ImRecordStopResp : CloudVoiceMsgBase
    {
        public uint time; public string strfilepath, ext;
        public ImRecordStopResp(object Parser)
        {
            uint p = (uint)Parser;
            time = parser_get_uint32(p, 1, 0); strfilepath = parser_string(p, 2); ext = parser_string(p, 3);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_STOP_RESP, this));
        }
    }

    public class ImSpeechStopResp : CloudVoiceMsgBase
    {
        public uint result; public string msg, text, url, ext;
        public ImSpeechStopResp(object Parser)
        {
            uint p = (uint)Parser;
            result = parser_get_uint32(p, 1, 0); msg = parser_string(p, 2); text = parser_string(p, 3);
            url = parser_string(p, 4); ext = parser_string(p, 5);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_SPEECH_STOP_RESP, this));
        }
    }

    public class ImRecordVolumeNotify : CloudVoiceMsgBase
    {
        public ImRecordVolumeNotify(object Parser) => eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_VOLUME_NOTIFY, this));
    }

    public class ImReconnectionNotify : CloudVoiceMsgBase
    {
        public ImReconnectionNotify(object Parser) => eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECONNECTION_NOTIFY, this));
    }

    public class ImUploadFileResp : CloudVoiceMsgBase
    {
        public ImUploadFileResp(object Parser) => eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_UPLOAD_FILE_RESP, this));
    }

    public class ImDownLoadFileResp : CloudVoiceMsgBase
    {
        public ImDownLoadFileResp(object Parser) => eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_DOWNLOAD_FILE_RESP, this));
    }

    public class ImPlayPercentNotify : CloudVoiceMsgBase
    {
        public ImPlayPercentNotify(object Parser) => eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_PLAY_PERCENT_NOTIFY, this));
    }

    public class ImGetThirdBindInfoResp : CloudVoiceMsgBase
    {
        public ImGetThirdBindInfoResp(object Parser) => eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_GET_THIRDBINDINFO_RESP, this));
    }

    public class ImChannelLoginResp : CloudVoiceMsgBase
    {
        public ImChannelLoginResp(object Parser) => eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_LOGIN_RESP, this));
    }

    public class ImTextToVoiceResp : CloudVoiceMsgBase
    {
        public ImTextToVoiceResp(object Parser) => eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_TEXT_TO_VOICE_RESP, this));
    }
}
