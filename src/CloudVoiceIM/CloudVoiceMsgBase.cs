/*
 * Turns a native protocol command id and a parser handle into a message object. GetMsg picks the
 * subclass for the id, and that subclass's constructor reads the fields; ids not in the switch
 * give null, so callers must check. The network-state notify reads field 1 as its state and, from
 * inside its constructor, logs it and enqueues itself on the shared event queue, so constructing
 * it is enough to raise the event.
 */
using System;

using UnityEngine;
using UnityEngine.UI;


using CloudVoiceIM;

public class CloudVoiceMsgBase
{
	public CloudVoiceMsgBase()
	{
	}

	public static CloudVoiceMsgBase GetMsg(uint CmdId, object Parser)
	{
		switch (CmdId)
		{
		case (uint)ProtocolEnum.IM_THIRD_LOGIN_RESP:
			return new ImThirdLoginResp(Parser);
		case (uint)ProtocolEnum.IM_RECORD_STOP_RESP:
			return new ImRecordStopResp(Parser);
		case (uint)ProtocolEnum.IM_SPEECH_STOP_RESP:
			return new ImSpeechStopResp(Parser);
		case (uint)ProtocolEnum.IM_RECORD_FINISHPLAY_RESP:
			return new ImRecordFinishPlayResp(Parser);
		case (uint)ProtocolEnum.IM_NET_STATE_NOTIFY:
			return new ImNetStateNotify(Parser);
		case (uint)ProtocolEnum.IM_RECORD_VOLUME_NOTIFY:
			return new ImRecordVolumeNotify(Parser);
		case (uint)ProtocolEnum.IM_RECONNECTION_NOTIFY:
			return new ImReconnectionNotify(Parser);
		case (uint)ProtocolEnum.IM_UPLOAD_FILE_RESP:
			return new ImUploadFileResp(Parser);
		case (uint)ProtocolEnum.IM_DOWNLOAD_FILE_RESP:
			return new ImDownLoadFileResp(Parser);
		case (uint)ProtocolEnum.IM_PLAY_PERCENT_NOTIFY:
			return new ImPlayPercentNotify(Parser);
		case (uint)ProtocolEnum.IM_GET_THIRDBINDINFO_RESP:
			return new ImGetThirdBindInfoResp(Parser);
		case (uint)ProtocolEnum.IM_CHANNEL_LOGIN_RESP:
			return new ImChannelLoginResp(Parser);
		case (uint)ProtocolEnum.IM_TEXT_TO_VOICE_RESP:
			return new ImTextToVoiceResp(Parser);
		default:
			return null;
		}
	}
}

namespace CloudVoiceIM
{
	public class ImNetStateNotify : CloudVoiceMsgBase
	{
		public Net netState;
		public ImNetStateNotify(System.Object Parser)
		{
			// Parser must be a boxed uint; any other boxed type makes this unbox cast throw.
			uint uParser = (uint)Parser;
			netState = (Net)CloudVoiceImInterface.parser_get_integer (uParser, 1, 0);
			CloudVoiceLogPrint.DebugLog("ImNetStateNotify", $"netState:{netState}");
            CloudVoiceImInterface.eventQueue.Enqueue(new InvokeEventClass (ProtocolEnum.IM_NET_STATE_NOTIFY, this));
		}
	}
}
