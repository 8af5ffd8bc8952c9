/*
 * Exposes GameClient.ResDownloadMgr to Lua through SLua. Each static wrapper reads the instance
 * and any arguments off the Lua stack, calls the matching manager member and pushes a true status
 * flag followed by any result. An exception is instead turned into an error result by error(l,e).
 * reg builds the type table Lua sees: plain methods, one writable field, read-only properties, and
 * finally a metatable with the constructor and Singleton<ResDownloadMgr> as base type. The
 * wrappers hold no state of their own; everything they read or change lives on the manager object.
 */
using System;
using LuaInterface;
using UnityEngine;
using GameClient;

/// <summary>
/// Preserve keeps Unity's code stripping from removing this class and its wrappers, since C# never
/// calls them directly; Lua reaches them only through the function pointers reg registers.
/// </summary>
[UnityEngine.Scripting.PreserveAttribute]
public class Lua_GameClient_ResDownloadMgr : SLua.LuaObject
{
    /// <summary>
    /// MonoPInvokeCallback marks the static method as a callback from native Lua code, which
    /// ahead-of-time builds such as IL2CPP need to produce a callable entry point.
    /// </summary>
    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int constructor(IntPtr l)
    {
        // An exception must not unwind through the native Lua frame that called in, so every
        // wrapper catches everything and hands it to error(l,e) as the returned result.
        try
        {
            GameClient.ResDownloadMgr o;
            // Calling the type from Lua builds an object with new rather than going through
            // GetInstance. No arguments are read, so any that Lua passes are ignored.
            o = new GameClient.ResDownloadMgr();
			pushValue(l,true);
			pushValue(l,o);
            // Two values were pushed, the success flag and the new object, so the count is 2.
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int GetTotalDownloadLength(IntPtr l)
    {
        try
        {
            // checkSelf reads the object at stack index 1, where a ':' call from Lua places it. If
            // that value is not a ResDownloadMgr, the cast throws and the catch below reports it.
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.Int32 ret=self.GetTotalDownloadLength();
			pushValue(l,true);
			pushValue(l,ret);
            // The count includes the leading flag: 2 means flag plus one result. Void wrappers
            // below return 1 for the flag alone.
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int GetDownloadLengthByPriority(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.Int32 a1;
            // Index 2 is the first real argument because index 1 holds self. A value that cannot
            // convert to Int32 throws inside checkType and ends in error(l,e).
            checkType(l,2,out a1);
            System.Int32 ret=self.GetDownloadLengthByPriority(a1);
			pushValue(l,true);
			pushValue(l,ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int SetCurVersion(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.Int32 a1;
            checkType(l,2,out a1);
            self.SetCurVersion(a1);
			pushValue(l,true);
            // SetCurVersion returns nothing, so only the success flag is pushed and the count is
            // 1.
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int StartGetVersion(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            // Only starts the work and pushes no result. Outcome is read later through the
            // IsGetVersionFinish and IsGetVersionSuccess getters.
            self.StartGetVersion();
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int StartGetFileList(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            // Completion is reported through IsGetFileListFinish and IsGetFileListSuccess;
            // failures the manager retries are counted in _getFileListRetryCount.
            self.StartGetFileList();
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int StartCompareFileList(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            // Like the other Start calls, this returns at once with just the flag. The
            // IsCompareFileListFinish and IsCompareFileListSuccess getters report how it went.
            self.StartCompareFileList();
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int StartDownload(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.Int32 a1;
            // The integer is forwarded unchanged with no range check here, so any Int32 Lua
            // supplies reaches StartDownload.
            checkType(l,2,out a1);
            self.StartDownload(a1);
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int SetCoroutineNum(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.Int32 a1;
            checkType(l,2,out a1);
            // As with StartDownload, the count is passed straight through. Validation, if any, is
            // up to SetCoroutineNum.
            self.SetCoroutineNum(a1);
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int AddPriority(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.String a1;
            // Arguments are read by position: in mgr:AddPriority("a", 3), a1 is "a" from index 2
            // and a2 is 3 from index 3. Swapping them in Lua fails the type check.
            checkType(l,2,out a1);
            System.Int32 a2;
            checkType(l,3,out a2);
            self.AddPriority(a1,a2);
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int AddPriorityByPath(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            System.Int32 a2;
            checkType(l,3,out a2);
            // Same stack layout and conversion as AddPriority. Only the manager method called
            // differs.
            self.AddPriorityByPath(a1,a2);
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int NeedDownload(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.String a1;
            checkType(l,2,out a1);
            // The Boolean result is pushed after the flag, so Lua receives it as a Lua boolean.
            System.Boolean ret=self.NeedDownload(a1);
			pushValue(l,true);
			pushValue(l,ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int SetFileFinishCallback(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            GameClient.ResDownloadMgr.FileFinishDelegate a1;
            // checkDelegate converts the Lua value at index 2 into a FileFinishDelegate, which is
            // then handed to the manager.
            SLua.LuaDelegation.checkDelegate(l,2,out a1);
            self.SetFileFinishCallback(a1);
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int GetInstance_s(IntPtr l)
    {
        try
        {
            // Static call: there is no checkSelf, so no instance is needed on the stack. The
            // manager returned by GetInstance is pushed as the result.
            var ret=GameClient.ResDownloadMgr.GetInstance();
			pushValue(l,true);
			pushValue(l,ret);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get__getFileListRetryCount(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			// The field is read once per call, so Lua sees the count at the moment of the read and
			// must read again to see later changes.
			pushValue(l,self._getFileListRetryCount);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int set__getFileListRetryCount(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
            System.Int32 v;
            // For an assignment such as mgr._getFileListRetryCount = 5, Lua passes the object at
            // index 1 and the new value at index 2, giving v = 5.
            checkType(l,2,out v);
            self._getFileListRetryCount=v;
			pushValue(l,true);
            return 1;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get__resDownloader(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			// The object reference is pushed as is. reg gives this field no setter, so Lua can
			// read it but not replace it.
			pushValue(l,self._resDownloader);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_NewVersion(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			// This and the getters below each sample one manager property at call time; none
			// caches a value between calls.
			pushValue(l,self.NewVersion);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_IsGetVersionFinish(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			// The Finish and Success flags are separate properties behind separate getters, so Lua
			// reads them with two calls.
			pushValue(l,self.IsGetVersionFinish);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_IsGetVersionSuccess(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsGetVersionSuccess);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_IsGetFileListFinish(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsGetFileListFinish);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_IsGetFileListSuccess(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsGetFileListSuccess);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_IsCompareFileListFinish(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			// Reads the comparison-finished flag that goes with StartCompareFileList.
			pushValue(l,self.IsCompareFileListFinish);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_IsCompareFileListSuccess(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsCompareFileListSuccess);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_HasNewFileNeedDownload(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.HasNewFileNeedDownload);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_ResUpdateInfo(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			// ResUpdateInfo is pushed as whatever object the property holds, after the usual
			// success flag.
			pushValue(l,self.ResUpdateInfo);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_DataCurLength(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DataCurLength);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_DownloadCurLength(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			// DownloadCurLength and DownloadTotalLength come from separate calls, so a progress
			// ratio in Lua takes two reads from the manager.
			pushValue(l,self.DownloadCurLength);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_DownloadTotalLength(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DownloadTotalLength);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_DownloadCurNum(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			// DownloadCurNum pairs with DownloadTotalNum the same way the length getters pair up.
			pushValue(l,self.DownloadCurNum);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

    [SLua.MonoPInvokeCallbackAttribute(typeof(SLua.LuaCSFunction))]
    [UnityEngine.Scripting.PreserveAttribute]
    static public int get_DownloadTotalNum(IntPtr l)
    {
        try
        {
            GameClient.ResDownloadMgr self=(GameClient.ResDownloadMgr)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.DownloadTotalNum);
            return 2;
        }
        catch (Exception e)
        {
            return error(l,e);
        }
    }

	[UnityEngine.Scripting.PreserveAttribute]
	static public void reg(IntPtr l)
	{
		// Opens the table that all following addMember calls fill, under the dotted name
		// GameClient.ResDownloadMgr. It must come before them, and createTypeMetatable must come
		// after them.
		getTypeTable(l,"GameClient.ResDownloadMgr");
		// With only a function given, addMember takes the Lua member name from the wrapper's
		// method name.
		addMember(l,GetTotalDownloadLength);
		addMember(l,GetDownloadLengthByPriority);
		addMember(l,SetCurVersion);
		addMember(l,StartGetVersion);
		addMember(l,StartGetFileList);
		addMember(l,StartCompareFileList);
		addMember(l,StartDownload);
		addMember(l,SetCoroutineNum);
		addMember(l,AddPriority);
		addMember(l,AddPriorityByPath);
		addMember(l,NeedDownload);
		addMember(l,SetFileFinishCallback);
		addMember(l,GetInstance_s);
		// GetDownloadList is registered straight from ResDownloadMgr with no wrapper here, so its
		// argument and result handling lives in that method; the trailing true registers it as an
		// instance method, called with ':'.
		addMember(l,GameClient.ResDownloadMgr.GetDownloadList,true);
		// Arguments are Lua name, getter, setter and the instance flag. This field is the only
		// member bound here with a setter, so it is the only one Lua can assign.
		addMember(l,"_getFileListRetryCount",get__getFileListRetryCount,set__getFileListRetryCount,true);
		// A null setter makes the member read-only from Lua. The same holds for every property
		// registered below.
		addMember(l,"_resDownloader",get__resDownloader,null,true);
		addMember(l,"NewVersion",get_NewVersion,null,true);
		addMember(l,"IsGetVersionFinish",get_IsGetVersionFinish,null,true);
		addMember(l,"IsGetVersionSuccess",get_IsGetVersionSuccess,null,true);
		addMember(l,"IsGetFileListFinish",get_IsGetFileListFinish,null,true);
		addMember(l,"IsGetFileListSuccess",get_IsGetFileListSuccess,null,true);
		addMember(l,"IsCompareFileListFinish",get_IsCompareFileListFinish,null,true);
		addMember(l,"IsCompareFileListSuccess",get_IsCompareFileListSuccess,null,true);
		addMember(l,"HasNewFileNeedDownload",get_HasNewFileNeedDownload,null,true);
		addMember(l,"ResUpdateInfo",get_ResUpdateInfo,null,true);
		addMember(l,"DataCurLength",get_DataCurLength,null,true);
		addMember(l,"DownloadCurLength",get_DownloadCurLength,null,true);
		addMember(l,"DownloadTotalLength",get_DownloadTotalLength,null,true);
		addMember(l,"DownloadCurNum",get_DownloadCurNum,null,true);
		addMember(l,"DownloadTotalNum",get_DownloadTotalNum,null,true);
		// Closes the type table. The constructor wrapper runs when Lua calls the type, and
		// Singleton<ResDownloadMgr> is given as the base type so lookups can fall back to members
		// bound for that base.
		createTypeMetatable(l,constructor, typeof(GameClient.ResDownloadMgr),typeof(GameClient.Singleton<GameClient.ResDownloadMgr>));
	}
}
