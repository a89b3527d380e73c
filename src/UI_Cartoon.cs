/*
 * Plays an opening cartoon made of scenes (Cartoons), where each scene's children are pictures
 * carrying TweenAlpha and/or TweenPosition. Mouse clicks in Update drive it in pairs. The first
 * click starts PlayTween for the current picture, using a play type chosen by ReturnType from the
 * scene and picture indices. The second click snaps that picture to its tween end values and moves
 * to the next picture. When a scene's pictures run out, the next scene is activated; a click past
 * the last scene closes the UI and reports whether this was the first game. OnHide rewinds every
 * tween so the next show starts fresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCommon;

/// <summary>
/// 开场动画界面
/// </summary>

public class UI_Cartoon : UIBase
{
    /// <summary>
    /// Each child of a scene needs a UISprite, plus whichever tweens its play type uses.
    /// </summary>
    public GameObject[] Cartoons;
    public enum ePlayType
    {
        AlphaOnly,
        PositionOnly,
        AlphaFirst,
        PositionFirst,
        Both,
        Null
    }
    /// <summary>
    /// Overwritten by ReturnType on every click, so this initial value is never used for playback.
    /// </summary>
    private ePlayType playType = ePlayType.AlphaFirst;

    public UISprite Black;

    private int currentPic;//正在播的图片
    private int currentCartoon;//正在播的幕
    /// <summary>
    /// Clicks since the last EndTween: 1 starts the picture's tween, 2 finishes it.
    /// </summary>
    private int clickCount;
    protected override void OnHide()
    {
        base.OnHide();

        // Puts every picture back to its tweens' from values and disables the tweens, so a later
        // show replays from the start.
        for (int i = 0; i < Cartoons.Length; i++)
        {

            for (int j = 0; j < Cartoons[i].transform.childCount; j++)
            {
                if (GetTweenAlpha(i, j))
                {
                    Cartoons[i].transform.GetChild(j).GetComponent<UISprite>().alpha = GetTweenAlpha(i, j).from;
                    GetTweenAlpha(i, j).enabled = false;

                }

                if (GetTweenPosition(i, j))
                {
                    Cartoons[i].transform.GetChild(j).transform.localPosition = GetTweenPosition(i, j).from;
                    GetTweenPosition(i, j).enabled = false;
                }
            }
        }

        // After the rewind, the second picture of the first scene is hidden and the first
        // picture's alpha tween is enabled again.
        Cartoons[0].transform.GetChild(1).GetComponent<UISprite>().alpha = 0f;
        GetTweenAlpha(0,0).enabled = true;
    }

    protected override void OnShow()
    {
        base.OnShow();

        // Full-screen black backdrop, 20 px larger than the screen. Its collider is resized to
        // match so it catches clicks anywhere.
        Black.width = (int)NGUITools.screenSize.x + 20;
        Black.height = (int)NGUITools.screenSize.y + 20;
        Black.GetComponent<BoxCollider>().size = new Vector3(Black.width, Black.height, 1);

        //设置相应的参数
        currentPic = 0;
        currentCartoon = 0;
        clickCount = 0;

        //载入第一幕
        ShowCratoon();
    }
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
            clickCount ++;
            // Moves on once currentPic passes the last child index. For example, a scene with 4
            // pictures advances after the fourth EndTween sets currentPic to 4. After the last
            // scene currentCartoon equals Cartoons.Length, and PlayTween then closes the UI on
            // this same click.
            if (currentPic > Cartoons[currentCartoon].transform.childCount-1)
            {

                currentCartoon++;
                currentPic = 0;
                ShowCratoon();
            }

            playType = ReturnType();
            if (clickCount == 1)
            {
                // Started by name so that EndTween's StopCoroutine("PlayTween") can stop it.
                StartCoroutine("PlayTween");
            }
            else if (clickCount == 2)
            {
                EndTween();
            }

           
        }

    }

    IEnumerator PlayTween()
    {
        // At the end, IsFirstGame 0 sends true and sets it to 1; IsFirstGame 1 sends false.
        if (currentCartoon == Cartoons.Length)
        {
            UIManager.Instance.CloseUI("UI_Cartoon", true);

            if (SaveDataManager.IsFirstGame == 0)
            {
                UIManager.UIEventNotify(UIEventType.IsPlayCartoon, true);
                SaveDataManager.IsFirstGame = 1;            
            }
            else if (SaveDataManager.IsFirstGame == 1)
            {
                UIManager.UIEventNotify(UIEventType.IsPlayCartoon, false);
            }
        }
        else
        {
            // ePlayType.Null matches no branch, so nothing plays. The two-second waits only space
            // out the tweens and do not block clicks.
            if (playType == ePlayType.Both)
            {
                GetTweenAlpha(currentCartoon, currentPic).PlayForward();
                GetTweenPosition(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
            else if (playType == ePlayType.AlphaFirst)
            {
                GetTweenAlpha(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
                GetTweenPosition(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
            else if (playType == ePlayType.PositionFirst)
            {
                GetTweenPosition(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
                GetTweenAlpha(currentCartoon, currentPic).PlayForward();
              
                yield return new WaitForSeconds(2f);
            }
            else if (playType == ePlayType.PositionOnly)
            {
                GetTweenPosition(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
            else if (playType == ePlayType.AlphaOnly)
            {
                GetTweenAlpha(currentCartoon, currentPic).PlayForward();
                yield return new WaitForSeconds(2f);
            }
        }

    }

    void EndTween()
    {
        StopCoroutine("PlayTween");

        // Unity's implicit bool check on a component: false when the picture has no TweenAlpha.
        if (GetTweenAlpha(currentCartoon, currentPic))
        {
            // Jumps to the tween's to value so that skipping looks the same as letting it finish.
            Cartoons[currentCartoon].transform.GetChild(currentPic).GetComponent<UISprite>().alpha = GetTweenAlpha(currentCartoon, currentPic).to;
            GetTweenAlpha(currentCartoon, currentPic).enabled = false;

        }

        if (GetTweenPosition(currentCartoon, currentPic))
        {
            Cartoons[currentCartoon].transform.GetChild(currentPic).transform.localPosition = GetTweenPosition(currentCartoon, currentPic).to;
            GetTweenPosition(currentCartoon, currentPic).enabled = false;
        }

        // Moves to the next picture and starts a new click pair.
        currentPic++;
        clickCount = 0;

    }

    /// <summary>
    /// Only the current scene stays active; when currentCartoon equals Cartoons.Length, all scenes
    /// are turned off.
    /// </summary>
    public void ShowCratoon()
    {
        for (int i = 0; i < Cartoons.Length; i++)
        {
            if (i == currentCartoon)
            { Cartoons[i].SetActive(true); }
            else
            { Cartoons[i].SetActive(false); }
        }
    }

    /// <summary>
    /// Fixed table. Scene 0, pictures 0–3: PositionOnly, Both, PositionOnly, AlphaFirst. Scene 1:
    /// AlphaFirst for picture 0, AlphaOnly for the rest. Scene 2: AlphaOnly. Anything else,
    /// including scene 0 picture 4, returns Null.
    /// </summary>
    public ePlayType ReturnType()
    {
        if (currentCartoon == 0)
        {
            if (currentPic == 0)
            {
                return ePlayType.PositionOnly;
            }
            if (currentPic == 1)
            {
                return ePlayType.Both;
            }
            if (currentPic == 2)
            {
                return ePlayType.PositionOnly;
            }
            if (currentPic == 3)
            {
                return ePlayType.AlphaFirst;
            }
        }
        if (currentCartoon == 1)
        {


            if (currentPic == 0)
            {
                return ePlayType.AlphaFirst;
            }

            return ePlayType.AlphaOnly;

        }
        if (currentCartoon == 2)
        {

            return ePlayType.AlphaOnly;
        }

        return ePlayType.Null;
    }
   /// <summary>
   /// GetComponent returns null when the tween is missing, and PlayTween calls PlayForward without
   /// checking, so each picture needs the tweens its play type uses.
   /// </summary>
   TweenAlpha GetTweenAlpha(int i, int j)
    {
        return Cartoons[i].transform.GetChild(j).GetComponent<TweenAlpha>();
    }

   TweenPosition GetTweenPosition(int i, int j)
   {
       return Cartoons[i].transform.GetChild(j).GetComponent<TweenPosition>();
   }

}
