using UnityEngine;

/// <summary>
/// The coin trail behind the player: shown while coins are being eaten, hidden one second after
/// the last one.
/// </summary>
public class CoinEffectControl : MonoBehaviour
{
    float showTime = 1f;
    float time = 0f;

    void Start()
    {
        SetVisible(false);
    }

    /// <summary>
    /// Called for each coin eaten; shows the trail and restarts its time.
    /// </summary>
    public void SetReset()
    {
        time = showTime;
        SetVisible(true);
    }

    void Update()
    {
        if (time > 0f)
        {
            time -= Time.deltaTime;
            if (time <= 0f)
            {
                SetVisible(false);
            }
        }
    }

    void SetVisible(bool b)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(b);
        }
    }
}
