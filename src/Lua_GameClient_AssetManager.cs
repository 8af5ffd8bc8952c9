/*
 * Binds GameClient.AssetManager for Lua: load requests, request polling, unloading, typed asset
 * lookups and a parallel set of streaming-asset calls. Each wrapper casts slot 1 to the manager,
 * reads arguments from slot 2 onward, calls the same-named method and pushes true followed by any
 * results, returning how many values it pushed. GetFinishRequest and GetFinishStreamingRequest
 * also push an out flag, so they return three values. reg adds every wrapper plus InitDependency
 * taken straight from AssetManager, and sets Singleton<AssetManager> as the base type.
 */
using System;
using SLua;
using System.Collections.Generic;
/// <summary>
/// Preserve keeps Unity's code stripping from removing this class and its methods, so the binding
/// survives even without direct C# references to them.
/// </summary>
[UnityEngine.Scripting.Preserve]
public class Lua_GameClient_AssetManager : LuaObject {
	/// <summary>
	/// Makes a new manager with new and returns it after the flag; it does not go through
	/// GetInstance.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int constructor(IntPtr l) {
		try {
			GameClient.AssetManager o;
			o=new GameClient.AssetManager();
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Called on the type without a self argument; the instance GetInstance returns is pushed after
	/// the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetInstance_s(IntPtr l) {
		try {
			var ret=GameClient.AssetManager.GetInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes no arguments besides self; the count from GetTaskNum is pushed as the second value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetTaskNum(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			var ret=self.GetTaskNum();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The limit is read as Int32 from slot 2 and passed on with no range check in this wrapper, so
	/// any bounds are up to SetMaxTaskNum.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int SetMaxTaskNum(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.SetMaxTaskNum(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Two strings from slots 2 and 3 are forwarded in order, e.g. mgr:LoadAssetAsync("a","b")
	/// gives a1="a" and a2="b"; the returned value is pushed as is.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int LoadAssetAsync(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.LoadAssetAsync(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes one integer at slot 2 and returns only the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Unload(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.Unload(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// No arguments and no result, only the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int UnloadUnusedAsset(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			self.UnloadUnusedAsset();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// a1 is not read from Lua: the out parameter fills it and it is pushed after the result, so
	/// the count is 3, flag, result, then the out Boolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetFinishRequest(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.Boolean a1;
			var ret=self.GetFinishRequest(out a1);
			pushValue(l,true);
			pushValue(l,ret);
			// Push order sets the order Lua receives; swapping these two lines would swap the
			// result and the out flag for every caller.
			pushValue(l,a1);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Only self is read; the value from GetBundleNum follows the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetBundleNum(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			var ret=self.GetBundleNum();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// GetAssetObj and the typed getters below share one shape: two strings at slots 2 and 3, one
	/// result pushed after the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetAssetObj(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetAssetObj(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Same layout as GetAssetObj with only the forwarded method changed; a new typed getter needs
	/// a copy of this wrapper and a matching addMember line in reg.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetSprite(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetSprite(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetAlphaTexture(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetAlphaTexture(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetTexture2D(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetTexture2D(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetMaterial(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetMaterial(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The Desc getters from here through GetShaderDesc follow the same two-string pattern,
	/// differing only in the method called.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetUIPrefabDesc(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetUIPrefabDesc(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetUIAtlasDesc(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetUIAtlasDesc(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetModelPrefabDesc(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetModelPrefabDesc(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetParticleDesc(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetParticleDesc(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetShaderDesc(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetShaderDesc(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// The wrapper creates no object itself; it passes back whatever GetGameObject returns.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetGameObject(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetGameObject(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetFont(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetFont(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetMesh(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetMesh(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetTextAsset(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetTextAsset(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetNavMeshData(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetNavMeshData(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetAudioClip(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetAudioClip(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetAnimatorController(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.String a2;
			checkType(l,3,out a2);
			var ret=self.GetAnimatorController(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes only self and returns only the flag, so it is called for its effect on the manager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int CheckStreamingRequests(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			self.CheckStreamingRequests();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Unlike LoadAssetAsync it takes a single string at slot 2; the result is pushed after the
	/// flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int LoadStreamingAssetAsync(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.LoadStreamingAssetAsync(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes an integer at slot 2, the same argument shape as Unload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int UnloadStreamingAsset(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.UnloadStreamingAsset(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Mirrors GetFinishRequest: the out Boolean comes from C#, not from Lua, and is pushed third.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetFinishStreamingRequest(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.Boolean a1;
			var ret=self.GetFinishStreamingRequest(out a1);
			pushValue(l,true);
			pushValue(l,ret);
			pushValue(l,a1);
			return 3;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Streaming lookups take one string at slot 2, unlike the two-string bundle getters;
	/// GetText_StreamingAsset below has the same shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetTexture2D_StreamingAsset(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetTexture2D_StreamingAsset(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int GetText_StreamingAsset(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			var ret=self.GetText_StreamingAsset(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Takes no arguments and returns only the flag.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	[UnityEngine.Scripting.Preserve]
	static public int Debug(IntPtr l) {
		try {
			GameClient.AssetManager self=(GameClient.AssetManager)checkSelf(l);
			self.Debug();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[UnityEngine.Scripting.Preserve]
	static public void reg(IntPtr l) {
		// Every wrapper above is added to the GameClient.AssetManager table here; a wrapper left
		// off this list cannot be reached through that table.
		getTypeTable(l,"GameClient.AssetManager");
		addMember(l,GetInstance_s);
		addMember(l,GetTaskNum);
		addMember(l,SetMaxTaskNum);
		addMember(l,LoadAssetAsync);
		addMember(l,Unload);
		addMember(l,UnloadUnusedAsset);
		addMember(l,GetFinishRequest);
		addMember(l,GetBundleNum);
		addMember(l,GetAssetObj);
		addMember(l,GetSprite);
		addMember(l,GetAlphaTexture);
		addMember(l,GetTexture2D);
		addMember(l,GetMaterial);
		addMember(l,GetUIPrefabDesc);
		addMember(l,GetUIAtlasDesc);
		addMember(l,GetModelPrefabDesc);
		addMember(l,GetParticleDesc);
		addMember(l,GetShaderDesc);
		addMember(l,GetGameObject);
		addMember(l,GetFont);
		addMember(l,GetMesh);
		addMember(l,GetTextAsset);
		addMember(l,GetNavMeshData);
		addMember(l,GetAudioClip);
		addMember(l,GetAnimatorController);
		addMember(l,CheckStreamingRequests);
		addMember(l,LoadStreamingAssetAsync);
		addMember(l,UnloadStreamingAsset);
		addMember(l,GetFinishStreamingRequest);
		addMember(l,GetTexture2D_StreamingAsset);
		addMember(l,GetText_StreamingAsset);
		addMember(l,Debug);
		// InitDependency is passed straight from AssetManager rather than wrapped in this class,
		// so reading its arguments and pushing its results is up to that method.
		addMember(l,GameClient.AssetManager.InitDependency,true);
		// The constructor and the Singleton<AssetManager> base type are attached last, after every
		// member has been added.
		createTypeMetatable(l,constructor, typeof(GameClient.AssetManager),typeof(GameClient.Singleton<GameClient.AssetManager>));
	}
}
