/*
 * Owns a native network handle and two worker threads. Start creates the handle once, registers
 * the Lua state and error handler, starts native networking and runs the native update loop on
 * _thread. It also starts a heartbeat thread that blocks on a ManualResetEvent. SetHeartBeatEnable
 * opens or closes that event; while it is open, the thread sends an empty four-byte payload on the
 * configured net id and command id every interval, until the duration since enabling has passed.
 * Update pumps the native side on the caller's thread. Stop ends both threads, releases the handle
 * and closes the event, and Lua reaches the native protocol calls through the two static C
 * functions.
 */
using SLua;
using System;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.Scripting;

namespace GameClient
{
    public class NetManager : Singleton<NetManager>
    {
        private IntPtr _netPtr = IntPtr.Zero;
        private LuaFunction _connectFunc = null;
        private LuaFunction _disconnectFunc = null;
        private LuaFunction _recvFunc = null;

        private Thread _thread = null;

        // 心跳部分
        private Thread _heartBeatThread = null;// 起循环的线程   
        private int _heartBeatDur = 0;// 心跳发送时长
        private int _heartBeatThreadInterval = 0;// 发送间隔
        private DateTime _heartBeatStartTime = new DateTime();// 发送开始时间
        private DateTime _heartBeatEndTime = new DateTime();// 发送结束时间
        private int _netId = 0;// 发送心跳的网络id
        private int _heartBeatCmdId = 0;// 发送的分发ID
        /// <summary>
        /// BitConverter.GetBytes on an int gives four bytes, so every heartbeat reports a length of
        /// 4.
        /// </summary>
        private byte[] _zeroBytes = BitConverter.GetBytes(0);
        /// <summary>
        /// The same four bytes decoded to a string, which is the form NetWork_Send takes for the
        /// payload.
        /// </summary>
        private string _zeroBytesString = Encoding.Default.GetString(BitConverter.GetBytes(0));
        private bool _heartBeatEnable = false;// 是否开启发送心跳
        private ManualResetEvent _resetEvent;// 控制线程阻塞或通过  

        public IntPtr NetPtr
        {
            get
            {
                return _netPtr;
            }
        }

        public static NetManager GetInstance()
        {
            return Instance;
        }

        public void Start()
        {
            // 网络
            if (_netPtr == IntPtr.Zero)
            {
                _netPtr = GamePlugins.NetWorkDll.NetWork_Create();

                GamePlugins.NetWorkDll.NetWork_RegisterLuaState(
                    _netPtr, 
                    Singleton<ScriptManager>.Instance.GetLuaState().handle, 
                    Singleton<ScriptManager>.Instance.GetLuaErrorHandler());

                GamePlugins.NetWorkDll.NetWork_Start(_netPtr);
                
                if (_thread == null)
                {
                    _thread = new Thread(UpdateThreadFunc);
                    _thread.Start();
                }
            }
            //////////////////////////////////////////////////////////////////
            // 心跳
            if (_resetEvent == null)
            {
                // The event starts signalled when heartbeats were already enabled before Start,
                // because SetHeartBeatEnable only stores the flag while the event is null.
                _resetEvent = new ManualResetEvent(_heartBeatEnable);
            }

            if (_heartBeatThread == null)
            {
                _heartBeatThread = new Thread(HeartBeatThreadFunc);
                // As a background thread it does not keep the process alive when the application
                // exits.
                _heartBeatThread.IsBackground = true;
                _heartBeatThread.Start();
            }
        }

        public void Update()
        {
            GamePlugins.NetWorkDll.NetWork_Update(_netPtr);
        }

        public void Stop()
        {
            if (_netPtr != IntPtr.Zero)
            {
                // The native thread is asked to stop first so that Join waits for UpdateThreadFunc
                // to return.
                GamePlugins.NetWorkDll.NetWork_StopThread(_netPtr);
                if (_thread != null)
                {
                    _thread.Join();
                    _thread = null;
                }

                // The handle is set back to zero, so Start after Stop creates and starts a new one.
                GamePlugins.NetWorkDll.NetWork_Stop(_netPtr);
                _netPtr = IntPtr.Zero;
            }
            //////////////////////////////////////////////////////////////////
            // 心跳
            if (_heartBeatThread != null)
            {
                // The heartbeat loop has no exit condition, so it is ended with Abort and the
                // event is closed afterwards.
                _heartBeatThread.Abort();
                _heartBeatThread = null;
            }
            if (_resetEvent != null)
            {
                _resetEvent.Close();
                _resetEvent = null;
            }
        }

