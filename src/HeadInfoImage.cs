/*
 * An Image whose texture comes from a font's material when a font is set. While enabled it is
 * registered with FontUpdateTrackerForImage, which calls FontTextureChanged so the image redraws
 * when the font texture changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadInfoImage : Image{
    [SerializeField]
    private Font _font;
    public Font font{
        get { return _font; }
        set { _font = value; SetMaterialDirty(); }
    }
    public override Texture mainTexture{
        get { return _font != null ? _font.material.mainTexture : base.mainTexture; }
    }
    protected override void OnEnable(){
        base.OnEnable();
        FontUpdateTrackerForImage.TrackText(this);
    }

    protected override void OnDisable(){
        base.OnDisable();
        FontUpdateTrackerForImage.UntrackText(this);
    }
   
    public void FontTextureChanged(){
        // This catches a destroyed Unity object that the tracker still holds.
        if (!this)
            return;

        if (!IsActive())
            return;

        // Dirty flags cannot be queued while the canvas is already rebuilding, so during a rebuild
        // the geometry is regenerated at once.
        if (CanvasUpdateRegistry.IsRebuildingGraphics() || CanvasUpdateRegistry.IsRebuildingLayout())
            UpdateGeometry();
        else
            SetAllDirty();
    }
}
