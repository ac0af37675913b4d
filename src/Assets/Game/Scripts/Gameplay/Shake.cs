/*
 * Shakes a transform for length seconds by swinging its scale, its Z rotation or both along a sine
 * wave, then eases both back. With CurrentScale off, the shake is centred on unit scale and the
 * scale eases back to one. With it on, each frame multiplies the current scale, and the scale
 * eases back to the value captured in Start. The timer is never reset in this code, so the shake
 * plays once.
 */
using UnityEngine;

public class Shake : MonoBehaviour {
    [Header("Settings")]
    public bool CurrentScale = true;
    public float length = 3;
    public bool scale=true;
    public float shakeMultiplier=0.05f;
    public float shakeSpeed = 80;
    public float offSpeed=5;
    
    public bool rotate;
    private float time;
    /// <summary>
    /// Holds the scale captured in Start, which the CurrentScale mode eases back to.
    /// </summary>
    private Vector2 curScale;
    
    float currentRotateZ;
    void Start () {
        curScale = transform.localScale;
    }
	void Update () {
        if (!CurrentScale)
        {
            if (time < length)
            {
                time += Time.deltaTime;
                // With shakeMultiplier at 0.05, the scale swings between 0.95 and 1.05. A
                // shakeSpeed of 80 rad/s is about 12.7 swings per second.
                if (scale)
                    transform.localScale = Vector3.one * (1 + Mathf.Sin(time * shakeSpeed) * shakeMultiplier);
                // Rotation reuses the same amplitude as a Z angle in degrees, so 0.05 tilts the
                // object by at most 0.05 degrees.
                if (rotate)
                    transform.eulerAngles = Vector3.forward * Mathf.Sin(time * shakeSpeed) * shakeMultiplier;

            }
            else
            {
                // Lerp with deltaTime*offSpeed closes a fixed fraction of the remaining gap each
                // frame. At 60 fps with offSpeed 5 that is about 8% per frame, so the value
                // approaches the target but never lands on it exactly.
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * offSpeed);

                currentRotateZ = transform.eulerAngles.z;
                // LerpAngle takes the shortest way round, so a z of 359 eases up toward 360 rather
                // than back through 180.
                currentRotateZ = Mathf.LerpAngle(currentRotateZ, 0, Time.deltaTime * offSpeed);
                transform.eulerAngles = new Vector3(0, 0, currentRotateZ);

            }

        }
        else
        {
            if (time < length)
            {
                time += Time.deltaTime;
                if (scale)
                    transform.localScale = transform.localScale *(1 + Mathf.Sin(time * shakeSpeed) * shakeMultiplier);
                if (rotate)
                    transform.eulerAngles = Vector3.forward * Mathf.Sin(time * shakeSpeed) * shakeMultiplier;

            }
            else
            {
                transform.localScale = Vector3.Lerp(transform.localScale, curScale, Time.deltaTime * offSpeed) ;

                currentRotateZ = transform.eulerAngles.z;
                currentRotateZ = Mathf.LerpAngle(currentRotateZ, 0, Time.deltaTime * offSpeed);
                transform.eulerAngles = new Vector3(0, 0, currentRotateZ);

            }
        }
	}
}
