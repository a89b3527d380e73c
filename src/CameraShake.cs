using UnityEngine;

/// <summary>
/// Shakes an object (the run camera) for a time by a random offset of up to strength.
/// </summary>
public class CameraShake : MonoBehaviour
{
    float time;
    float existTime;
    float strength;
    bool decay;
    public bool useBlur;
    Vector3 lastOffset = Vector3.zero;

    /// <summary>
    /// Adds the shake to target, or restarts the one it has. With decay the shake weakens to
    /// nothing by the end.
    /// </summary>
    public static void SetShake(GameObject target, float time, bool decay, float strength, bool useBlur)
    {
        if (target == null)
        {
            return;
        }

        CameraShake shake = target.GetComponent<CameraShake>();
        if (shake == null)
        {
            shake = target.AddComponent<CameraShake>();
        }
        shake.existTime = time;
        shake.time = 0f;
        shake.decay = decay;
        shake.strength = strength;
        shake.useBlur = useBlur;
    }

    /// <summary>
    /// Runs after the follow camera placed the object; last frame's offset is taken away first,
    /// so the offsets never add up when nothing else moves the object.
    /// </summary>
    void LateUpdate()
    {
        transform.position -= lastOffset;
        time += Time.deltaTime;
        if (time >= existTime)
        {
            lastOffset = Vector3.zero;
            Destroy(this);
            return;
        }

        float s = decay ? strength * (1f - time / existTime) : strength;
        lastOffset = new Vector3(Random.Range(-s, s), Random.Range(-s, s), Random.Range(-s, s));
        transform.position += lastOffset;
    }
}
