/*
 * Builds a row of level buttons, one for each LevelData record, by cloning a template item.
 * Clicking a level button sets that level and opens the ready page in level mode.
 */
using GameCommon;
using System.Collections.Generic;
using UnityEngine;

public class UI_TestPage : UIBase
{
    public GameObject levelItemObj;

    List<LevelData> levelDatas;

    protected override void Init()
    {
        base.Init();
        levelDatas = DataFileManager.Instance.GetData<LevelData>("LevelData");

        Transform parent = levelItemObj.transform.parent;
        Vector3 pos = levelItemObj.transform.localPosition;
        // The template is detached so that only its clones stay under the parent, and it is
        // destroyed after the loop.
        levelItemObj.transform.parent = null;
        for (int i = 0; i < levelDatas.Count; i++)
        {
            GameObject obj = Instantiate(levelItemObj) as GameObject;
            obj.name = "LevelItem";
            obj.transform.parent = parent;
            obj.transform.localScale = Vector3.one;
            // Items are spaced 100 units apart; for example, the item with i = 2 sits 200 units to
            // the right of the template's position.
            obj.transform.localPosition = pos + Vector3.right * 100 * i;
            // The label text is the level id, and the click handler parses it back.
            obj.GetComponentInChildren<UILabel>(true).text = levelDatas[i].id.ToString();
        }
        Destroy(levelItemObj);
    }

    protected override void OnShow()
    {
        base.OnShow();
    }

    public override void OnClickEventEntry(GameObject clickedObj)
    {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "ReturnButton")
        {
            AudioController.Instance.Play(SoundID.ReturnKey,false,AudioType.Button);
            Hide();
        }

        if (clickedObj.name == "LevelItem")
        {

            Hide();
            // A label that does not hold an integer makes int.Parse throw here.
            int levelId = int.Parse(clickedObj.GetComponentInChildren<UILabel>(true).text);

            (GameFlow.Instance.GetState(StateType.LevelMode) as G_LevelMode).SetLevelId(levelId);
            GameFlow.Instance.mode = GameFlow.GameMode.Level;

            UIManager.UIEventNotify (UIEventType.UIMenuPart,false);
            UIManager.Instance.CloseUI(typeof(UI_Set).Name);
            UIManager.Instance.CloseUI(typeof(UI_TaskAndAchieve).Name);
            // The settings and task pages are closed first, so only the ready page opens on top.
            UIManager.Instance.ShowUI(typeof(UI_Ready).Name, GameFlow.GameMode.Level);
        }

        if (clickedObj.name == "Test")
        {
            UIManager.Instance.ShowUI(typeof(UI_LevelReady).Name);
        }
    }
}
