/*
 * Lets callers set a PhysicsRaycaster's eventMask by passing a plain int layer mask.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public static class PhysicsRaycasterExtension
{
    public static void SetEventMask(this PhysicsRaycaster r,int mask)
    {
        r.eventMask = mask;
    }
}
