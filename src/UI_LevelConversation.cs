/*
 * Runs one step of an in-level cutscene conversation: cloned 3D figures are placed in a holder
 * object that a separate camera draws over the scene, and a speech bubble or face sprite is shown
 * beside them. OnShow reads the step's content and extra figures from the show parameter, or reads
 * a bool that leaves only the skip button. The holder and camera are built on the first show and
 * reused by later steps until UnloadAsset destroys them. Figures are tracked in targetObjs by the
 * name Unity gives a clone, so a prefab already on stage is moved rather than cloned again. Each
 * step places the main figure, sets its dialog, audio and animation, removes listed figures, then
 * places the extra ones.
 */
using UnityEngine;
using Aperture.DataDriven;
using System.Collections.Generic;
using System.Collections;
using System;

public class UI_LevelConversation : UIBase
{
    public UI_Guide_Dialog levelDialog;
    public UISprite levelFace;
    public UISprite levelMask;    //蒙版,将UI层和特效层联系
    private GameObject _uiObj = null;

    /// <summary>
    /// Figures currently on stage. FindObj looks them up by exact name, so this path keeps at most
    /// one clone per prefab name.
    /// </summary>
    private List<GameObject> targetObjs = new List<GameObject>();
    /// <summary>
    /// Fallback clips tried in this order once a one-shot animation stops; the first clip the
    /// figure's Animation has is looped.
    /// </summary>
    private string[] _animNames = new string[] { "stand", "run", "tujingling01", "idle" };
    private GameObject _conversationCamera = null;
    private UIConversationContent content = null;
    private List<UIConversationOther> others = null;
    /// <summary>
    /// Set when the show parameter is a bool rather than a dialog event; a step shown this way
    /// places no figures and no dialog.
    /// </summary>
    private bool onlySkipButton = false;

    /// <summary>
    /// Destroys every figure plus the shared holder and camera, after taking the mask back out of
    /// the holder; the next step builds the holder and camera again.
    /// </summary>
    public void UnloadAsset()
    {
        targetObjs.ForEach(go => Destroy(go));
        targetObjs.Clear();
        levelMask.transform.parent = transform;
        Destroy(_uiObj);
        Destroy(_conversationCamera);
    }

