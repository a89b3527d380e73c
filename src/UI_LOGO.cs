/*
 * Runs a timed splash: the logo fades in over 1 s and holds, then a white overlay fades in. Once
 * the overlay is opaque the logo is cleared, the back is hidden and the overlay fades out; the UI
 * closes about 6 s after showing.
 */
using UnityEngine;
using System.Collections;

public class UI_LOGO : UIBase {

    public GameObject LOGO;
    public GameObject Logo_white;
    public GameObject Logo_back;
    protected override void OnShow()
    {
        base.OnShow();
        TweenAlpha.Begin(Logo_white, 0.5f, 0);
        // Makes the logo transparent at once, so the coroutine's fade-in starts from zero.
        TweenAlpha.Begin(LOGO, 0, 0);
        StartCoroutine("Logocontrol");
    }

    private IEnumerator Logocontrol() {
        TweenAlpha.Begin( LOGO, 1f, 1);

        yield return new WaitForSeconds(3.0f);

        TweenAlpha ta = TweenAlpha.Begin(Logo_white, 1, 1);
        ta.SetOnFinished(new EventDelegate.Callback(()=>{
            TweenAlpha.Begin(LOGO, 0, 0);
            Logo_back.SetActive(false);
        }));
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(Logo_white, 0.5f, 0);
        yield return new WaitForSeconds(2);

        UIManager.Instance.CloseUI("UI_LOGO");
    }
    protected override void OnHide()
    {
        base.OnHide();
    }
}
