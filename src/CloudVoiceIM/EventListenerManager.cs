/*
 * Holds one multicast delegate per protocol id so several handlers can subscribe to the same
 * event. Add and remove combine or strip handlers under a lock on the table, and Invoke looks up
 * the combined delegate and runs it with one argument.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CloudVoiceIM
{
    public static class EventListenerManager
    {
        private static Dictionary<ProtocolEnum, Delegate> mProtocolEventTable = new Dictionary<ProtocolEnum, Delegate>();

        // 注册事件
        public static void AddListener(ProtocolEnum protocolEnum, Callback<object> kHandler)
        {
            lock (mProtocolEventTable)
            {
                if (!mProtocolEventTable.ContainsKey(protocolEnum))
                {
                    // 初始化一个空的函数指针
                    mProtocolEventTable.Add(protocolEnum, null);
                }

                // 用combine赋值
                mProtocolEventTable[protocolEnum] = (Callback<object>)Delegate.Combine(mProtocolEventTable[protocolEnum], kHandler);
            }
        }

        public static void RemoveListener(ProtocolEnum protocolEnum, Callback<object> kHandler)
        {
            lock (mProtocolEventTable)
            {
                if (mProtocolEventTable.ContainsKey(protocolEnum))
                {
                    // Delegate.Remove drops only the last matching occurrence, so a handler added
                    // twice must be removed twice.
                    mProtocolEventTable[protocolEnum] = (Callback<object>)Delegate.Remove(mProtocolEventTable[protocolEnum], kHandler);

                    // 当该事件最后一个函数被移除，函数指针会成为空，这时从字典把空的“键”和“值”都移除。
                    if (mProtocolEventTable[protocolEnum] == null)
                    {
                        mProtocolEventTable.Remove(protocolEnum);
                    }
                }
            }
        }

        public static void Invoke(ProtocolEnum protocolEnum, object arg1)
        {
            // Handlers run in order, so one that throws stops the rest for this call; the
            // exception is logged, not rethrown.
            try
            {
                Delegate d;
                if (mProtocolEventTable.TryGetValue(protocolEnum, out d))
                {
                    // Both writers store only Callback<object> values, so this cast matches.
                    Callback<object> callback = (Callback<object>)d;
                    if (callback != null)
                    {
                        // 调用之前缓存的函数指针，并把数据（输入参数）传进去
                        callback(arg1);
                    }
                }
            }
            catch (Exception e)
            {
                // 捕获代理抛出的异常
                Debug.LogException(e);
            }
        }

        // 清空字典
        public static void UnInit()
        {
            // Every handler for every protocol is dropped, and listeners must be added again.
            mProtocolEventTable.Clear();
        }
    }
}
