/*
 * Manages up to three material slots on one renderer, mixing the renderer's own materials with
 * overlay materials obtained by name from MaterialManager. Every material is kept in
 * _materialInfoList, and its _index must equal its position there. For each slot,
 * _curMaterialIndexs records which entry is shown (or -1), and _curMaterials holds the matching
 * material. Enabling or disabling an overlay picks the winner per slot by priority, and
 * RefreshUseMaterials then packs the non-empty slots into the array given to the renderer.
 */
using UnityEngine;
using System.Collections.Generic;
using SLua;
using DG.Tweening;
using GameClient;

[CustomLuaClass]
public partial class MaterialController : MonoBehaviour
{
    /// <summary>
    /// One material known to the controller: _isOrigin marks ones taken from the renderer in Awake,
    /// _isCommon marks overlays from the manager, and _slot must be 0 to 2 because it indexes the
    /// per-slot arrays.
    /// </summary>
    public class MaterialInfo
    {
        public Material _material;
        public bool _isEnable;
        public bool _isCommon;
        public bool _isOrigin;
        public int _priority;
        public int _slot;
        public int _index;
    }
    private static readonly int             MaxMaterialNum = 3;

    private List<MaterialInfo>              _materialInfoList;
    private Dictionary<string, MaterialInfo> _materialInfoMap;

    private int[]                           _curMaterialIndexs;
    private Material[]                      _curMaterials;
    private Material[]                      _useMaterials;

    private Material                        _mainMaterial;
    private Renderer                        _renderer;   

    void Awake()
    {
        _curMaterialIndexs  = new int[MaxMaterialNum];
        _curMaterials       = new Material[MaxMaterialNum];
        _materialInfoList   = new List<MaterialInfo>();
        _materialInfoMap    = new Dictionary<string, MaterialInfo>();

        _renderer           = this.GetComponent<Renderer>();
        // Renderer.materials returns per-renderer copies, which is why OnDestroy destroys every
        // non-common entry. Only the first three are kept, so a renderer with more loses the
        // extras when RefreshUseMaterials reassigns the array.
        Material[] materials = _renderer.materials;
        for (int i = 0; i < MaxMaterialNum; ++i)
        {
            if (i < materials.Length)
            {
                MaterialInfo info = new MaterialInfo();
                info._material  = materials[i];
                info._isEnable  = true;
                info._isOrigin  = true;
                info._isCommon  = false;
                info._priority  = 0;
                info._slot      = i;
                // Originals are added first, so entry 0 is slot 0's original whenever the renderer
                // had any material; SetMainMaterial relies on that.
                info._index     = _materialInfoList.Count;

                _materialInfoList.Add(info);
                SetCurMaterialInfo(i, info);
            }
            else
            {
                SetCurMaterialInfo(i, null);
            }
        }

        // Null when the renderer has no materials, which makes SetMainMaterial refuse later calls.
        _mainMaterial = _curMaterials[0];
        RefreshUseMaterials();
    }

    void OnDestroy()
    {
        // Overlays go back to the manager and originals are destroyed; nulling the list afterwards
        // makes a second call do nothing.
        if(_materialInfoList != null)
        {
            MaterialManager mgr = GameClient.Singleton<MaterialManager>.Instance;
            for (int i = 0; i < _materialInfoList.Count; ++i )
            {
                if(_materialInfoList[i]._isCommon)
                {
                    mgr.FreeMaterial(_materialInfoList[i]._material);
                }
                else
                {
                    GameObject.Destroy(_materialInfoList[i]._material);
                }
            }
            _materialInfoList = null;
        }
    }

    /// <summary>
    /// The first enable asks the manager for the material with its slot and priority, copies rule
    /// properties from the main material onto it and registers it. A disable for an unknown name
    /// does nothing, and repeated enables or disables return early.
    /// </summary>
    public void SetCommonMaterial(string name, bool enable)
    {
        MaterialInfo info = null;
        if(!_materialInfoMap.TryGetValue(name, out info))
        {
            if (!enable)
                return;

            int priority = 0; int slot = 0;
            var material = GameClient.Singleton<MaterialManager>.Instance.CreateMaterial(name, out priority, out slot);
            if (material != null)
            {
                GameClient.Singleton<MaterialManager>.Instance.ApplyRule(material, _mainMaterial);

                info            = new MaterialInfo();
                info._material  = material;
                info._slot      = slot;
                info._priority  = priority;
                info._isEnable  = false;
                info._isOrigin  = false;
                info._isCommon  = true;
                info._index     = _materialInfoList.Count;

                _materialInfoList.Add(info);
                _materialInfoMap.Add(name, info);
            }
        }

        if (info == null)
            return;

        if(enable)
        {
            if (info._isEnable)
                return;

            info._isEnable = true;
            // The newcomer wins ties: with the current occupant at priority 2, an overlay of
            // priority 2 or 5 takes the slot, while one of priority 1 is only marked enabled until
            // GetNextMaterialInfo picks it.
            if (_curMaterialIndexs[info._slot] >= 0)
            {
                MaterialInfo curMaterialInfo = _materialInfoList[_curMaterialIndexs[info._slot]];
                if (curMaterialInfo._priority > info._priority)
                    return;
            }

            SetCurMaterialInfo(info._slot, info);
            RefreshUseMaterials();
        }
        else
        {
            if (!info._isEnable)
                return;

            info._isEnable = false;
            // Only disabling the shown entry triggers a re-pick; disabling a hidden overlay just
            // clears its flag.
            if (_curMaterialIndexs[info._slot] == info._index)
            {
                MaterialInfo materialInfo = GetNextMaterialInfo(info._slot);
                SetCurMaterialInfo(info._slot, materialInfo);
                RefreshUseMaterials();
            }
        }
    }

