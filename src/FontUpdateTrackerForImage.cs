using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells tracked HeadInfoImages when their font's texture is rebuilt.
/// </summary>
public static class FontUpdateTrackerForImage
{
    private static List<HeadInfoImage> _images = new List<HeadInfoImage>();

    static FontUpdateTrackerForImage()
    {
        Font.textureRebuilt += RebuildForFont;
    }

    public static void TrackText(HeadInfoImage image)
    {
        if (!_images.Contains(image))
            _images.Add(image);
    }

    public static void UntrackText(HeadInfoImage image)
    {
        _images.Remove(image);
    }

    // The font is compared at rebuild time, so a font set after tracking still counts.
    private static void RebuildForFont(Font font)
    {
        foreach (HeadInfoImage image in _images.ToArray())
        {
            if (image.font == font)
                image.FontTextureChanged();
        }
    }
}
