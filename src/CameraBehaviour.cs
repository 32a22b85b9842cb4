/*
 * Fixes the camera's aspect ratio (width over height) at 0.6 when the scene starts.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour 
{
    void Start()
    {
        Camera cam = GetComponent<Camera>();
        cam.aspect = 0.6f;
    }
}
