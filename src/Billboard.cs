/*
 * Copies the assigned camera's rotation onto this object every LateUpdate, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Billboard : MonoBehaviour
{
    public Transform _followCameraTransform;

    void LateUpdate()
    {
        if (null != _followCameraTransform)
        {
            transform.rotation = _followCameraTransform.rotation;
        }
    }
}
