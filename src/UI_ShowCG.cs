/*
 * Plays an opening CG sequence. ControlAlpha fades three textures from CGPhotoNameList in and out
 * one after another, then hands over to WaitForAside, which fades the narration panel and its
 * three labels in and out and closes the screen. Coroutines are started and stopped by name, which
 * StopCoroutine(string) needs to find them. Clicking the background skips to the next photo, or
 * closes the screen once the photos are done, and the return button closes at once. On hide, the
 * first showing also raises IsPlayCartoon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CG界面
/// </summary>
public class UI_ShowCG : UIBase
{
    public UITexture CGPhoto;
    private TweenAlpha ta;
    private int cgIndex;
    public List<Texture2D> CGPhotoNameList = new List<Texture2D>();
    public UISprite Aside;
    public UISprite RefeshWhite;
    public UILabel AsideOne;
    public UILabel AsideTwo;
    public UILabel AsideThree;
    /// <summary>
    /// Character cursor shared by WaitForAside_Tmp's three typing loops, reset to 0 before each.
    /// </summary>
    private int index;

    private const string firstStr = "哥哥说，书中的世界里，有一个神奇的娃娃。";
    private const string secondStr = "对着娃娃许愿，就可以实现美好的愿望。";
    private const string thirdStr = "可愿望，那是什么呢。。。";

    protected override void OnShow()
    {
        base.OnShow();
        StartCoroutine("ControlAlpha");
    }


    IEnumerator ControlAlpha()
    {
        // Each photo takes 4.5 s: a 1 s fade in inside the 2.5 s wait, then a 2 s fade out and a 2
        // s wait, so three photos take 13.5 s; CGPhotoNameList needs at least three textures.
        while (cgIndex < 3)
        {
            CGPhoto.mainTexture = CGPhotoNameList[cgIndex];
            ta = TweenAlpha.Begin(CGPhoto.gameObject, 1.0f, 1.0f);
            yield return new WaitForSeconds(2.5f);
            TweenAlpha.Begin(CGPhoto.gameObject, 2.0f, 0.0f);
            yield return new WaitForSeconds(2);
            cgIndex += 1;
        }
        // Always true after the loop; also reached at once when a click raised cgIndex to 3 and
        // restarted this coroutine.
        if (cgIndex >= 3)
        {
            CGPhoto.gameObject.SetActive(false);
            StartCoroutine("WaitForAside");
        }
    }




    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if (clickedObj.name == "ReturnButton")
        {
            StopCoroutine("WaitForAside");
            StopCoroutine("ControlAlpha");
            UIManager.Instance.CloseUI("UI_ShowCG", true);
        }
        if (clickedObj.name == "Background")
        {
            // Skipping makes the photo transparent at once and restarts ControlAlpha on the next
            // index; a click at index 2 makes it 3, so the restart goes straight to the narration.
            if (cgIndex < 3)
            {
                StopCoroutine("ControlAlpha");
                CGPhoto.alpha = 0;
                cgIndex++;
                StartCoroutine("ControlAlpha");
            }
            else
            {
                UIManager.Instance.CloseUI("UI_ShowCG", true);
            }


        }
    }

    IEnumerator WaitForAside()
    {
        // Timeline: the panel fades in over 0.25 s while the labels are snapped transparent, the
        // labels fade in 1 s apart, hold 1.6 s and fade out 1 s apart, then the white overlay
        // shows and the screen closes 0.5 s later, about 7.35 s in all.
        float alphaDuration = 1.0f;
        TweenAlpha.Begin(Aside.gameObject, 0.25f, 1.0f);
        TweenAlpha.Begin(AsideOne.gameObject, 0, 0);
        TweenAlpha.Begin(AsideTwo.gameObject, 0, 0);
        TweenAlpha.Begin(AsideThree.gameObject, 0, 0);
        yield return new WaitForSeconds(0.25f);
        TweenAlpha.Begin(AsideOne.gameObject, alphaDuration, 1.0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(AsideTwo.gameObject, alphaDuration, 1.0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(AsideThree.gameObject, alphaDuration, 1.0f);
        yield return new WaitForSeconds(1.6f);
        TweenAlpha.Begin(AsideOne.gameObject, alphaDuration, 0.0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(AsideTwo.gameObject, alphaDuration, 0.0f);
        yield return new WaitForSeconds(1);
        TweenAlpha.Begin(AsideThree.gameObject, alphaDuration, 0.0f);
        yield return new WaitForSeconds(1);
        RefeshWhite.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.CloseUI("UI_ShowCG", true);
    }

    IEnumerator WaitForAside_Tmp()
    {
        TweenAlpha.Begin(Aside.gameObject, 1f, 1.0f);
        
        yield return new WaitForSeconds(0.5f);

        // Relies on Aside's first three children carrying UILabels, in display order.
        UILabel label_first = Aside.transform.GetChild(0).GetComponent<UILabel>();
        UILabel label_second = Aside.transform.GetChild(1).GetComponent<UILabel>();
        UILabel label_third = Aside.transform.GetChild(2).GetComponent<UILabel>();

        index = 0;
        // Appends one character every 0.1 s, so each line takes 0.1 s per character of its text.
        while (index < firstStr.Length)
        {
            yield return new WaitForSeconds(0.1f);
            label_first.text = getStrByIndex(label_first.text, firstStr, index);
            index += 1;
        }

        index = 0;
        while (index < secondStr.Length)
        {
            yield return new WaitForSeconds(0.1f);
            label_second.text = getStrByIndex(label_second.text, secondStr, index);
            index += 1;
        }

        index = 0;
        while (index < thirdStr.Length)
        {
            yield return new WaitForSeconds(0.1f);
            label_third.text = getStrByIndex(label_third.text, thirdStr, index);
            index += 1;
        }

        yield return new WaitForSeconds(1.0f);
        RefeshWhite.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        UIManager.Instance.CloseUI("UI_ShowCG", true);
    }

    private string getStrByIndex(string curStr, string str, int index)
    { 
        // Guards empty text; otherwise returns curStr with the character at index appended, so
        // curStr "ab", str "abc" and index 2 give "abc".
        if(str.Length <= 0)
            return string.Empty;

        return curStr + str.Substring(index, 1);
    }

    protected override void OnHide()
    {
        base.OnHide();
        // Only the narration coroutine is stopped here.
        StopCoroutine("WaitForAside");
        // IsFirstGame 0 marks the first showing: IsPlayCartoon is raised and the flag set to 1, so
        // later hides skip it.
        if (SaveDataManager.IsFirstGame == 0)
        {
            UIManager.UIEventNotify(UIEventType.IsPlayCartoon, true);
            SaveDataManager.IsFirstGame = 1;
        }

    }
}
