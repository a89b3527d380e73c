/*
 * Holds one run's tallies. In endless mode, each AddCoin call also counts toward the next reward
 * unless a reward is active: the first reward needs 133 calls, and each later one needs 66 more.
 */
using UnityEngine;

public class SettlementData
{
    private bool _isRewardTime;
    private int _coinsForReward;
    private int _enterRewardTimes;

    public int coins { get; private set; }
    public bool isRewardTime
    {
        get { return _isRewardTime; }
        set { _isRewardTime = value; }
    }

    public void AddCoin(int value)
    {
        coins += value;
        if (!_isRewardTime
            && GameFlow.Instance.CurrentState == StateType.EndlessMode)
        {
            _coinsForReward++;
            // Progress counts calls, not coin value. After one reward the target is 199, so 100
            // calls report about 0.5.
            UIManager.UIEventNotify(UIEventType.ShowRewardProgress, (_coinsForReward + 0.0f) / (_enterRewardTimes * 66 + 133));
            if (_coinsForReward - _enterRewardTimes * 66 == 133)
            {
                _isRewardTime = true;
                _enterRewardTimes++;
                _coinsForReward = 0;
            }
        }
    }

    public int silverCoins { get; set; }//Silver coin
    public int copperCoins { get; set; }//Copper coin
    public int meters { get; set; }//meters
    public int monsters { get; set; }
    public int luckyCoins { get; set; }
    public int petDebris { get; set; }

    /// <summary>
    /// isRewardTime is left unchanged.
    /// </summary>
    public void Clear()
    {
        coins = 0;
        _coinsForReward = 0;
        _enterRewardTimes = 0;

        silverCoins = 0;
        copperCoins = 0;
        meters = 0;
        monsters = 0;
        luckyCoins = 0;
        petDebris = 0;
    }
}
