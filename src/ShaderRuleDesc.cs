/*
 * Per-shader rules listing properties that a child material should share with a parent. Init
 * resolves each property name to a shader ID and builds a map keyed by shader name, and it must
 * run before any lookup. ApplyRule copies the listed properties from parent to child, keyed by the
 * child's shader, and ClearRule resets them to neutral values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SLua;

[DoNotToLua]
public class ShaderRuleDesc : ScriptableObject
{
    [Serializable]
    [DoNotToLua]
    public enum ShaderPropType
    {
        Texture,
        Color,
        Float,
        Int,
        Vector,
    }

    [Serializable]
    [DoNotToLua]
    public class ShaderProperty
    {
        /// <summary>
        /// Filled in by Init from _propertyName; any stored value is overwritten.
        /// </summary>
        public int                       _propertyID;
        public string                    _propertyName;
        public ShaderPropType            _propertyType;
    }

    [Serializable]
    [DoNotToLua]
    public class ShaderRuleItem
    {
        public string                                       _shaderName;
        public List<ShaderProperty>                         _extendPropList;
    }

    [SerializeField]
    private List<ShaderRuleItem>                            _shaderRuleList = new List<ShaderRuleItem>();
    private Dictionary<string, ShaderRuleItem>              _shaderRuleMap;

    /// <summary>
    /// Does its work only once, so IDs are resolved a single time; a null _extendPropList or two
    /// rules with the same shader name throw here.
    /// </summary>
    public void Init()
    {
        if(_shaderRuleMap == null)
        {
            _shaderRuleMap = new Dictionary<string, ShaderRuleItem>();
            for (int i = 0; i < _shaderRuleList.Count;++i )
            {
                for(int j = 0; j < _shaderRuleList[i]._extendPropList.Count; ++j)
                {
                    _shaderRuleList[i]._extendPropList[j]._propertyID = Shader.PropertyToID(_shaderRuleList[i]._extendPropList[j]._propertyName);
                }
                _shaderRuleMap.Add(_shaderRuleList[i]._shaderName, _shaderRuleList[i]);
            }
        }
    }

    /// <summary>
    /// Throws if Init has not run, because the map is still null.
    /// </summary>
    public ShaderRuleItem GetShaderRuleItem(string name)
    {
        ShaderRuleItem item = null;
        if(_shaderRuleMap.TryGetValue(name, out item))
        {
            return item;
        }
        return null;
    }

    /// <summary>
    /// Null when the shader has no rule, which makes ApplyRule and ClearRule do nothing.
    /// </summary>
    private List<ShaderProperty> GetShaderRuleList(string name)
    {
        ShaderRuleItem item = GetShaderRuleItem(name);
        if(item != null)
        {
            return item._extendPropList;
        }
        return null;
    }

    /// <summary>
    /// Copies only properties that both materials have and skips the rest silently. The lookup uses
    /// the child's shader, so the parent's shader needs no rule of its own.
    /// </summary>
    public void ApplyRule(Material child, Material parent)
    {
        if (parent == null || child == null)
            return;

        List<ShaderProperty> list = GetShaderRuleList(child.shader.name);
        if(list != null)
        {
            ShaderProperty prop = null;
            for(int i = 0; i < list.Count;++i)
            {
                prop = list[i];
                if(child.HasProperty(prop._propertyID) && parent.HasProperty(prop._propertyID))
                {
                    // Each property carries its own type, so one rule can mix textures, colors,
                    // numbers and vectors.
                    switch(prop._propertyType)
                    {
                        case ShaderPropType.Texture:
                            child.SetTexture(prop._propertyID, parent.GetTexture(prop._propertyID));
                            break;
                        case ShaderPropType.Color:
                            child.SetColor(prop._propertyID, parent.GetColor(prop._propertyID));
                            break;
                        case ShaderPropType.Float:
                            child.SetFloat(prop._propertyID, parent.GetFloat(prop._propertyID));
                            break;
                        case ShaderPropType.Int:
                            child.SetInt(prop._propertyID, parent.GetInt(prop._propertyID));
                            break;
                        case ShaderPropType.Vector:
                            child.SetVector(prop._propertyID, parent.GetVector(prop._propertyID));
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets each listed property the material has: textures to null, colors to black, floats and
    /// ints to 0, vectors to zero.
    /// </summary>
    public void ClearRule(Material material)
    {
        if (material == null)
            return;

        List<ShaderProperty> list = GetShaderRuleList(material.shader.name);
        if(list != null)
        {
            ShaderProperty prop = null;
            for(int i = 0; i < list.Count;++i)
            {
                prop = list[i];
                if(material.HasProperty(prop._propertyID))
                {
                    switch(prop._propertyType)
                    {
                        case ShaderPropType.Texture:
                            material.SetTexture(prop._propertyID, null);
                            break;
                        case ShaderPropType.Color:
                            material.SetColor(prop._propertyID, Color.black);
                            break;
                        case ShaderPropType.Float:
                            material.SetFloat(prop._propertyID, 0.0f);
                            break;
                        case ShaderPropType.Int:
                            material.SetInt(prop._propertyID, 0);
                            break;
                        case ShaderPropType.Vector:
                            material.SetVector(prop._propertyID, Vector4.zero);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }    
}