    protected override void OnShow()
    {
        base.OnShow();

        onlySkipButton = false;
        try
        {
            // If the parameter is not an Event_ShowUIDialog, the `as` cast gives null and reading
            // content throws. The catch then unboxes the parameter as a bool, and any other type
            // throws out of OnShow.
            content = (_parameterExtend as Event_ShowUIDialog).content;
            others = (_parameterExtend as Event_ShowUIDialog).others;
        }
        catch (Exception)
        {
            onlySkipButton = (bool)_parameterExtend;
        }

        // All three are hidden first so a bubble or face from the previous step does not stay up;
        // the dialog path below shows only one of the two.
        levelDialog.gameObject.SetActive(false);
        levelMask.gameObject.SetActive(false);
        levelFace.gameObject.SetActive(false);

	    if(onlySkipButton)
	    {
	        return;
	    }

        levelMask.gameObject.SetActive(true);

        // Runs only when no holder exists, either on the first show or after UnloadAsset. Later
        // steps keep the same holder, camera and mask placement.
        if (_uiObj == null)
        {
            _uiObj = new GameObject("_UIObj");
            _uiObj.AddComponent<UIPanel>();
            
            //移动层
            GameObject followObj = null;
            // With a follow camera, the holder sits at a fixed offset from it. Without one, the
            // main camera is followed and the holder gets a fixed world position, turned 90
            // degrees about Y.
            if(RuntimeGlobalValue.FollowCameraObj)
            {
                followObj = RuntimeGlobalValue.FollowCameraObj;
                _uiObj.transform.position = followObj.transform.position - (new Vector3(8.14f, 0.35f, 2f));
            }
            else
            {
                followObj = GameObject.FindWithTag("MainCamera");
                _uiObj.transform.position = new Vector3(-2.2f, -0.61f, 5.86f);
                _uiObj.transform.eulerAngles = Vector3.up * 90;
            }


            _conversationCamera = new GameObject("_ConversationCamera");
            _conversationCamera.transform.position = followObj.transform.position;
            _conversationCamera.transform.eulerAngles = followObj.transform.eulerAngles;
            _conversationCamera.AddComponent<Camera>();
            _conversationCamera.camera.fieldOfView = 20f;
            // A camera with higher depth draws later. The depth-only clear keeps what lower-depth
            // cameras drew and lets the figures render on top of it.
            _conversationCamera.camera.depth = RuntimeGlobalValue.FollowCameraObj != null ? 98 : 99;
            // The mask value 896 is 128 + 256 + 512, so it covers layers 7, 8 and 9. Layer 9 is
            // the layer given to the mask and to every cloned figure.
            _conversationCamera.camera.cullingMask = 896;
            _conversationCamera.camera.clearFlags = CameraClearFlags.Depth;

            //层变换
            levelMask.transform.parent = _uiObj.transform;
            levelMask.height = 130;
            levelMask.width = 240;
            levelMask.gameObject.layer = 9;
            levelMask.transform.position = _conversationCamera.transform.position;
            levelMask.transform.localPosition = new Vector3(7.14f, 0.47f, 2);
            levelMask.transform.eulerAngles = _conversationCamera.transform.eulerAngles;
        }

        string cloneNameFormat = "{0}(Clone)";
        // For a prefab named "A", the name becomes "A(Clone)", which is the name Instantiate gives
        // the copy.
        string targetName = string.Format(cloneNameFormat,content.FollowTarget.name);
        if (FindObj(targetName) == null)
        {
            
            SetObject(content.FollowTarget, content.TargetPosition);
            SetDialog(content.Name, content.Content, content.TargetPosition, content.FaceSprite,content.FollowTarget.name);
        }
        else
        {
            MoveObject(targetName, content.TargetPosition);
            SetDialog(content.Name, content.Content, content.TargetPosition, content.FaceSprite,content.FollowTarget.name);
        }

        // Audio and animation come after placement because SetAnimation finds the figure by its
        // clone name.
        SetAudio(targetName, content.AudioPlayer);
        SetAnimation(targetName, content.AnimationName, content.LoopAnim);


        // Removals run after the main figure is set. A listed name with no clone on stage is
        // skipped.
        content.RemoveList.ForEach(o=> { string removeName = string.Format(cloneNameFormat, o.name);
            if (FindObj(removeName) != null)
            {
                
                RemoveObject(removeName);
            }
        });


        // Extra figures follow the same clone-or-move rule. They share the single AudioSource used
        // by SetAudio, so the last non-null clip in the list is the one heard.
        others.ForEach(o=> { string otherName = string.Format(cloneNameFormat,o.AddedObject.name);
            if(FindObj(otherName)==null)
            {
                SetObject(o.AddedObject, o.AddedPosition);
            }
            else
            {
                MoveObject(otherName, o.AddedPosition);
            }
            SetAudio(otherName, o.AudioPlayer);
            SetAnimation(otherName, o.AnimationName, o.LoopAnim);
        });

    }

    GameObject FindObj(string name)
    {
        return targetObjs.Find(o=>o.gameObject.name==name);
    }
    /// <summary>
    /// Clones the prefab under the holder and moves the whole clone to layer 9, which the
    /// conversation camera's mask includes. It then scales, turns and places the clone and records
    /// it in targetObjs.
    /// </summary>
    void SetObject(GameObject go, LocalPosition type)
    {
        GameObject newObj = Instantiate(go) as GameObject;
        newObj.transform.parent = _uiObj.transform;

        NGUITools.SetLayer(newObj.gameObject, 9);

        // The checks run in order and the first substring that matches wins. A name that matches
        // none of them is scaled by 1.5.
        if (newObj.name.Contains("grace"))
        {
            newObj.transform.localScale = Vector3.one * 2f;
        }
        else if (newObj.name.Contains("tujingling"))
        {
            newObj.transform.localScale = Vector3.one * 1.65f;
        }
        else if (newObj.name.Contains("xiaodingdang"))
        {
            newObj.transform.localScale = Vector3.one * 2.5f;
        }
        else if (newObj.name.Contains("fengjingling"))
        {
            newObj.transform.localScale = Vector3.one * 2f;
            // Only this branch also attaches an effect to the clone.
            EffectAssetManager.CreateEffect("BOSS_fengjingling", newObj.transform, null);
        }
        else if(newObj.name.Contains("xuanfu")||newObj.name.Contains("chongci"))
        {
            newObj.transform.localScale = Vector3.one * 0.7f;
        }
        else
        {
            newObj.transform.localScale = Vector3.one * 1.5f;
        }
        // The three Right slots face 135 degrees about Y; every other slot, None included, faces
        // 45 degrees.
        if (type == LocalPosition.Right_Left || type == LocalPosition.Right_Middle || type == LocalPosition.Right_Right)
        {
            newObj.transform.localEulerAngles = new Vector3(0, 135, 0);
        }
        else
        {
            newObj.transform.localEulerAngles = new Vector3(0, 45, 0);
        }

        if(newObj.name.Contains("xuanfu")||newObj.name.Contains("chongci"))
        {
            // Negating the whole Euler vector flips the yaw, so 135 becomes -135 and 45 becomes
            // -45.
            newObj.transform.localEulerAngles *= -1;
        }
        newObj.transform.localPosition = GetPosition(type);
        targetObjs.Add(newObj);
    }

