/*
 * Exposes per-property setters and DOTween tweens for overlay materials looked up by name in
 * _materialInfoMap. Unknown names are silently ignored, and so is every original material, since
 * only overlays are registered there.
 */
using UnityEngine;
using SLua;
using DG.Tweening;

partial class MaterialController : MonoBehaviour
{
    public void SetCommonMaterialColor(string name, int id, float r, float g, float b, float a)
    {
        MaterialInfo info = null;
        if (_materialInfoMap.TryGetValue(name, out info))
        {
            info._material.SetColor(id, new Color(r, g, b, a));
        }
    }

    /// <summary>
    /// Sets the start color at once, then tweens from it to the target over dur seconds, reading
    /// and writing the material on each step through the captured info.
    /// </summary>
    public void DoCommonMaterialColor(string name, int id, float dur, float r, float g, float b, float a, float tr, float tg, float tb,float ta)
    {
        MaterialInfo info = null;
        if (_materialInfoMap.TryGetValue(name, out info))
        {
            info._material.SetColor(id, new Color(r, g, b, a));
            DOTween.To(()=> info._material.GetColor(id), (v)=>info._material.SetColor(id,v), new Color(tr, tg, tb, ta), dur);
        }
    }

    public void SetCommonMaterialFloat(string name, int id, float value)
    {
        MaterialInfo info = null;
        if (_materialInfoMap.TryGetValue(name, out info))
        {
            info._material.SetFloat(id, value);
        }
    }

    /// <summary>
    /// Same pattern for a float: value is applied first, then tweened to tvalue.
    /// </summary>
    public void DoCommonMaterialFloat(string name, int id, float dur, float value, float tvalue)
    {
        MaterialInfo info = null;
        if (_materialInfoMap.TryGetValue(name, out info))
        {
            info._material.SetFloat(id, value);
            DOTween.To(() => info._material.GetFloat(id), (v) => info._material.SetFloat(id, v), tvalue, dur);
        }
    }

    public void SetCommonMaterialInt(string name, int id, int value)
    {
        MaterialInfo info = null;
        if (_materialInfoMap.TryGetValue(name, out info))
        {
            info._material.SetInt(id, value);
        }
    }

    /// <summary>
    /// Same pattern through DOTween's int overload, so the setter receives int values between value
    /// and tvalue.
    /// </summary>
    public void DoCommonMaterialInt(string name, int id, float dur, int value, int tvalue)
    {
        MaterialInfo info = null;
        if (_materialInfoMap.TryGetValue(name, out info))
        {
            info._material.SetInt(id, value);
            DOTween.To(() => info._material.GetInt(id), (v) => info._material.SetInt(id, v), tvalue, dur);
        }
    }

    public void SetCommonMaterialTexture(string name, int id, Texture texture)
    {
        MaterialInfo info = null;
        if (_materialInfoMap.TryGetValue(name, out info))
        {
            info._material.SetTexture(id, texture);
        }
    }
}
