/*
 * Fades the materials of this object and its children over time seconds, chosen per material. A
 * _BlendAmount float goes from 0.15 to 0.6; otherwise the alpha of a _TintColor colour goes from
 * 0.3 to 1. Start collects the materials, and autoStart or Begin runs the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Art_AlphaControl_ForAsia : MonoBehaviour {
    public bool autoStart;
    List<Material> mats = new List<Material>();
    /// <summary>
    /// Scratch colour reused for each material inside the fade loop.
    /// </summary>
    Color tmpColor;

    string alphaKey_1 = "_BlendAmount";
    string alphaKey_2 = "_TintColor";

    float from_1 = 0.15f;
    float to_1 = 0.6f;
    float from_2 = 0.3f;
    float to_2 = 1f;

    public float time = 2.0f;

    void Start() {
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++) {
            mats.Add(renderers[i].material);
        }
        if (autoStart)
            StartCoroutine("OnAlpha");
    }

    IEnumerator OnAlpha() {
        float percent = 0f;
        while (percent < 1f) {
            percent += Time.deltaTime / time;
            mats.ForEach((m) => {
                // A material with both properties only gets _BlendAmount; one with neither is left
                // alone.
                if (m.HasProperty(alphaKey_1)) {
                    m.SetFloat(alphaKey_1, Mathf.Lerp(from_1, to_1, Mathf.Clamp01(percent)));
                } else if(m.HasProperty(alphaKey_2)){
                    // Only alpha is replaced, so the tint's red, green and blue stay as they were.
                    tmpColor = m.GetColor(alphaKey_2);
                    tmpColor.a = Mathf.Lerp(from_2, to_2, Mathf.Clamp01(percent));
                    m.SetColor(alphaKey_2, tmpColor);
                }
            });
            yield return null;
        }
    }

    public void Begin() {
        StartCoroutine("OnAlpha");
    }
}
