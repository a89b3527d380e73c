/*
 * Component with no behaviour of its own, holding inspector references for a pet box cell: quality
 * stars, level label, foreground and background lights, selection tag, and icon, lock and in-use
 * sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PetBox_Show : MonoBehaviour
{    
    public bool SelectStatus;
	
    public GameObject[] QualityStars;
	public UILabel CurrentLevelLabel;
	
    public GameObject ForgroundLight;
    public GameObject BackgroundLight;
    
    public GameObject SelectTag;

    public UISprite PetIcon;

    public UISprite PetLock;

    public UISprite PetUsingTag;

    List<Vector3> QualityStarPostions;
    
    void Start()
    {
    }


    void Update()
    {
    }

    void Awake()
    {
 
    }

    public void OnDoButtonClick()
    {

    }
}
