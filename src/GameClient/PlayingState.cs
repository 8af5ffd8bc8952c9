/*
 * Main game state. Entering it sets the frame rate from the FPS config (default 45), starts
 * networking, calls Lua "Start" and then StopGC. Each frame it updates the SDK, the network and
 * the Lua scripts in that order, and leaving it stops networking.
 */
using SLua;
using UnityEngine;

namespace GameClient
{
    [DoNotToLua]
    public class PlayingState : GameStateBase
    {
        public PlayingState()
        {
            
        }

        public override void StateEnter()
        {
            Debug.Log("GameClient PlayingState Enter!");

            Application.targetFrameRate = GameConfig.GetClientConfigInt("FPS", 45);

            Singleton<NetManager>.Instance.Start();
            Singleton<ScriptManager>.Instance.CallFunction("Start");
            Singleton<ScriptManager>.Instance.StopGC();
        }

        public override void StateUpdate()
        {
            Singleton<SdkHelper>.Instance.Update();
            Singleton<NetManager>.Instance.Update();
            Singleton<ScriptManager>.Instance.OnUpdate();
        }

        public override void StateQuit()
        {
            Singleton<NetManager>.Instance.Stop();
        }
    }
}
