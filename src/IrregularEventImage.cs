/*
 * Makes the Image ignore clicks on pixels with alpha below 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class IrregularEventImage : MonoBehaviour
{
    void Awake()
    {
        var img = GetComponent<Image>();
        img.alphaHitTestMinimumThreshold = 0.5f;
    }
}
