// Stand-in for the Ultimate Toon Water asset's water component: holds its colours, renders nothing.
using UnityEngine;

public class UltimateToonWater : MonoBehaviour
{
	public Color waterColor = Color.white;
	public Color waveColor = Color.white;
}
