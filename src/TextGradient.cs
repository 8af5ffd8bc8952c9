using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal static class SetPropertyUtilityExt
{
    public static bool SetColor(ref Color currentValue, Color newValue)
    {
        if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
            return false;

        currentValue = newValue;
        return true;
    }

    public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
    {
        if (currentValue.Equals(newValue))
            return false;

        currentValue = newValue;
        return true;
    }

    public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
    {
        if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
            return false;

        currentValue = newValue;
        return true;
    }
}

[AddComponentMenu("UI/Effects/Text Color Gradient")]

[RequireComponent(typeof(Text))]
public class TextGradient : BaseMeshEffect
{
    public enum GradientDir
    {
        HOR,
        VER
    }

    public Color colorSrc = Color.white;
    public Color colorDst = Color.green;
    public GradientDir gradientDir = GradientDir.VER;

#if UNITY_EDITOR
    protected override void OnValidate()
    {
        base.OnValidate();
        if (graphic != null)
            graphic.SetVerticesDirty();
    }
#endif

    protected TextGradient()
    { }

    static void setColor(List<UIVertex> verts, int index, Color32 c)
    {
        UIVertex vertex = verts[index];

        vertex.color = c;

        verts[index] = vertex;
    }

    void ModifyVertices(List<UIVertex> verts)
    {
        if (gradientDir == GradientDir.HOR)
        {
            for (int i = 0; i < verts.Count; i += 6)
            {
                setColor(verts, i, colorSrc);
                setColor(verts, i + 1, colorDst);
                setColor(verts, i + 2, colorDst);
                setColor(verts, i + 3, colorDst);
                setColor(verts, i + 4, colorSrc);
                setColor(verts, i + 5, colorSrc);
            }
        }
        else if (gradientDir == GradientDir.VER)
        {
            for (int i = 0; i < verts.Count; i += 6)
            {
                setColor(verts, i, colorSrc);
                setColor(verts, i + 1,colorSrc);
                setColor(verts, i + 2, colorDst);
                setColor(verts, i + 3, colorDst);
                setColor(verts, i + 4, colorDst);
                setColor(verts, i + 5, colorSrc);
            }
        }
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var verts = new List<UIVertex>(vh.currentVertCount);
        vh.GetUIVertexStream(verts);
        
        ModifyVertices(verts);

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }
}