        private void UpdateThreadFunc()
        {
            GamePlugins.NetWorkDll.NetWork_UpdateThread(_netPtr);
        }

        public int Connect(string ip, ushort port)
        {
            return GamePlugins.NetWorkDll.NetWork_Connect(_netPtr, ip, port);
        }

        public int ConnectAsyn(string ip, ushort port, ulong timeout)
        {
            return GamePlugins.NetWorkDll.NetWork_ConnectAsyn(_netPtr, ip, port, timeout);
        }

        public void Disconnect(int id)
        {
            GamePlugins.NetWorkDll.NetWork_Disconnect(_netPtr, id);
        }

        /// <summary>
        /// 设置心跳开关
        /// </summary>
        /// <param name="isEnable"></param>
        /// <param name="intervalTimeSec"></param>
        /// <param name="durationTimeSec"></param>
        public void SetHeartBeatEnable(bool isEnable, int intervalTimeSec, int durationTimeSec)
        {
            _heartBeatEnable = isEnable;
            if (_heartBeatEnable)
            {
                _heartBeatDur = durationTimeSec;
                // Converted to milliseconds for Thread.Sleep.
                _heartBeatThreadInterval = intervalTimeSec * 1000;
                _heartBeatStartTime = DateTime.Now;
            }

            if (_resetEvent != null)
            {
                if (_heartBeatEnable)
                    _resetEvent.Set();// 打开线程的阻塞   
                else
                    _resetEvent.Reset();// 设置阻塞
            }
        }

        /// <summary>
        /// 设置心跳需要的信息
        /// 发送者的socket网络id
        /// 发送心跳的id
        /// </summary>
        /// <param name="netId"></param>
        /// <param name="cmdId"></param>
        public void SetHeartBeatInfo(int netId, int cmdId)
        {
            _netId = netId;
            _heartBeatCmdId = cmdId;
        }

        /// <summary>
        /// 心跳线程
        /// </summary>
        private void HeartBeatThreadFunc()
        {
            while (true)
            {
                _resetEvent.WaitOne();// 阻塞，直到收到 _resetEvent.Set(); 

                // Duration is measured from _heartBeatStartTime, which only
                // SetHeartBeatEnable(true) resets.
                if ((DateTime.Now - _heartBeatStartTime).TotalSeconds < _heartBeatDur)
                {
                    GamePlugins.NetWorkDll.NetWork_Send(_netPtr, _netId, _heartBeatCmdId,
                        _zeroBytesString, (uint)_zeroBytes.Length);
                }

                Thread.Sleep(_heartBeatThreadInterval);
            }
        }

        //需要注册的只有监听部分，当前读包部分memcpy一次当前不必注册
        public void RegisterLuaHandler(LuaFunction connectFunc, LuaFunction disconnectFunc, LuaFunction recvFunc)
        {
            // The fields keep the LuaFunction objects referenced while the native side holds only
            // their Ref numbers; a null argument throws when .Ref is read.
            _connectFunc = connectFunc;
            _disconnectFunc = disconnectFunc;
            _recvFunc = recvFunc;

            GamePlugins.NetWorkDll.NetWork_RegisterLuaHandler(_netPtr, _connectFunc.Ref, _disconnectFunc.Ref, _recvFunc.Ref);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        [PreserveAttribute]
        public static int RegisterLuaProtocal(IntPtr l)
        {
            // The NetManager comes from the first Lua argument. Two values go back to Lua: true,
            // then the native result.
            NetManager net = (NetManager)LuaObject.checkSelf(l);
            bool result = GamePlugins.NetWorkDll.NetWork_RegisterLuaProtocal(net._netPtr);

            LuaObject.pushValue(l, true);
            LuaObject.pushValue(l, result);
            return 2;
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        [PreserveAttribute]
        public static int SendProtocal(IntPtr l)
        {
            NetManager net = (NetManager)LuaObject.checkSelf(l);
            bool result = GamePlugins.NetWorkDll.NetWork_SendLuaProtocal(net._netPtr);

            LuaObject.pushValue(l, true);
            LuaObject.pushValue(l, result);
            return 2;
        }
    }
}
