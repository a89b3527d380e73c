using UnityEngine;

/// <summary>
/// Pops its screen in each time it is shown: from a smaller scale up to full size, and back to full
/// alpha after a close animation has faded it out.
/// </summary>
public class UIScaleControl : MonoBehaviour
{
    private const float duration = 0.15f;

    void OnEnable()
    {
        transform.localScale = Vector3.one * 0.8f;
        TweenScale.Begin(gameObject, duration, Vector3.one);
        TweenAlpha.Begin(gameObject, duration, 1f);
    }
}
