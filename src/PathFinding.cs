using UnityEngine;

/// <summary>
/// Added to the runner with its other parts. The track has no lanes to pick: the runner goes
/// straight ahead and the Pawn turns it where the track turns, so nothing here needs doing.
/// </summary>
public class PathFinding : MonoBehaviour
{
}
