/*
 * Turns this object with the main camera each frame, keeping the rotation it had at start as a
 * fixed offset.
 */
using UnityEngine;

namespace Code
{
    public class BillboardFx : MonoBehaviour
    {
        private Transform _cameraTransform;
        private Quaternion _originalRotation;

        private void Start()
        {
            Camera mainCamera = Camera.main;
            if (mainCamera == null)
            {
                Debug.LogError("No main camera found!");
                return;
            }

            _cameraTransform = mainCamera.transform;
            _originalRotation = transform.rotation;
        }

        private void Update()
        {
            // The saved rotation is applied first in the object's own frame, then the camera's
            // rotation on top.
            transform.rotation = _cameraTransform.rotation * _originalRotation;
        }
    }
}
