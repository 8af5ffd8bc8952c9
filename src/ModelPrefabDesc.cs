/*
 * Asset describing one model: the prefab to instantiate, animation clips that override a default
 * animator controller, a replacement mesh and materials, dependent bundle names, and the path of
 * the mesh child inside the prefab. CreateModelObj builds an instance and attaches a
 * MaterialController to that child, and the clip map is built lazily on the first name lookup.
 */
using UnityEngine;
using System.Collections.Generic;
using SLua;

[CustomLuaClass]
public class ModelPrefabDesc : ScriptableObject
{
    [SerializeField]
    private GameObject                          _modelObj;
    [SerializeField]
    private List<AnimationClip>                 _animationClipList   = new List<AnimationClip>();
    [SerializeField]
    private Mesh                                _mesh;
    [SerializeField]
    private Material                            _material;
    [SerializeField]
    private Material                            _uiMaterial;
    [SerializeField]
    private List<string>                        _depBundleList      = new List<string>();
    [SerializeField]
    private string                              _meshObjPath;

    private Dictionary<string, AnimationClip>   _animClipMap;

    [DoNotToLua]
    public List<string> GetDependentBundleList()
    {
        return _depBundleList;
    }

    /// <summary>
    /// Lua entry point returning two values: true, then a table holding the bundle names at keys 1,
    /// 2, 3 and so on.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static public int GetDependentBundleList(System.IntPtr l)
    {
        ModelPrefabDesc instance = (ModelPrefabDesc)LuaObject.checkSelf(l);
        List<string> outList = instance.GetDependentBundleList();
        LuaObject.pushValue(l, true);        // Push true.

        LuaDLL.lua_newtable(l);             // Make return table.

        for (int i = 0; i < outList.Count; ++i)
        {
            LuaDLL.lua_pushinteger(l, i + 1);
            LuaDLL.lua_pushstring(l, outList[i]);
            // With table, key and value pushed, the table sits at -3; lua_settable pops key and
            // value and leaves the table on top for the next pass and for the return.
            LuaDLL.lua_settable(l, -3);
        }

        return 2;
    }

    /// <summary>
    /// Builds the clip-name map on first use; duplicate clip names make Dictionary.Add throw.
    /// </summary>
    public void CheckInit()
    {
        if (_animClipMap == null)
        {
            _animClipMap = new Dictionary<string, AnimationClip>();
            for (int i = 0; i < _animationClipList.Count; ++i)
            {
                _animClipMap.Add(_animationClipList[i].name, _animationClipList[i]);
            }
        }
    }

    public Transform CreateModelObj()
    {
        if (_modelObj == null)
            return null;

        GameObject obj = GameObject.Instantiate(_modelObj);
        Animator ator = obj.GetComponent<Animator>();
        // Without an Animator or any clips, the instance keeps the prefab's own controller.
        if (ator != null && _animationClipList.Count > 0)
        {
            AnimatorOverrideController oc = new AnimatorOverrideController();
            oc.runtimeAnimatorController = GameClient.GameConfig.DefaultAnimatorController;

            for (int i = 0; i < _animationClipList.Count; ++i)
            {
                // The override indexer matches by clip name, so each clip replaces the default
                // controller's clip that has the same name.
                oc[_animationClipList[i].name] = _animationClipList[i];
            }

            ator.runtimeAnimatorController = oc;
        }

        // The MaterialController is added only when a child exists at the mesh path.
        var mesh = obj.transform.Find(GetMeshObjPath());
        if (mesh != null)
        {
            mesh.gameObject.AddComponent<MaterialController>();
        }

        return obj.transform;
    }
    /// <summary>
    /// Does nothing when meshTransform has no SkinnedMeshRenderer; otherwise it swaps the shared
    /// mesh when one is set and creates a fresh material copy.
    /// </summary>
    public void ChangeAvatar(Transform root, Transform meshTransform)
    {
        SkinnedMeshRenderer mesh = meshTransform.GetComponent<SkinnedMeshRenderer>();
        if (mesh == null)
            return;

        if (_mesh != null)
        {
            mesh.sharedMesh = _mesh;
        }

        Material mat = CreateMaterial();
        if (mat != null)
        {
            meshTransform.SetMainMaterial(mat);
        }
    }

    /// <summary>
    /// Each call returns a new instance of the asset material, owned by the caller.
    /// </summary>
    public Material CreateMaterial()
    {
        if (_material != null)
        {
            return GameObject.Instantiate(_material);
        }

        return null;
    }

    public Material CreateUIMaterial()
    {
        if (_uiMaterial != null)
        {
            return GameObject.Instantiate(_uiMaterial);
        }

        return null;
    }

    public GameObject GetModelObj()
    {
        return _modelObj;
    }

    public string GetMeshObjPath()
    {
        return _meshObjPath;
    }

    public AnimationClip GetAnimClip(string name)
    {
        CheckInit();

        AnimationClip outClip = null;
        if (_animClipMap.TryGetValue(name, out outClip))
        {
            return outClip;
        }

        return null;
    }

    /// <summary>
    /// Clip length in seconds, or 0 for an unknown name.
    /// </summary>
    public float GetAnimTime(string name)
    {
        CheckInit();

        AnimationClip outClip = null;
        if (_animClipMap.TryGetValue(name, out outClip))
        {
            return outClip.length;
        }

        return 0f;
    }
}
