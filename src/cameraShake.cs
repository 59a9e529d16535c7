using UnityEngine;

/// <summary>
/// Sits on "Main Camera": DoShake jolts the camera for shakeTime seconds, then puts it back where it was.
/// </summary>
public class cameraShake : MonoBehaviour
{
    public float shakeTime = 0.5f;
    public float shakeAmount = 0.3f;
    Vector3 basePos;
    float remaining;

    public void DoShake()
    {
        if (remaining <= 0)
        {
            basePos = transform.localPosition;
        }
        remaining = shakeTime;
    }

    void Update()
    {
        if (remaining > 0)
        {
            remaining -= Time.deltaTime;
            if (remaining > 0)
                transform.localPosition = basePos + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
            else
                transform.localPosition = basePos;
        }
    }
}
