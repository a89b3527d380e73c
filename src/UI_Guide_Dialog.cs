using UnityEngine;

/// <summary>
/// Holds the name and text labels of the bubble that UI_Guide_Conversation fills.
/// </summary>
public class UI_Guide_Dialog : MonoBehaviour
{
	public UILabel Name;
	public UILabel Content;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
