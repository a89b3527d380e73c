/// <summary>
/// Splash screen that fades its _TweenAlpha sprite on a timed coroutine, hides itself, and resets
/// the sprite on hide.
/// </summary>
public class UI_SplashScreen : UIBase {
    public UnityEngine.GameObject _TweenAlpha;
    protected override void OnShow() {
        base.OnShow();
        this.StartCoroutine("Play");
    }
    /// <summary>
    /// _parameterExtend, cast to bool, picks the long path (start transparent, fade in after 1.52
    /// s, hold, fade out, 3.42 s) or the short one (fade out after 0.4 s, 0.9 s).
    /// </summary>
    private System.Collections.IEnumerator Play() {
        if ((bool)_parameterExtend)
        {
            this._TweenAlpha.GetComponent<UISprite>().alpha = 0f;
            yield return new UnityEngine.WaitForSeconds(1.52f);
            TweenAlpha.Begin(this._TweenAlpha, 0.15f, 1f);
            yield return new UnityEngine.WaitForSeconds(0.9f);
            TweenAlpha.Begin(this._TweenAlpha, 1f, 0f);
            yield return new UnityEngine.WaitForSeconds(1f);
            this.Hide();
        } else {
            yield return new UnityEngine.WaitForSeconds(0.4f);
            TweenAlpha.Begin(this._TweenAlpha, 0.5f, 0f);
            yield return new UnityEngine.WaitForSeconds(0.5f);
            this.Hide();
        }
    }
    protected override void OnHide() {
        this.StopCoroutine("Play");
        // Restores full opacity and removes the TweenAlpha component that TweenAlpha.Begin added,
        // so the next show starts from a visible sprite.
        this._TweenAlpha.GetComponent<UISprite>().alpha = 1f;
        UnityEngine.Object.Destroy(this._TweenAlpha.GetComponent<TweenAlpha>());
        base.OnHide();
    }
}
