/*
 * A minimal state machine for startup: states are registered once by id, ChangeState calls
 * StateQuit on the old state and StateEnter on the new one, and Update forwards to the current
 * state each frame. States call ChangeState from their own Enter, Update and callbacks, so a
 * transition runs inside the caller's method.
 */
using System.Collections.Generic;

namespace GameClient
{
    [SLua.DoNotToLuaAttribute]
    public abstract class GameStateBase
    {
        public abstract void StateEnter();

        public abstract void StateUpdate();

        public abstract void StateQuit();
    }

    public class GameStateMachine : Singleton<GameStateMachine>
    {
        private GameStateBase _curState;

        /// <summary>
        /// One instance per id; ChangeState reuses the registered object, so state fields persist
        /// across visits unless StateEnter resets them.
        /// </summary>
        private Dictionary<GameStateID, GameStateBase> _stateMap = new Dictionary<GameStateID, GameStateBase>();

        public static GameStateMachine GetInstance()
        {
            return Singleton<GameStateMachine>.Instance;
        }

        public void Update()
        {
            if (_curState != null)
                _curState.StateUpdate();
        }

        public void AddState(GameStateID id, GameStateBase state)
        {
            // Registering an id twice throws ArgumentException.
            _stateMap.Add(id, state);
        }

        public void ChangeState(GameStateID id)
        {
            // An id that was never registered throws KeyNotFoundException; an id registered with
            // null is ignored and leaves the current state running.
            GameStateBase st = _stateMap[id];
            if (st != null)
            {
                // Changing to the current id still runs StateQuit then StateEnter on the same
                // object, which GetServerInfoState uses to retry.
                if (_curState != null)
                    _curState.StateQuit();

                _curState = st;
                _curState.StateEnter();
            }
        }
    }
}
