/*
 * Holds serialized sprite, texture and animation lists for an atlas, with name lookups exposed to
 * Lua. CheckInit lazily builds the sprite, alpha-texture and animation dictionaries, and the
 * sprite, alpha and animation lookups call it first. GetTexture and GetMainTexture read the
 * texture list directly instead.
 */
using System.Collections.Generic;
using UnityEngine;
using SLua;

[CustomLuaClass]
public class UIAtlasDesc : ScriptableObject
{
    [SerializeField]
    private List<Sprite> _spriteList = new List<Sprite>();

    [SerializeField]
    private List<Texture2D> _textureList = new List<Texture2D>();

    [SerializeField]
    private List<UIAnimationInfo> _animationInfoList = new List<UIAnimationInfo>();

    private Dictionary<string, Sprite> _spriteMap;
    private Dictionary<string, List<Sprite>> _animationSpriteMap;
    private Dictionary<string, Texture> _alphaTextureMap;

    public List<Sprite> spriteList { get { return _spriteList; } }
    public void CheckInit()
    {
        if (_spriteMap == null)
        {
            _spriteMap = new Dictionary<string, Sprite>();
            for(int i = 0; i < _spriteList.Count; ++i)
            {
                // Dictionary.Add throws on a second sprite with the same name, so sprite names
                // must be unique.
                _spriteMap.Add(_spriteList[i].name, _spriteList[i]);
            }
        }

        if (_alphaTextureMap == null)
        {
            _alphaTextureMap = new Dictionary<string, Texture>();
            for(int i = 0; i < _textureList.Count;++i)
            {
                if(_textureList[i].name.EndsWith("_alpha"))
                {
                    // An alpha texture is keyed by its name with _alpha removed, so icon_alpha is
                    // found with GetAlphaTexture("icon"); Replace removes every occurrence.
                    _alphaTextureMap.Add(_textureList[i].name.Replace("_alpha",string.Empty), _textureList[i]);
                }
            }
        }

        AnimationInfoListToSpritesDict();
    }

    public void AnimationInfoListToSpritesDict()
    {
        if (_animationSpriteMap == null)
        {
            _animationSpriteMap = new Dictionary<string, List<Sprite>>();

            for (int i = 0; i < _animationInfoList.Count; ++i)
            {
                // Indexer assignment lets a repeated animation name overwrite the earlier entry;
                // the stored value is the same list object.
                _animationSpriteMap[_animationInfoList[i]._animName] = _animationInfoList[i]._spriteList;
            }
        }
    }

    public Sprite GetSprite(string name)
    {
        CheckInit();

        Sprite sprite = null;
        _spriteMap.TryGetValue(name, out sprite);
        return sprite;
    }
    public Texture GetTexture(string name)
    {
        // Linear search by exact name; the first match wins and null comes back when none matches.
        for (int i = 0; i < _textureList.Count; ++i)
        {
            if (_textureList[i].name == name)
                return _textureList[i];
        }
        return null;
    }
    public Texture GetAlphaTexture(string name)
    {
        CheckInit();
        Texture texture = null;
        if (_alphaTextureMap.TryGetValue(name, out texture))
            return texture;

        return null;
    }
    public Texture GetMainTexture()
    {
        // The first texture in the serialized list counts as the main one; an empty list returns
        // null.
        if (_textureList.Count > 0)
            return _textureList[0];
        return null;
    }
    public List<Sprite> GetAnimationSprites(string animName)
    {
        CheckInit();
        List<Sprite> spriteList = null;
        _animationSpriteMap.TryGetValue(animName, out spriteList);
        return spriteList;
    }
}
