using System.Collections;
using UnityEngine;

/// <summary>
/// Takes the endless run into travel mode once the reward bar is full.
/// </summary>
public class TransferControl : MonoBehaviour
{
    public void IntoTravelMode()
    {
        StartCoroutine(OnTransfer());
    }

    /// <summary>
    /// Waits one frame, so the state is not changed inside the running mode's Run; a player who
    /// died in between stays in the endless run. Travel hides UI_Main and the endless mode does not
    /// show it again after travel, so it is shown here once the run is back in the endless mode.
    /// </summary>
    IEnumerator OnTransfer()
    {
        yield return null;

        PlayerBehaviour pb = GameFlow.Instance.LocalPlayerObj ? GameFlow.Instance.LocalPlayerObj.GetComponent<PlayerBehaviour>() : null;
        if (pb && pb.CurrentState != (long)PlayerState.eDead && GameFlow.Instance.CurrentState == StateType.EndlessMode)
        {
            GameFlow.Instance.SetState(StateType.TravelMode);
            while (GameFlow.Instance.CurrentState == StateType.TravelMode)
            {
                yield return null;
            }
            if (GameFlow.Instance.CurrentState == StateType.EndlessMode)
            {
                UIManager.Instance.ShowUI("UI_Main");
            }
        }
        Destroy(this);
    }
}
