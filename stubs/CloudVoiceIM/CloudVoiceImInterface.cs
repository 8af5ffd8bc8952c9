// Stand-in for the cloud voice SDK's native interface: a parser handle holds one message's fields
// (numbers as uint, strings as UTF-8 native memory) the way the native library hands them over.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

namespace CloudVoiceIM
{
    public delegate void Callback<T>(T arg);

    public enum Net { Disconnected, Connected }

    // Values are the command ids CloudVoiceMsgBase.GetMsg takes.
    public enum ProtocolEnum
    {
        IM_THIRD_LOGIN_RESP = 0x11003, IM_RECONNECTION_NOTIFY = 0x11013, IM_GET_THIRDBINDINFO_RESP = 0x11015,
        IM_NET_STATE_NOTIFY = 0x11016, IM_CHANNEL_LOGIN_RESP = 0x16008, IM_RECORD_STOP_RESP = 0x19002,
        IM_RECORD_FINISHPLAY_RESP = 0x19004, IM_SPEECH_STOP_RESP = 0x19009, IM_UPLOAD_FILE_RESP = 0x19011,
        IM_DOWNLOAD_FILE_RESP = 0x19013, IM_RECORD_VOLUME_NOTIFY = 0x19015, IM_PLAY_PERCENT_NOTIFY = 0x19016,
        IM_TEXT_TO_VOICE_RESP = 0x19024,
    }

    public class InvokeEventClass
    {
        public ProtocolEnum protocol;
        public object msg;
        public InvokeEventClass(ProtocolEnum protocol, object msg) { this.protocol = protocol; this.msg = msg; }
    }

    public static class CloudVoiceLogPrint
    {
        internal static bool debug;
        public static void DebugLog(string tag, string msg) { if (debug) Debug.Log($"[CloudVoice] {tag}: {msg}"); }
    }

    public static class CloudVoiceImInterface
    {
        // Built messages wait here until CloudVoiceImSDK dispatches them to EventListenerManager.
        public static Queue<InvokeEventClass> eventQueue = new Queue<InvokeEventClass>();

        static readonly Dictionary<uint, Dictionary<int, object>> parsers = new Dictionary<uint, Dictionary<int, object>>();
        static uint lastParser;

        internal static uint parser_new(object[] fields)
        {
            var f = new Dictionary<int, object>();
            for (int i = 0; i < fields.Length; i++)
            {
                object v = fields[i];
                if (v is string s)
                {
                    byte[] b = Encoding.UTF8.GetBytes(s);
                    IntPtr p = Marshal.AllocHGlobal(b.Length + 1);
                    Marshal.Copy(b, 0, p, b.Length);
                    Marshal.WriteByte(p, b.Length, 0);
                    v = p;
                }
                f[i + 1] = v;
            }
            parsers[++lastParser] = f;
            return lastParser;
        }

        internal static void parser_destroy(uint parser)
        {
            foreach (object v in parsers[parser].Values)
                if (v is IntPtr p) Marshal.FreeHGlobal(p);
            parsers.Remove(parser);
        }

        // index picks an entry of a repeated field; the stand-in's messages have none.
        static object Field(uint parser, int cmdId) => parsers[parser].TryGetValue(cmdId, out object v) ? v : null;
        public static int parser_get_integer(uint parser, int cmdId, int index) => (int)parser_get_uint32(parser, cmdId, index);
        public static uint parser_get_uint32(uint parser, int cmdId, int index) => Field(parser, cmdId) is uint u ? u : 0;
        public static IntPtr parser_get_string(uint parser, int cmdId, int index) => Field(parser, cmdId) is IntPtr p ? p : IntPtr.Zero;

        // A parser's strings belong to the parser: read them with free = false.
        public static string IntPtrToString(IntPtr ptr, bool free)
        {
            if (ptr == IntPtr.Zero) return null;
            int n = 0;
            while (Marshal.ReadByte(ptr, n) != 0) n++;
            byte[] b = new byte[n];
            Marshal.Copy(ptr, b, 0, n);
            if (free) Marshal.FreeHGlobal(ptr);
            return Encoding.UTF8.GetString(b);
        }

        internal static string parser_string(uint parser, int cmdId) => IntPtrToString(parser_get_string(parser, cmdId, 0), false);
    }
}