    /// <summary>
    /// Replaces entry 0's material and destroys the old main one; the passed material is owned from
    /// here on and is destroyed even when there is no main material.
    /// </summary>
    public void SetMainMaterial(Material material)
    {
        if(_mainMaterial)
        {
            GameObject.Destroy(_mainMaterial);

            _materialInfoList[0]._material = material;
            // Slot 0 is updated only when it shows the original; if an overlay covers it, the new
            // main material appears once the overlay is disabled.
            if(_curMaterialIndexs[0] == 0)
            {
                _curMaterials[0] = material;
                SetCurMaterialInfo(0, _materialInfoList[0]);
            }

            _mainMaterial = material;

            MaterialManager mgr = GameClient.Singleton<MaterialManager>.Instance;
            // Every common overlay recopies the rule properties from the new main material.
            for (int i = 1; i < _materialInfoList.Count; ++i)
            {
                if (_materialInfoList[i]._isCommon)
                    mgr.ApplyRule(_materialInfoList[i]._material, _mainMaterial);
            }

            RefreshUseMaterials();
        }
        else
        {
            GameObject.Destroy(material);
            Debug.LogWarning("[MaterialController:SetMainMaterial]: Main Material Not Exist!");
        }
    }

    /// <summary>
    /// With destroy, overlays are returned to the manager and forgotten, so the next enable creates
    /// them anew; without it they are only disabled and stay in the map for reuse.
    /// </summary>
    public void ClearAllMaterial(bool destroy)
    {
        if (destroy)
        {
            // Destroy mode keeps only original materials and renumbers their _index to match the
            // rebuilt list; the others, all common, go back to the manager as in OnDestroy.
            List<MaterialInfo> materialInfoList = new List<MaterialInfo>();
            for (int i = 0; i < _materialInfoList.Count; ++i)
            {
                if (_materialInfoList[i]._isOrigin)
                {
                    _materialInfoList[i]._index = materialInfoList.Count;
                    materialInfoList.Add(_materialInfoList[i]);
                }
                else
                {
                    GameClient.Singleton<MaterialManager>.Instance.FreeMaterial(_materialInfoList[i]._material);
                }
            }

            _materialInfoMap.Clear();
            _materialInfoList = materialInfoList;
        }
        else
        {
            for (int i = 0; i < _materialInfoList.Count; ++i )
            {
                if(!_materialInfoList[i]._isOrigin)
                {
                    _materialInfoList[i]._isEnable = false;
                }
            }
        }

        // Originals are never disabled, so after either branch each slot falls back to its
        // original, or to empty if the renderer had none there.
        for (int i = 0; i < MaxMaterialNum; ++i)
        {
            MaterialInfo materialInfo = GetNextMaterialInfo(i);
            SetCurMaterialInfo(i, materialInfo);
        }

        RefreshUseMaterials();
    }

    /// <summary>
    /// Returns the enabled entry with the highest priority in the slot, or null; on equal priority
    /// the earlier entry wins, since only a strictly higher value replaces it.
    /// </summary>
    private MaterialInfo GetNextMaterialInfo(int slot)
    {
        MaterialInfo materialInfo = null;
        for (int i = 0; i < _materialInfoList.Count; ++i)
        {
            if(_materialInfoList[i]._slot == slot)
            {
                if(_materialInfoList[i]._isEnable)
                {
                    if(materialInfo == null || materialInfo._priority < _materialInfoList[i]._priority)
                        materialInfo = _materialInfoList[i];
                }
            }
        }
        return materialInfo;
    }

    private void SetCurMaterialInfo(int slot, MaterialInfo materialInfo)
    {
        if(materialInfo != null)
        {
            _curMaterialIndexs[slot]    = materialInfo._index;
            _curMaterials[slot]         = materialInfo._material;
        }
        else
        {
            _curMaterialIndexs[slot]    = -1;
            _curMaterials[slot]         = null;
        }
    }

    /// <summary>
    /// Packs non-empty slots in slot order: slot 0 A, slot 1 empty, slot 2 C gives [A, C]. The
    /// array is reused when the count is unchanged and is null when every slot is empty.
    /// </summary>
    private void RefreshUseMaterials()
    {
        int count = 0;
        for(int i = 0; i < MaxMaterialNum; ++i)
        {
            if(_curMaterials[i] != null)
                count++;
        }

        if(count == 0)
        {
            _useMaterials = null;
        }
        else
        {
            if(_useMaterials == null || _useMaterials.Length != count)
            {
                _useMaterials = new Material[count];
            }

            int index = 0;
            for(int i = 0; i < MaxMaterialNum; ++i)
            {
                if(_curMaterials[i] != null)
                {
                    _useMaterials[index] = _curMaterials[i];
                    index++;
                }
            }
        }

        _renderer.materials = _useMaterials;
    }   
}
