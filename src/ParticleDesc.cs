/*
 * A ScriptableObject asset that describes a particle effect: its prefab, loop flag, lifetime, UI
 * flag and the bundle names it depends on. It is exposed to Lua through SLua. The dependency list
 * has a hand-written Lua binding that returns it as a Lua table.
 */
using System.Collections.Generic;
using UnityEngine;
using SLua;

[CustomLuaClassAttribute]
public class ParticleDesc : ScriptableObject
{
    [SerializeField]
    GameObject _prefab;

    [SerializeField]
    bool      _isLoop;
    [SerializeField]
    float     _lifeTime;

    [SerializeField]
    bool  _isUIEffect; // ＵＩのエフェクトか
    [SerializeField]
    List<string> _depBundleList = new List<string>();

    [DoNotToLua]
    public List<string> GetDependentBundleList()
    {
        // Returns the stored list itself, not a copy.
        return _depBundleList;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    [UnityEngine.Scripting.Preserve]
    public static int GetDependentBundleList(System.IntPtr l)
    {
        ParticleDesc self = (ParticleDesc)LuaObject.checkSelf(l);

        var ret = self.GetDependentBundleList();
        // The Lua caller gets two values, a true flag and then the table, which matches the return
        // count of 2.
        LuaObject.pushValue(l, true);

        LuaDLL.lua_newtable(l);

        for (int i = 0; i < ret.Count; i++)
        {
            // Keys start at 1, so Lua sees an array-style sequence.
            LuaDLL.lua_pushinteger(l, i + 1);
            LuaDLL.lua_pushstring(l, ret[i]);
            // Index -3 is the table beneath the pushed key and value; settable pops both.
            LuaDLL.lua_settable(l, -3);
        }
        return 2;
    }

    public Transform CreateParticleObj()
    {
        // With no prefab assigned, no object is created and the caller gets null.
        if (_prefab == null) { return null; }

        GameObject obj = Instantiate(_prefab);

        return obj.transform;
    }

    public bool IsLoop()
    {
        return _isLoop;
    }

    public float GetLifeTime()
    {
        return _lifeTime;
    }

    [DoNotToLua]
    public bool IsUIEffect()
    {
        return _isUIEffect;
    }

    [DoNotToLua]
    public void SetUIEffect(bool value)
    {
        _isUIEffect = value;
    }
}
