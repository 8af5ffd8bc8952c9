using System;

using UnityEngine;
using UnityEngine.UI;


using CloudVoiceIM;

public class CloudVoiceMsgBase
{
	public CloudVoiceMsgBase()
	{
	}

	/// <summary>
	/// Maps a command id from the voice service to a message object. Building the object decodes
	/// its fields from Parser. Unknown ids return null, so callers must check for it.
	/// </summary>
	public static CloudVoiceMsgBase GetMsg(uint CmdId, object Parser)
	{
		switch (CmdId)
		{
		case 0x11003:
			return new ImThirdLoginResp(Parser);
		case 0x19002:
			return new ImRecordStopResp(Parser);
		case 0x19009:
			return new ImSpeechStopResp(Parser);
		case 0x19004:
			return new ImRecordFinishPlayResp(Parser);
		case 0x11016:
			return new ImNetStateNotify(Parser);
		case 0x19015:
			return new ImRecordVolumeNotify(Parser);
		case 0x11013:
			return new ImReconnectionNotify(Parser);
		case 0x19011:
			return new ImUploadFileResp(Parser);
		case 0x19013:
			return new ImDownLoadFileResp(Parser);
		case 0x19016:
			return new ImPlayPercentNotify(Parser);
		case 0x11015:
			return new ImGetThirdBindInfoResp(Parser);
		case 0x16008:
			return new ImChannelLoginResp(Parser);
		case 0x19024:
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
			// Parser must be a boxed uint; any other type throws InvalidCastException here.
			uint uParser = (uint)Parser;
			netState = (Net)CloudVoiceImInterface.parser_get_integer (uParser, 1, 0);
			CloudVoiceLogPrint.DebugLog("ImNetStateNotify", $"netState:{netState}");
            // Listeners are not called from here; the event is queued with this message as its
            // argument.
            CloudVoiceImInterface.eventQueue.Enqueue(new InvokeEventClass (ProtocolEnum.IM_NET_STATE_NOTIFY, this));
		}
	}
}
