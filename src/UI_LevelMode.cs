/*
 * Drives the level-select map. Showing it starts OnLoadLevel, which loads the map scenes unless
 * the current scene's name contains "xuantu". It then finds every UI_LevelPoint, sorts them by
 * levelId and sets each point's animation from the saved progress. The enter mode picks one of
 * three paths: focus the camera on a point, play the fog-fade and unlock sequence, or mark the
 * current level cleared and open the next one. Input stays disabled while this runs. Hiding clears
 * the point list and destroys the two marker effects, so the next show rebuilds everything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_LevelMode : UIBase {
	private List<UI_LevelPoint> points = new List<UI_LevelPoint>();
    /// <summary>
    /// The saved progress, used directly as an index into the sorted points list.
    /// </summary>
    private int currentProgress;

    public enum EnterMode { OpenCurrent = 0, OpenLast, OpenNext }
    private EnterMode mode;
    private List<UI_LevelPoint> fogList = new List<UI_LevelPoint>();
    /// <summary>
    /// Two effects that mark the playable point; SetEffect always moves and shows or hides them
    /// together.
    /// </summary>
    private GameObject effectObj_Now, effectObj_Now2;
    private UI_LevelCamera mapCamera;

	protected override void OnShow()
	{
		base.OnShow();
        GameFlow.Instance.mode = GameFlow.GameMode.Level;
        StartCoroutine("OnLoadLevel");
    }

    List<GameCommon.SceneData> GetMapScenes()
    {
        List<GameCommon.SceneData> allScene = GameCommon.DataFileManager.Instance.GetData<GameCommon.SceneData>("SceneList");
        return allScene.FindAll(f => f.type == GameCommon.SceneData.SceneType.Map);
    }

    IEnumerator OnLoadLevel()
    {
        if (!Application.loadedLevelName.Contains("xuantu"))
        {
            EffectAssetManager.CreateEffect("UI_map_daikaiqi_dizuo", Vector3.zero, o =>
            {
                effectObj_Now = o;
                // Parked at z -1000 until SetEffect moves them. DontDestroyOnLoad keeps them
                // through the scene loads that follow.
                effectObj_Now.transform.position = Vector3.back * 1000f;
                DontDestroyOnLoad(effectObj_Now);
            });
            EffectAssetManager.CreateEffect("changjing_xuanguan", Vector3.zero, o =>
            {
                effectObj_Now2 = o;
                effectObj_Now2.transform.position = Vector3.back * 1000f;
                DontDestroyOnLoad(effectObj_Now2);
            });

            UIManager.Instance.ShowUI("UI_Loading");
            UIManager.Instance.CloseUI("UI_Menu");  // close menu when leave

            List<GameCommon.SceneData> maps = GetMapScenes();

            for (int i = 0; i < maps.Count; i++)
            {
                // Map scenes load one after another; the flag passed is false only for the first
                // one.
                yield return StartCoroutine(AssetLoader.Instance.LoadCachedScene(maps[i].resName, i != 0));
            }

            yield return new WaitForSeconds(0.5f);

            UIManager.Instance.CloseUI("UI_Loading");
            UIManager.Instance.ShowUI("UI_Coin");
        }
        // Input stays off until the end of this coroutine, including the camera and unlock
        // sequences below.
        RuntimeGlobalValue.DisableInputEvent(true);

        mapCamera = FindObjectOfType<UI_LevelCamera>();
        currentProgress = SaveDataManager.LevelProgress;
        
        // OnHide empties points, so this scan and the state setup run once for each show.
        if (points.Count == 0)
        {
            points = new List<UI_LevelPoint>(FindObjectsOfType<UI_LevelPoint>());
            points.Sort(new PointOrderComparer());
            fogList.Clear();
            // For example, with progress 2: points 0 and 1 loop "tongguan", and points 3 and up
            // loop "weikaiqi". Point 2 loops "daikaiqi" and gets the marker effects, or loops
            // "tongguan" if its level is already cleared.
            for (int i = 0; i < points.Count; i++)
            {
                if (i == currentProgress)
                {
                    if (SaveDataManager.LevelIsClear)
                    {
                        points[i].PlayAnim("tongguan", WrapMode.Loop, 0.5f);
                    }
                    else
                    {
                        points[i].PlayAnim("daikaiqi", WrapMode.Loop);
                        SetEffect(points[i].transform.position, true);
                    }
                }
                else if (i > currentProgress)
                {
                    points[i].PlayAnim("weikaiqi", WrapMode.Loop);
                }
                else if (i < currentProgress)
                {
                    points[i].PlayAnim("tongguan", WrapMode.Loop, 0.5f);
                }
                // fogList is built inside the sorted loop, so it keeps levelId order, which
                // SetFogAndCameraZ relies on.
                if (IsFogPoint(points[i]))
                {
                    fogList.Add(points[i]);
                }
            }
            SetFogAndCameraZ(currentProgress);
        }
        // The parameter is unboxed as an int before the enum cast. A main ID that differs from the
        // saved progress forces OpenNext whatever was passed.
        mode = (EnterMode)(int)_parameterExtend;

        if (SaveDataManager.CurrentMainID != SaveDataManager.LevelProgress)
        {
            mode = EnterMode.OpenNext;
        }

        if (mode == EnterMode.OpenLast)
        {
            int lastLevel = (GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).NowLevelId - 1;
            if (lastLevel >= 0 && lastLevel < points.Count)
            {
                yield return StartCoroutine(OnFocusPoint(lastLevel, true));
            }
        }
        else if (mode == EnterMode.OpenCurrent)
        {
            if (currentProgress >= 0 && currentProgress < points.Count)
            {
                // A cleared level that is not the last one focuses without the ready UI, fades the
                // fog, unlocks the next point, then resets the clear flag. For example, with 5
                // points, a cleared progress of 4 only focuses on that point with the ready UI
                // shown.
                if (SaveDataManager.LevelIsClear && !currentProgress.Equals(points.Count - 1))
                {
                    yield return StartCoroutine(OnFocusPoint(currentProgress, false));
                    yield return StartCoroutine(OnDissipateFog(currentProgress));
                    yield return StartCoroutine(OnActivePoint(currentProgress + 1));

                    SaveDataManager.LevelIsClear = false;
                }
                else
                {
                    yield return StartCoroutine(OnFocusPoint(currentProgress));
                }
            }
        }
        else if(mode == EnterMode.OpenNext)
        {
            yield return StartCoroutine("OnOpenNext");
        }
		
        AudioController.Instance.Play(GameCommon.SoundID.Lightpillar, false, AudioType.Sound);
        RuntimeGlobalValue.DisableInputEvent(false);
    }

    IEnumerator OnFocusPoint(int idx, bool showUI = true)
    {
        yield return StartCoroutine(mapCamera.CameraStartAnim(points[idx].transform.position));
        if (showUI)
        {
            UIManager.Instance.ShowUI("UI_LevelReady", points[idx]);
        }
    }

    void SetEffect(Vector3 pos, bool visible)
    {
        // Each effect may still be null if its creation callback has not run, so each is checked
        // on its own. The sound plays only alongside the first effect, even when hiding it.
        if (effectObj_Now)
        {
            effectObj_Now.transform.position = pos;
            effectObj_Now.gameObject.SetActive(visible);
            AudioController.Instance.Play(GameCommon.SoundID.Lightpillar, false, AudioType.Sound);
        }
        if (effectObj_Now2)
        {
            effectObj_Now2.transform.position = pos;
            effectObj_Now2.gameObject.SetActive(visible);
        }
    }

    /// <summary>
    /// Walks the fog points in levelId order. The first one whose levelId is above the progress
    /// sets the camera's endZ and ends the loop; earlier ones lose their open effect when
    /// includeFog is set. For example, with fog at levels 3 and 7 and progress 5, level 3's fog is
    /// destroyed and endZ comes from level 7.
    /// </summary>
    void SetFogAndCameraZ(int progress, bool includeFog = true)
    {
        for (int i = 0; i < fogList.Count; i++)
        {
            if (progress < fogList[i].levelId)
            {
                mapCamera.endZ = fogList[i].endZ;
                break;
            }
            else if (includeFog)
            {
                Destroy(fogList[i].openEffect);
            }
        }
    }

    bool IsFogPoint(UI_LevelPoint p)
    {
        return !p.endZ.Equals(0) && p.openEffect != null;
    }

    IEnumerator OnDissipateFog(int idx)
    {
        if (IsFogPoint(points[idx]))
        {
            // Passing false widens the camera limit but keeps this point's fog object, so it can
            // fade below.
            SetFogAndCameraZ(idx + 1, false);
            // Both callers pass an index below the last point, so idx + 1 exists. The camera moves
            // to the z midway between the two points.
            float z = 0.5f * (points[idx].transform.position.z + points[idx + 1].transform.position.z);
            mapCamera.MoveTo(z);

            float percent = 0f;
            Color tmpColor = Color.white;
            while (percent < 1f)
            {
                // percent rises by deltaTime / 2, so the fade takes about two seconds. Alpha falls
                // from 1 to 0 on every material's _TintColor.
                percent += Time.deltaTime / 2f;
                tmpColor.a = Mathf.Lerp(1f, 0f, Mathf.Clamp01(percent));
                Helper.ForEachMaterial(points[idx].openEffect, m => { m.SetColor("_TintColor", tmpColor); });

                yield return null;
            }
        }
    }

    IEnumerator OnActivePoint(int idx)
    {
        // Grey fades out over about half a second. Then comes the unlock animation, a 0.6 second
        // wait, the marker moving to the point, one more frame, and finally the ready UI.
        float t = 1f;
        while (t > 0f)
        {
            t -= Time.deltaTime * 2;
            points[idx].SetGrayValue(Mathf.Clamp01(t));
            yield return null;
        }
        points[idx].PlayAnim("weikaiqi-daikaiqi", WrapMode.ClampForever);
        yield return new WaitForSeconds(0.6f);

        SetEffect(points[idx].transform.position, true);
        yield return null;

        UIManager.Instance.ShowUI("UI_LevelReady", points[idx]);
    }

    IEnumerator OnOpenNext()
    {
        // Plays the cleared transition and hides the marker. After the wait it settles into the
        // looping cleared animation.
        points[currentProgress].PlayAnim("daikaiqi-tongguan", WrapMode.ClampForever);
        AudioController.Instance.Play(GameCommon.SoundID.Pillar, false, AudioType.Sound);
        SetEffect(points[currentProgress].transform.position, false);
        yield return new WaitForSeconds(1.067f);
        points[currentProgress].PlayAnim("tongguan", WrapMode.Loop, 0.5f);

        if (currentProgress < points.Count - 1)
        {
            yield return StartCoroutine(OnDissipateFog(currentProgress));
            yield return StartCoroutine(OnActivePoint(currentProgress + 1));
        }
        else
        {
            SaveDataManager.LevelIsClear = true;
        }

        // Progress advances by one unless this is the last point. For example, with 5 points,
        // progress 2 becomes 3, while progress 4 stays 4 and LevelIsClear is set instead.
        SaveDataManager.LevelProgress = (currentProgress < points.Count - 1) ? (currentProgress + 1) : (currentProgress);
    }

    protected override void OnHide()
	{
		base.OnHide();

        points.Clear();

        EffectAssetManager.DestroyEffect(effectObj_Now, 0f);
        EffectAssetManager.DestroyEffect(effectObj_Now2, 0f);

        // Closes all UI, not only this one.
        UIManager.Instance.CloseAllUI();
    }

	public override void OnClickEventEntry(GameObject clickedObj)
	{
		base.OnClickEventEntry(clickedObj);

        if (clickedObj.name == "ReturnButton")
		{
            AudioController.Instance.Play(GameCommon.SoundID.ReturnKey, false, AudioType.Button);
            Hide();
			GameFlow.Instance.SetState(StateType.Wait);
            UIManager.Instance.ShowUI("UI_Menu");
        }
	}

    public class PointOrderComparer : IComparer<UI_LevelPoint>
    {
        /// <summary>
        /// Sorts by ascending levelId. List.Sort is not stable, so points with equal ids may end up
        /// in either order.
        /// </summary>
        public int Compare(UI_LevelPoint x, UI_LevelPoint y)
        {
            if (x.levelId > y.levelId)
            {
                return 1;
            }
            else if (x.levelId < y.levelId)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
