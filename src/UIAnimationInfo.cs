using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Created for UIAtlasDesc.
/// </summary>
[System.Serializable]
public class UIAnimationInfo
{
    public string _animName;
    public List<Sprite> _spriteList = new List<Sprite>();
}