    void SetDialog(string pName, string pContent, LocalPosition type,string pFace,string followTargetName="")
    {
        // Non-empty text shows the bubble and empty text shows the face sprite, so a step never
        // shows both. Any speaker name other than the two listed leaves the name label's text as
        // it was.
        if (pContent != string.Empty)
        {
            levelDialog.gameObject.SetActive(true);
            if (pName == "双双")
            {
                levelDialog.Name.text = "Gracia";
            }
            else if (pName == "飞飞")
            {
                levelDialog.Name.text = "Joy";
            }
            
            levelDialog.Content.text = pContent;
            // Left slots put the bubble at x -150, unrotated. Right slots put it at x 150 and turn
            // it and each child 180 degrees about Y. None puts it at x 150, unrotated. Any other
            // value leaves the bubble where it was.
            switch (type)
            {
                // Left
                case LocalPosition.Left_Left:
                case LocalPosition.Left_Middle:
                case LocalPosition.Left_Right:
                    levelDialog.transform.localPosition = new Vector3(-150f, 200f, 0); 
                    levelDialog.transform.localEulerAngles = new Vector3(0, 0, 0);
                    for (int i = 0; i < levelDialog.transform.childCount; i++)
                    {
                        levelDialog.transform.GetChild(i).localEulerAngles = new Vector3(0, 0, 0);
                    }
                    break;
                // Right
                case LocalPosition.Right_Left:
                case LocalPosition.Right_Middle:
                case LocalPosition.Right_Right:
                    levelDialog.transform.localPosition = new Vector3(150f, 200f, 0);
                    levelDialog.transform.localEulerAngles = new Vector3(0, 180, 0);
                    for (int i = 0; i < levelDialog.transform.childCount; i++)
                    {
                        levelDialog.transform.GetChild(i).localEulerAngles = new Vector3(0, 180, 0);
                    }
                    // For this follow target, the right-side bubble is centred at x 0 instead of x
                    // 150.
                    if (followTargetName.Contains("tujingling"))
                    {
                        levelDialog.transform.localPosition = new Vector3(0f, 200f, 0);
                    }

                    break;
                // None
                case LocalPosition.None:
                    levelDialog.transform.localPosition = new Vector3(150f, 200f, 0f);
                    levelDialog.transform.localEulerAngles = new Vector3(0, 0, 0);
                    for (int i = 0; i < levelDialog.transform.childCount; i++)
                    {
                        levelDialog.transform.GetChild(i).localEulerAngles = new Vector3(0, 0, 0);
                    }
                    
                    break;

            }
        }
        else
        {
            SetFace(pFace, type);
        }
    }

