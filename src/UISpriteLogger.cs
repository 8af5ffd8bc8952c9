/*
 * Holds a serialized list of transform path, asset path and sprite name records, exposed through
 * spriteInfoList; it runs in edit mode and allows one per object.
 */
using System.Collections.Generic;
using UnityEngine;
[DisallowMultipleComponent]
[ExecuteInEditMode]
[SLua.DoNotToLua]
public class UISpriteLogger : MonoBehaviour
{
    [System.Serializable]
    public class SpriteInfo
    {
        public string _transformPath;
        public string _assetPath;
        public string _spriteName;
    }

    [SerializeField]
    private List<SpriteInfo> _spriteInfoList = new List<SpriteInfo>();
    public List<SpriteInfo> spriteInfoList{ get{ return _spriteInfoList; } }

    void Start ()
    {

    }
}
