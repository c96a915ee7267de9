/*
 * Eases the camera each frame toward targetPos with SmoothDamp, whose running speed is kept in
 * velocity; raising isShake starts a shakeTime countdown that jitters the position meanwhile.
 */
using UnityEngine;

/// <summary>
/// Sits on the main camera and moves it smoothly to targetPos; isShake shakes it briefly.
/// </summary>
public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;

    public Vector3 targetPos;
    public bool isShake;

    public Vector3 velocity = Vector3.zero;
    public float smoothTime = 0.3f;
    public float shakeTime = 0.3f;
    public float shakeRange = 0.1f;

    private float shakeCount;

    void Awake()
    {
        instance = this;
        targetPos = transform.position;
    }

    void Update()
    {
        if (isShake)
        {
            shakeCount = shakeTime;
            isShake = false;
        }
        transform.position = Vector3.SmoothDamp(transform.position, targetPos, ref velocity, smoothTime);
        if (shakeCount > 0)
        {
            shakeCount -= Time.deltaTime;
            // The jitter is added after SmoothDamp, so the next frame's damping starts from the
            // shaken position; z gets no offset.
            transform.position = transform.position + new Vector3(Random.Range(-shakeRange, shakeRange), Random.Range(-shakeRange, shakeRange), 0);
        }
    }
}
