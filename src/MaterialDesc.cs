/*
 * Serialized asset listing materials, each with a slot and a priority. Init builds a lookup keyed
 * by material name, which GetMaterialItem needs, while the count and index accessors read the list
 * directly.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SLua;

[DoNotToLua]
public class MaterialDesc : ScriptableObject
{
    [Serializable]
    [DoNotToLua]
    public class MaterialItem
    {
        public Material  _material;
        public int       _priority;
        public int       _slot;
    }

    [SerializeField]
    private List<MaterialItem>                       _materialList = new List<MaterialItem>();
    private Dictionary<string, MaterialItem>         _materialMap;

    /// <summary>
    /// Builds the map only once; two entries whose materials share a name make Dictionary.Add
    /// throw.
    /// </summary>
    public void Init()
    {
        if(_materialMap == null)
        {
            _materialMap = new Dictionary<string, MaterialItem>();
            for (int i = 0; i < _materialList.Count;++i)
            {
                _materialMap.Add(_materialList[i]._material.name, _materialList[i]);
            }
        }
    }

    public MaterialItem GetMaterialItem(string name)
    {
        MaterialItem item = null;
        if (_materialMap.TryGetValue(name, out item))
        {
            return item;
        }
        return null;
    }

    public int GetMaterialCount()
    {
        return _materialList.Count;
    }

    /// <summary>
    /// Returns null when index is at or beyond the count.
    /// </summary>
    public MaterialItem GetMaterialItemByIndex(int index)
    {
        if(index < _materialList.Count)
        {
            return _materialList[index];
        }
        return null;
    }
}
