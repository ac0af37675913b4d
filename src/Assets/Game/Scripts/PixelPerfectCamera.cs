/*
 * On Awake, in edit mode too, sets the camera's orthographic size to Height divided by
 * PixelToUnit, which is 720/100 = 7.2 with the defaults, and logs the camera's pixel size. Objects
 * without a Camera are left unchanged.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PixelPerfectCamera : MonoBehaviour {
    public float Height=720;    
    public float PixelToUnit=100;
    void Awake()
    {
        if (gameObject.GetComponent<Camera>())
        {
            gameObject.GetComponent<Camera>().orthographicSize = Height / PixelToUnit;
            print("Camera Height:"+gameObject.GetComponent<Camera>().pixelHeight + " Width:"+gameObject.GetComponent<Camera>().pixelWidth);
        }
    }
}
