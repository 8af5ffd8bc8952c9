/*
 * Clears its mesh while staying a raycast target, so input lands on an area that draws nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 它是一个不可见的UI空元素，常驻后台响应鼠标点击事件而不显示出来
/// </summary>
public class NoDrawingRayCast : MaskableGraphic
{
    protected NoDrawingRayCast()
    {
        useLegacyMeshGeneration = false;
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        //不绘制几何体,这样就是一个完全透明的区域了
        toFill.Clear();
    }
}
