/*
 * Serialized shader list searched linearly by name; GetShader returns the first match, or null
 * when no shader has that name.
 */
using UnityEngine;
using System.Collections.Generic;
using SLua;

[CustomLuaClass]
public class ShaderDesc : ScriptableObject
{
    [SerializeField]
    private List<Shader>                             _shaderList = new List<Shader>();

    public Shader GetShader(string name)
    {
        for (int i = 0; i < _shaderList.Count;++i)
        {
            if (_shaderList[i].name == name)
                return _shaderList[i];
        }

        return null;
    }
}
