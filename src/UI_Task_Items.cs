/*
 * Holds the widget references for one task entry, which the task screen fills in, plus the hidden
 * id, reward id, type and target page that click handlers read back.
 */
using UnityEngine;
using GameCommon;

public class UI_Task_Items : MonoBehaviour
{
    public UILabel Name;
    public UILabel Description;
    public UISprite[] Rewards;
    public UILabel[] RewardsCount;
    public UILabel Details;

    /// <summary>
    /// These buttons are found by their GameObject names: GO, GetReward and Complete.
    /// </summary>
    public UIButton[] States;

    public UILabel Progress_Current;
    public UILabel Progress_Max;

    public UISlider Progress_Slider;

    public UILabel Timeout;

    
    [HideInInspector]public int ID;
    [HideInInspector]public int RewardID;
    [HideInInspector]public TaskData.eTaskType Type;
    [HideInInspector] public string DirectionUI;

	void Start ()
	{

	}
	
	void Update ()
	{
	}
}
