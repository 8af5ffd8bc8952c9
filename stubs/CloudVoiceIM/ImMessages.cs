// Stand-in for the cloud voice SDK's messages: each reads its fields from a native parser handle and
// queues itself for dispatch, as ImRecordFinishPlayResp does.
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
        public uint volume; public string ext;
        public ImRecordVolumeNotify(object Parser)
        {
            uint p = (uint)Parser;
            volume = parser_get_uint32(p, 1, 0); ext = parser_string(p, 2);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECORD_VOLUME_NOTIFY, this));
        }
    }

    public class ImReconnectionNotify : CloudVoiceMsgBase
    {
        public uint userid;
        public ImReconnectionNotify(object Parser)
        {
            userid = parser_get_uint32((uint)Parser, 1, 0);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_RECONNECTION_NOTIFY, this));
        }
    }

    public class ImUploadFileResp : CloudVoiceMsgBase
    {
        public uint result; public string msg, fileurl;
        public ImUploadFileResp(object Parser)
        {
            uint p = (uint)Parser;
            result = parser_get_uint32(p, 1, 0); msg = parser_string(p, 2); fileurl = parser_string(p, 3);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_UPLOAD_FILE_RESP, this));
        }
    }

    public class ImDownLoadFileResp : CloudVoiceMsgBase
    {
        public uint result; public string msg, filename;
        public ImDownLoadFileResp(object Parser)
        {
            uint p = (uint)Parser;
            result = parser_get_uint32(p, 1, 0); msg = parser_string(p, 2); filename = parser_string(p, 3);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_DOWNLOAD_FILE_RESP, this));
        }
    }

    public class ImPlayPercentNotify : CloudVoiceMsgBase
    {
        public uint percent; public string ext;
        public ImPlayPercentNotify(object Parser)
        {
            uint p = (uint)Parser;
            percent = parser_get_uint32(p, 1, 0); ext = parser_string(p, 2);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_PLAY_PERCENT_NOTIFY, this));
        }
    }

    public class ImGetThirdBindInfoResp : CloudVoiceMsgBase
    {
        public uint result; public string msg;
        public ImGetThirdBindInfoResp(object Parser)
        {
            uint p = (uint)Parser;
            result = parser_get_uint32(p, 1, 0); msg = parser_string(p, 2);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_GET_THIRDBINDINFO_RESP, this));
        }
    }

    public class ImChannelLoginResp : CloudVoiceMsgBase
    {
        public uint result; public string msg;
        public ImChannelLoginResp(object Parser)
        {
            uint p = (uint)Parser;
            result = parser_get_uint32(p, 1, 0); msg = parser_string(p, 2);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_CHANNEL_LOGIN_RESP, this));
        }
    }

    public class ImTextToVoiceResp : CloudVoiceMsgBase
    {
        public uint result; public string msg, url;
        public ImTextToVoiceResp(object Parser)
        {
            uint p = (uint)Parser;
            result = parser_get_uint32(p, 1, 0); msg = parser_string(p, 2); url = parser_string(p, 3);
            eventQueue.Enqueue(new InvokeEventClass(ProtocolEnum.IM_TEXT_TO_VOICE_RESP, this));
        }
    }
}
