/*
 * An Image that also gives its canvas renderer a separate alpha texture. SetAlphaTexture stores
 * it, using black when null, and marks the material dirty so that UpdateMaterial applies one
 * material, the main texture and the stored alpha texture.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ImageEtc : Image{
    [SerializeField]
    private Texture _alphaTexture;

    protected override void Awake(){
        base.Awake();
    }
    protected override void UpdateMaterial(){
        if (!IsActive()) return;
        canvasRenderer.materialCount = 1;
        canvasRenderer.SetMaterial(materialForRendering,0);
        canvasRenderer.SetTexture(mainTexture);
        canvasRenderer.SetAlphaTexture(_alphaTexture);
    }
    public void SetAlphaTexture(Texture alphaTexture){
        _alphaTexture = alphaTexture == null ? Texture2D.blackTexture : alphaTexture;
        SetMaterialDirty();
    }
}
