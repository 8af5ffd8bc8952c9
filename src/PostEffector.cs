/*
 * Sits on a camera and forwards Unity's pre-render and image-render events to callbacks that
 * script code sets. With no image callback, the source is copied to the destination unchanged, so
 * the frame still reaches its target.
 */
using UnityEngine;
using SLua;

[CustomLuaClassAttribute]
public class PostEffector : MonoBehaviour
{
    public delegate void PreRenderDelegate();// Before Renderから呼ばれる
    public delegate RenderTexture RenderImageDelegate(RenderTexture src, RenderTexture dst); // RenderImageから呼ばれる

    private PreRenderDelegate      _preRenderDelegate = null;
    private RenderImageDelegate _renderImageDelegate = null;

    public void SetPreRenderCallback(PreRenderDelegate func)
    {
        // Each call replaces the previous callback, and passing null disables it.
        this._preRenderDelegate = func;
    }

    public void SetRenderImageCallback(RenderImageDelegate func)
    {
        this._renderImageDelegate = func;
    }

    public void OnPreRender()
    {
        if(this._preRenderDelegate != null)
        {
            this._preRenderDelegate();
        }
    }

    public void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        if(this._renderImageDelegate != null)
        {
            // The returned texture is ignored, so the callback must write into dst itself.
            this._renderImageDelegate(src, dst);
        }else
        {
            Graphics.Blit(src, dst);
        }
    }
}
