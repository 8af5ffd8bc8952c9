using UnityEngine;
using UnityEngine.UI;
using GameClient;

/// <summary>
/// Transform setters that scripts call as methods, beside GameObjectExtension.
/// </summary>
public static class TransformExtension
{
    public static void SetVisible(this Transform t, bool visible)
    {
        t.gameObject.SetActive(visible);
    }

    public static void SetScale(this Transform t, float x, float y, float z)
    {
        t.localScale = new Vector3(x, y, z);
    }

    public static void SetPosition(this Transform t, float x, float y, float z)
    {
        t.position = new Vector3(x, y, z);
    }

    public static void SetRotation(this Transform t, float x, float y, float z)
    {
        t.eulerAngles = new Vector3(x, y, z);
    }

    /// <summary>
    /// Sets the Image's sprite from the atlas bundle, or GameConfig.DefaultSprite when the sprite
    /// is not there; a Transform without an Image is left alone.
    /// </summary>
    public static void SetSprite(this Transform t, string atlasBundleName, string spriteName)
    {
        Image image = t.GetComponent<Image>();
        if (image != null)
        {
            Sprite sprite = AssetManager.GetInstance().GetSprite(atlasBundleName, spriteName);
            image.sprite = sprite != null ? sprite : GameConfig.DefaultSprite;
        }
    }

    /// <summary>
    /// Hands the material to the MaterialController on the same object.
    /// </summary>
    public static void SetMainMaterial(this Transform t, Material material)
    {
        MaterialController controller = t.GetComponent<MaterialController>();
        if (controller != null)
        {
            controller.SetMainMaterial(material);
        }
    }
}
