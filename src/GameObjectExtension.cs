/*
 * Extension methods that let a GameObject be re-parented, reset, positioned, scaled, rotated,
 * given a material or moved to another layer, mostly by forwarding each call to its transform,
 * renderer or layer.
 */
using UnityEngine;

/// <summary>
/// 可以用UnityEngine.GameObject.func方式调用这些扩展函数
/// SLua的打包因为传入引用没有处理Setter导致的死引用问题,所以这些功能扩展给打包做起来麻烦还不如直接写在这
/// </summary>
public static class GameObjectExtension
{
    public static void SetParent(this GameObject go, Transform parent, bool posStay)
    {
        go.transform.SetParent(parent, posStay);
    }

    public static void SetParent(this GameObject go, GameObject parentObj, bool posStay)
    {
        go.transform.SetParent(parentObj.transform, posStay);
    }
    
    /// <summary>
    /// Reset makes the object visible, sets its scale to 1,1,1, and puts its position and rotation
    /// back to Vector3.zero and Quaternion.identity.
    /// </summary>
    public static void Reset(this GameObject go)
    {
        go.transform.SetVisible(true);
        go.transform.SetScale(1, 1, 1);
        go.transform.SetPositionAndRotation(Vector3.zero, Quaternion.identity);
    }

    public static void SetPosition(this GameObject go, float x, float y, float z)
    {
        go.transform.SetPosition(x, y, z);
    }

    public static void SetScale(this GameObject go, float x, float y, float z)
    {
        go.transform.SetScale(x, y, z);
    }

    public static void SetRotation(this GameObject go, float x, float y, float z)
    {
        go.transform.SetRotation(x, y, z);
    }

    /// <summary>
    /// The material is assigned through sharedMaterial, so no per-object material copy is made
    /// here; objects without a Renderer are left unchanged.
    /// </summary>
    public static void SetMaterial(this GameObject go, Material material)
    {
        var r = go.GetComponent<Renderer>();
        if (r != null)
        {
            r.sharedMaterial = material;
        }
    }

    public static int SetLayer(this GameObject go, int layer)
    {
        // The previous layer is returned so the caller can restore it later.
        var oldLayer = go.layer;
        go.layer = layer;
        return oldLayer;
    }

    //设置层级，若changeChildren为true则包含所有的孩子
    public static void SetLayer(this GameObject go, int layer, bool changeChildren)
    {
        // With changeChildren true, each child's whole subtree is visited depth-first by
        // recursion; with false, only this object changes.
        go.layer = layer;
        if (changeChildren)
        {
            foreach (Transform t in go.transform)
            {
                SetLayer(t.gameObject, layer, changeChildren);
            }
        }
    }
}
