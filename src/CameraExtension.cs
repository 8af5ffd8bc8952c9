/*
 * Extension methods on Camera that convert points between screen, world and RectTransform-local
 * space, build rays, and turn camera-relative input into a ground direction, returning coordinates
 * as separate floats through out parameters. Every method writes into three shared static scratch
 * vectors rather than allocating, so a result is kept only in the out values.
 */
using System;

using UnityEngine;

public static class CameraExtension
{
    static Vector2 tempVec2;
    static Vector2 tempVec2_1;
    static Vector3 tempVec3;

    public static void ScreenToWorldPos(this Camera camera, float x, float y, out float resultX, out float resultY)
    {
        // Depth is the near clip plane, so the result is the point on the near plane under that
        // screen position.
        tempVec3.Set(x, y, camera.nearClipPlane);
        tempVec3 = camera.ScreenToWorldPoint(tempVec3);
        resultX = tempVec3.x;
        resultY = tempVec3.y;
    }

    public static void WorldToScreenPos(this Camera camera, float x, float y, float z, out float resultX, out float resultY)
    {
        tempVec3.Set(x, y, z);
        tempVec3 = camera.WorldToScreenPoint(tempVec3);
        resultX = tempVec3.x;
        resultY = tempVec3.y;
    }

    public static void ScreenToUIPos(this Camera camera, RectTransform rectTransform, float x, float y, out float resultX, out float resultY)
    {
        tempVec2.Set(x, y);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, tempVec2, camera, out tempVec2_1);
        resultX = tempVec2_1.x;
        resultY = tempVec2_1.y;
    }

    public static void CameraToWorldDir2D(this Camera camera, float x, float z, out float resultX, out float resultZ)
    {
        // Right and forward are weighted by x and z, y is dropped and the XZ vector is normalized;
        // a zero XZ part stays zero.
        tempVec3 = camera.transform.right * x + camera.transform.forward * z;
        tempVec2.Set(tempVec3.x, tempVec3.z);
        tempVec2.Normalize();
        resultX = tempVec2.x;
        resultZ = tempVec2.y;
    }

    public static bool IsTouchInsideUI(this Camera camera, RectTransform rectTransform, float x, float y)
    {
        tempVec2.Set(x, y);
        return RectTransformUtility.RectangleContainsScreenPoint(rectTransform, tempVec2, camera);
    }

    public static float GetSceneUIDistance(this Camera camera, float scaleFactor)
    {
        float verticalSize = Screen.height * scaleFactor * 0.5f;

        // Example: a 1080 px screen, scaleFactor 1 and a 60 degree field of view give 540 / tan
        // 30° ≈ 935 units.
        return verticalSize / Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
    }

    public static Ray ScreenPointToRay(this Camera camera, float x, float y)
    {
        tempVec3.Set(x, y, 0.0f);
        return camera.ScreenPointToRay(tempVec3);
    }

    public static void SetTimeScale(this Camera camera, float scale)
    {
        Time.timeScale = scale;
    }
}
