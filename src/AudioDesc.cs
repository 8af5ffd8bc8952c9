/*
 * Holds serialized lists of music clips and sound clips in an asset and returns clips by clip
 * name. Each name-to-clip dictionary is built on the first lookup of its kind. Music and sounds
 * keep separate lists and dictionaries, so the same name can appear in both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SLua;

[CustomLuaClass]
/// <summary>
/// 音效ScriptObject
/// </summary>
public class AudioDesc : ScriptableObject
{
    [SerializeField]
    private List<AudioClip> _musicList = new List<AudioClip>();
    [SerializeField]
    private List<AudioClip> _soundList = new List<AudioClip>();
    private Dictionary<string, AudioClip> _musicDict;
    private Dictionary<string, AudioClip> _soundDict;

    /// <summary>
    /// 获取音乐
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public AudioClip GetMusic(string name)
    {
        if (_musicDict == null)
        {
            _musicDict = new Dictionary<string, AudioClip>();
            for (int i = 0; i < _musicList.Count; i++)
            {
                // Add throws if two clips share a name. The dictionary is built only once, so list
                // changes made after the first lookup are not seen.
                _musicDict.Add(_musicList[i].name, _musicList[i]);
            }
        }

        AudioClip clip = null;
        // An unknown name leaves clip null, so callers get null instead of an exception.
        _musicDict.TryGetValue(name, out clip);
        return clip;
    }

    /// <summary>
    /// 获取音效
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public AudioClip GetSound(string name)
    {
        if (_soundDict == null)
        {
            _soundDict = new Dictionary<string, AudioClip>();
            for (int i = 0; i < _soundList.Count; i++)
            {
                _soundDict.Add(_soundList[i].name, _soundList[i]);
            }
        }

        AudioClip clip = null;
        _soundDict.TryGetValue(name, out clip);
        return clip;
    }
}
