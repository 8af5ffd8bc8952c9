/*
 * Buffers SDK events in a queue, whether they come from native code through OnSdkEvent or from Lua
 * through DoSdkEvent. Update delivers at most one event per call to the Lua function OnSdkEvent,
 * passing the event name and a Lua table of its string parameters. An event dequeued before the
 * script's main module has loaded is removed from the queue even though the Lua call does not
 * happen. Start reads the SDK tag from the Android side, and that tag decides where the ditch ID
 * comes from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLua;

namespace GameClient
{
    public class SdkHelper : Singleton<SdkHelper>
    {
        public struct SdkEvent
        {
            public string _event;
            public Dictionary<string, string> _params;
        }

        private string _ditchID;        
        private Queue<SdkEvent> _sdkEventList = new Queue<SdkEvent>();
        private string _sdkTag = string.Empty;

        public SdkHelper()
        {
            
        }

        public static SdkHelper GetInstance()
        {
            return Singleton<SdkHelper>.Instance;
        }

        public string GetSdkTag()
        {
            return _sdkTag;
        }

        public string GetDitchID()
        {
            return _ditchID;
        }

        [DoNotToLua]
        public void SetDitchID(string value)
        {
            _ditchID = value;
        }  

        [DoNotToLua]
        public void Start()
        {
            _sdkTag = GameTool.CallAndroidFunc<string>("GetSdkTag", null);
            // For any tag other than the literal checked here, the ID is read from client config;
            // otherwise it stays unset until SetDitchID is called.
            if(_sdkTag != "linyou")
            {
                _ditchID = GameConfig.GetClientConfig(GameConstants.DitchIDKey, string.Empty);
            }            
        }

        [DoNotToLua]
        public void Update()
        {
            // At most one event is handled per call, so a burst of events is spread over several
            // updates.
            if (_sdkEventList.Count > 0)
            {
                SdkEvent ev = _sdkEventList.Dequeue();                
                LuaState luaState = ScriptManager.GetInstance().GetLuaState();
                LuaTable tb = new LuaTable(luaState);
                // A null parameter dictionary, which OnSdkEvent allows by default, produces an
                // empty table.
                if(ev._params != null)
                {
                    foreach (var pair in ev._params)
                    {
                        tb[pair.Key] = pair.Value;
                    }
                }                
                
                ScriptManager.GetInstance().CallFunction("OnSdkEvent", ev._event, tb);
            }
        }

        /// <summary>
        /// Keys and values are converted with ToString, so two Lua keys that print the same, such
        /// as 1 and "1", make Dictionary.Add throw.
        /// </summary>
        public void DoSdkEvent(string ev, LuaTable paramTable)
        {
            Dictionary<string, string> paramDic = new Dictionary<string, string>();
            foreach(var pair in paramTable)
            {
                paramDic.Add(pair.key.ToString(), pair.value.ToString());
            }

            SdkEvent sdkEvent;
            sdkEvent._event = ev;
            sdkEvent._params = paramDic;
            _sdkEventList.Enqueue(sdkEvent);
        }

        [DoNotToLua]
        public void OnSdkEvent(string ev, Dictionary<string, string> param = null)
        {
            SdkEvent sdkEvent;
            sdkEvent._event = ev;
            sdkEvent._params = param;
            _sdkEventList.Enqueue(sdkEvent);
        }

        public void CallIOSSdkFunc(string func)
        {

        }

        public void CallSdkShowMenu(string uid, string token)
        {

        }

        public void CallSetUID(string uid)
        {

        }

        public void CallSetRoleInfo(int serverID, string serverName, string roleID, string roleName, string roleLevel)
        {
            
        }

        public void CallSdkSendData(int t, int serverID, string serverName, string roleID, string roleName, string roleLevel,
            int moneyNum, int roleCreateTime, int roleLevelUpTime, string vip, string uid)
        {
            
        }

        public void CallSdkPay(string rechargeID, string productID, string productName, string productDesc, int price, int ratio, int buyNum, int coinNum,
            string serverID, string serverName, string roleID, string roleName, int roleLevel, string vip, string cpOrderNum, string extension, string uid)
        {

        }

        public void CallSdkCustomService(int action, string userName, string userLevel, string charge, string vipLevel, string viewFlag)
        {

        }
    }
}
