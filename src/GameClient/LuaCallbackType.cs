/*
 * Callback kinds with fixed numeric values; Unknown is zero.
 */
using SLua;

namespace GameClient
{
    [DoNotToLua]
    public enum LuaCallbackType
    {
        Unknown = 0,
        StopRecord = 1,
        SpeechVoice = 2,
    }
}
