/*
 * Fades one float material property on this object and its children from the from value to the to
 * value over time seconds. Start gathers each renderer's material, and Begin, Revert or autoStart
 * run the fade coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Art_AlphaControl : MonoBehaviour {
    public bool autoStart;
    List<Material> mats = new List<Material>();

    public float from = 0.15f;
    public float to = 0.6f;
    public float time = 1f;
    public string alphaKey = string.Empty;

    void Start() {
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++) {
            // Renderer.material gives each renderer its own instance, so the fade leaves the
            // shared asset untouched.
            mats.Add(renderers[i].material);
        }
        if (autoStart)
            StartCoroutine("OnAlpha");
    }

    IEnumerator OnAlpha() {
        float percent = 0f;
        while (percent < 1f) {
            // With time 1 and frames of 0.25 s, percent runs 0.25, 0.5, 0.75, 1, giving 0.2625,
            // 0.375, 0.4875, 0.6 with the defaults; the clamp caps the last step at the to value.
            percent += Time.deltaTime / time;
            mats.ForEach((m) => {
                m.SetFloat(alphaKey, Mathf.Lerp(from, to, Mathf.Clamp01(percent)));
            });
            yield return null;
        }
    }

    public void Begin() {
        StartCoroutine("OnAlpha");
    }

    public void Revert() {
        // The swap is kept, so a later Begin also fades in the reversed direction.
        var tmp = from;
        from = to;
        to = tmp;
        StartCoroutine("OnAlpha");
    }
}
