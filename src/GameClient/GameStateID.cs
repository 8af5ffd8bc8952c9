/*
 * Identifiers for the game client's states, from Init through resource checks to Playing.
 */
using SLua;

namespace GameClient
{
    [DoNotToLua]
    public enum GameStateID
    {
        Init,
        FirstEnter,
        CheckRes,
        GetFileList,
        CompareFileList,
        UpdateRes,
        GetServerInfo,
        Loading,
        Playing,
    }
}
