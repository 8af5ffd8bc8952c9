/*
 * Makes a UI element ignore raycasts inside a set of rectangles and sends the same rectangles to
 * the Image's material as _Points_Num and _Points. Rectangles are queued with AddPoints and take
 * effect only after UpdatePoints copies them into points.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
[System.Serializable]
public class MultiRectMask : MonoBehaviour, ICanvasRaycastFilter
{

    public Vector4[] points;
    private System.Collections.ArrayList pointsList = new System.Collections.ArrayList();
    // Use this for initialization
    RectTransform _rectTransform;
    void Start()
    {
        _rectTransform = this.GetComponent<RectTransform>();
    }

    public void AddPoints(float x, float y, float z, float w)
    {
        pointsList.Add(new Vector4(x, y, z, w));
    }

    public void UpdatePoints()
    {
        //必须先转换到Vector4[]
        points = new Vector4[pointsList.Count];
        for (int i = 0; i < pointsList.Count; i++)
        {
            points[i] = (Vector4)pointsList[i];
        }

        Image image = this.GetComponent<Image>();
        Material material = image.material;
        material.SetInt("_Points_Num", points.Length);
        material.SetVectorArray("_Points", points);
    }

    public void ClearPoints()
    {
        pointsList.Clear();
    }

    public float getCross(Vector2 p1, Vector2 p2, Vector2 p)
    {
        return (p2.x - p1.x) * (p.y - p1.y) - (p.x - p1.x) * (p2.y - p1.y);
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        Vector2 point;

        RectTransformUtility.ScreenPointToLocalPointInRectangle(_rectTransform, sp, eventCamera, out point);

        // Each Vector4 is a local-space rectangle with corners (x,w), (x,y), (z,y), (z,w). A point
        // is inside when both pairs of opposite edges give cross products of the same sign. For
        // rectangle (0,0,10,10) and point (5,5) all four are 50, so the hit is rejected; points on
        // an edge also count as inside.
        for (int i = 0; i < points.Length; i++)
        {
            Vector4 p= points[i];
            Vector2 a = new Vector2(p.x, p.w);
            Vector2 b = new Vector2(p.x, p.y);
            Vector2 c = new Vector2(p.z, p.y);
            Vector2 d = new Vector2(p.z, p.w);

            if (getCross(a, b, point) * getCross(c, d, point) >= 0 && getCross(b, c, point) * getCross(d, a, point) >= 0)
                return false;
        }

        return true;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
