using UnityEngine;

/// <summary>
/// A Delay of -1 means never play, or done. With Looping on it replays every Duration seconds,
/// counted from the previous start.
/// </summary>
public class Art_LightDelay : MonoBehaviour {//灯光动画延迟播放，可设置是否循环
    public float Delay;
    public bool Looping = false;
    public float Duration;
    // Use this for initialization
    void Start() {
        // Stopped and dark until the delay has passed.
        animation.Stop();
        light.intensity = -0;
    }

    // Update is called once per frame
    void Update() {
        if (Time.time > Delay && Delay != -1) {
            animation.Play();
            Delay = Delay + Duration;
            if (Looping != true) {
                Delay = -1;
            }
        }

    }
}