    void SetFace(string pFace, LocalPosition type)
    {
        levelFace.gameObject.SetActive(true);
        levelFace.spriteName = pFace;
        // The face uses the same side positions as the bubble, but None places it at the panel
        // origin.
        switch (type)
        {
            // Left
            case LocalPosition.Left_Left:
            case LocalPosition.Left_Middle:
            case LocalPosition.Left_Right:
                levelFace.transform.localPosition = new Vector3(-150f, 200f, 0);
                levelFace.transform.localEulerAngles = new Vector3(0f, 0f, 0);
                break;
            // Right
            case LocalPosition.Right_Left:
            case LocalPosition.Right_Middle:
            case LocalPosition.Right_Right:
                levelFace.transform.localPosition = new Vector3(150f, 200f, 0);
                levelFace.transform.localEulerAngles = new Vector3(0, 180, 0);
                break;
            // None
            case LocalPosition.None:
                levelFace.transform.localPosition = new Vector3(0f, 0f, 0f);
                levelFace.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                break;
            default:
                break;
        }
        // This sprite overrides the side chosen above and always sits below the centre, unrotated.
        if(pFace == "xianglie")
        {
            levelFace.transform.localPosition = new Vector3(0f, -260f, 0f);
            levelFace.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
    }
    void RemoveObject(string name)
    {
        // Unity's Destroy takes effect at the end of the frame, so the FindObj call after it still
        // returns the same object and Remove drops it from the list.
        if(FindObj(name))
        {
            Destroy(FindObj(name));
            targetObjs.Remove(FindObj(name));
        }
    }
    void MoveObject(string name, LocalPosition type)
    {        
        // The named clone must exist; both callers check FindObj first.
        FindObj(name).transform.localPosition = GetPosition(type);

    }
    /// <summary>
    /// Every slot shares x 1.8 and y 0 inside the holder and differs only in z. The Left slots run
    /// from 0.6 to 1.65, the Right slots from 2.5 to 3.15, and None sits at 2. An unlisted value
    /// stays at the holder origin.
    /// </summary>
    Vector3 GetPosition(LocalPosition type)
    {
        Vector3 v3 = Vector3.zero;
        switch (type)
        {
            case LocalPosition.Left_Left:
                v3 = new Vector3(1.8f, 0, 0.6f);
                break;
            case LocalPosition.Left_Middle:
                v3 = new Vector3(1.8f, 0, 1.2f);
                break;
            case LocalPosition.Left_Right:
                v3 = new Vector3(1.8f, 0, 1.65f);
                break;
            case LocalPosition.Right_Left:
                v3 = new Vector3(1.8f, 0, 2.5f);
                break;
            case LocalPosition.Right_Middle:
                v3 = new Vector3(1.8f, 0, 3f);
                break;
            case LocalPosition.Right_Right:
                v3 = new Vector3(1.8f, 0, 3.15f);
                break;
            case LocalPosition.None:
                v3 = new Vector3(1.8f, 0f, 2f);
                break;
            default:
                break;
        }

        return v3;
    }
    void SetAudio(string name, AudioClip audio)
    {
        if (audio == null) return;
        // A single AudioSource on this UI object plays every clip; it is added on the first use.
        // Each call replaces the clip and restarts playback.
        AudioSource source = gameObject.GetComponent<AudioSource>();
        if(!source)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        source.clip = audio;
        source.Play();             
    }

    void SetAnimation(string name,string animName, bool loop)
    {
        Animation anim = FindObj(name).GetComponent<Animation>();
        if (anim != null)
        {
            // StartCoroutine runs OnPlayingAnim at once, up to its first yield, so it checks
            // isPlaying before the CrossFade below. If nothing is playing yet, it picks a fallback
            // immediately and the CrossFade below then replaces it.
            StartCoroutine(OnPlayingAnim(anim));
            // The requested clip is skipped if it is empty or missing from the Animation. If loop
            // is false, the clip keeps whatever wrap mode it already had.
            if (!string.IsNullOrEmpty(animName) && anim[animName] != null)
            {
                if (loop)
                {
                    anim[animName].wrapMode = WrapMode.Loop;
                }
                anim.CrossFade(animName);
            }

        }
    }

    /// <summary>
    /// Waits frame by frame until the Animation stops, then loops the first fallback clip it has.
    /// If it has none of them, it stays stopped.
    /// </summary>
    IEnumerator OnPlayingAnim(Animation anim)
    {
        while (anim.isPlaying)
        {
            yield return null;
        }
        foreach (string s in _animNames)
        {
            if (anim[s] != null)
            {
                anim[s].wrapMode = WrapMode.Loop;
                anim.CrossFade(s);
                break;
            }
        }
    }

    void SetNewCamera()
    {
        
    }

    protected override void OnHide()
    {
        base.OnHide();		
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        if(clickedObj.name=="UI_SkipButton")
        {
            // The GuideMode state must be a G_GuideMode; the cast gives null otherwise.
            G_GuideMode guideState = GameFlow.Instance.GetState(StateType.GuideMode) as G_GuideMode;
            // Passes the flag read in OnShow on to the guide state, then hides this UI.
            guideState.OnSkipCutscene(GameFlow.Instance, onlySkipButton);
            Hide();
        }
    }
}
