/*
 * Describes a UI prefab with the atlas bundles it depends on, the sprites to assign to its child
 * transforms and a name-to-path table for finding children. CreateUIObj instantiates the prefab
 * and assigns each recorded sprite by path. A Lua-facing overload of GetDependBundleList returns
 * the bundle names as a Lua array.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClient;
using UnityEngine.UI;
using UnityEngine.Scripting;
using SLua;

[CustomLuaClass]
public class UIPrefabDesc : ScriptableObject
{
    [System.Serializable]
    public class SpriteInfo
    {
        public string _transformPath;
        public string _atlasBundleName;
        public string _spriteName;
    }

    [System.Serializable]
    public class TransformPathInfo
    {
        public string _transformName;
        public string _transformPath;
    }

    [SerializeField]
    private GameObject _uiPrefab;

    [SerializeField]
    private List<string> _atlasBundleList = new List<string>();

    [SerializeField]
    private List<SpriteInfo> _spriteInfoList = new List<SpriteInfo>();

    [SerializeField]
    private List<TransformPathInfo> _transformPathList = new List<TransformPathInfo>();

    private Dictionary<string, string> _transformPathMap;

    [DoNotToLua]
    public void Init()
    {
        if (_transformPathMap == null)
        {
            _transformPathMap = new Dictionary<string, string>();

            TransformPathInfo info = null;
            for (int i = 0; i < _transformPathList.Count; ++i)
            {
                info = _transformPathList[i];
                // Indexer assignment lets a later duplicate name replace the earlier path.
                _transformPathMap[info._transformName] = info._transformPath;
            }
        }
    }
    public string GetTransformPath(string name)
    {
        string path = null;
        // The map only exists after Init or CreateUIObj has run; before that this lookup has no
        // dictionary to read.
        _transformPathMap.TryGetValue(name, out path);
        return path;
    }

    [DoNotToLua]
    public List<string> GetDependBundleList()
    {
        return _atlasBundleList;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    [PreserveAttribute]
    public static int GetDependBundleList(System.IntPtr l)
    {
        UIPrefabDesc prefabDesc = (UIPrefabDesc)LuaObject.checkSelf(l);
        var bundleList = prefabDesc.GetDependBundleList();
        // Pushes true followed by a new table, and returning 2 tells Lua both values are results.
        LuaObject.pushValue(l, true);
        LuaDLL.lua_newtable(l);
        for (int i = 0; i < bundleList.Count; ++i)
        {
            // Lua arrays start at 1, so element i goes under key i + 1; settable at -3 targets the
            // table sitting below the key and value.
            LuaDLL.lua_pushinteger(l, i + 1);
            LuaDLL.lua_pushstring(l, bundleList[i]);
            LuaDLL.lua_settable(l, -3);
        }
        return 2;
    }

    public Transform CreateUIObj()
    {
        if (_uiPrefab == null)
            return null;
        Init();
        GameObject go = Instantiate(_uiPrefab);
        Transform tf = go.transform;
        Transform tfTarget = null;
        SpriteInfo info = null;
        for (int i = 0; i < _spriteInfoList.Count; ++i)
        {
            info = _spriteInfoList[i];
            // Paths are relative to the new root; entries whose child is missing are skipped.
            tfTarget = tf.Find(info._transformPath);
            if(tfTarget != null)
            {
                tfTarget.SetSprite(info._atlasBundleName, info._spriteName);
            }
        }

        return go.transform;
    }
}
