/*
 * Receives interaction callbacks on the player object and forwards them to the current game mode.
 * OnMeetScenceInteractItem sorts item types into point pickups, props, traps and other triggers,
 * and each group goes to its own mode handler. OnFarawayScenceInteractItem forwards any item to
 * OutTriggerSomething. While the pawn is in TurboState, every call except the point pickups
 * returns before reaching the mode. Types not listed in the switch are ignored, and nothing
 * happens when there is no current mode.
 */
using Aperture;
using GameCommon;
using UnityEngine;

public class ScenceInteractPlayerReceive : MonoBehaviour
{
    #region Event receive
    /// <summary>
    /// Requires a UnitBehaviour on this object and non-null InnerData on the item, because both are
    /// read before any check. The turbo check comes before the mode lookup.
    /// </summary>
    void OnFarawayScenceInteractItem(ScenceInteractItem scenceInteractItem)
    {
        InteractItemType itemType = scenceInteractItem.InnerData.type;
        UnitBehaviour pawn = gameObject.GetComponent<UnitBehaviour>();

        if (pawn.CurrentState == PawnState.TurboState)
        {
            return;
        }

        //根据模式响应
        G_BaseMode mode = GameFlow.Instance.CurrentMode;
        if (mode == null)
        {
            return;
        }
        mode.OutTriggerSomething(scenceInteractItem);
    }

    /// <summary>
    /// Reads the item type and the pawn before the mode check, so a missing UnitBehaviour throws
    /// only for groups that test TurboState.
    /// </summary>
    void OnMeetScenceInteractItem(ScenceInteractItem scenceInteractItem)
    {
        InteractItemType itemType = scenceInteractItem.InnerData.type;
        UnitBehaviour pawn = gameObject.GetComponent<UnitBehaviour>();

        G_BaseMode mode = GameFlow.Instance.CurrentMode;
        if (mode == null)
        {
            return;
        }

        switch (itemType)
        {
            // The point groups have no turbo check, so coins are still collected during
            // TurboState.
            case GameCommon.InteractItemType.Coin:
            case GameCommon.InteractItemType.SilverCoin:
            case GameCommon.InteractItemType.CopperCoin:
                {
                    //pickup coin
                    mode.OnGetPoint(scenceInteractItem);
                }
                break;
            // Goes to the same OnGetPoint handler as the coins.
            case InteractItemType.Diamond:
            case InteractItemType.BigCoin:
            case InteractItemType.Feather:
            case InteractItemType.TreasureBox:
            case InteractItemType.DriftBottle:
            case GameCommon.InteractItemType.LabattCoin:
            case GameCommon.InteractItemType.Gem:
                {
                    mode.OnGetPoint(scenceInteractItem);
                }
                break;
            // Props are skipped during TurboState. The return leaves the method, which has the
            // same effect as break here.
            case InteractItemType.Shield:
            case InteractItemType.Invincible:
            case InteractItemType.Magnet:
            case InteractItemType.SpeedUp:
            case InteractItemType.SpeedDown:
            case InteractItemType.FullScreenCoin:
            case InteractItemType.GoldConverter:
            case InteractItemType.Balloon:
            case InteractItemType.Key:
                { //props
                    if (pawn.CurrentState == PawnState.TurboState)
                    {
                        return;
                    }
                    mode.OnGetItem(scenceInteractItem);
                }
                break;
            // Traps, including Abyss and Boss, are skipped during TurboState, so the pawn passes
            // through them unharmed.
            case GameCommon.InteractItemType.SmallMonster:
            case GameCommon.InteractItemType.BigMonster:
            case GameCommon.InteractItemType.Missile:
            case GameCommon.InteractItemType.Missile_Top:
            case GameCommon.InteractItemType.RollingStone:
            case GameCommon.InteractItemType.Spike:
            case GameCommon.InteractItemType.Abyss:
            case GameCommon.InteractItemType.Block:
            case GameCommon.InteractItemType.RandomBlock:
            case GameCommon.InteractItemType.Boss:
                {//trap
                    if (pawn.CurrentState == PawnState.TurboState)
                    {
                        return;
                    }
                    mode.OnMeetTrap(scenceInteractItem);
                }
                break;
            // Movement and scenery triggers go to OnTriggerSomething, also only outside
            // TurboState.
            case GameCommon.InteractItemType.Fly:
            case GameCommon.InteractItemType.FlyChannel:
            case GameCommon.InteractItemType.Transport:
            case GameCommon.InteractItemType.RewardTransport:
            case GameCommon.InteractItemType.SpawnPoint:
            case GameCommon.InteractItemType.EndPoint:
            case GameCommon.InteractItemType.SceneStartPoint:
            case GameCommon.InteractItemType.Slide:
            case GameCommon.InteractItemType.Chain:
            case InteractItemType.Mushroom:
            case InteractItemType.BlackHole:
            case InteractItemType.ClimbingWall:
            case InteractItemType.ActivityBlock:
            case InteractItemType.Downhill:
            case InteractItemType.HangingBridge:
            case InteractItemType.WaterFall:
            case InteractItemType.Ponding:
            case InteractItemType.Stalactite:
            case InteractItemType.Watercart:
            case InteractItemType.CameraAnimation:
            case InteractItemType.Rope:
            case InteractItemType.SlideRoad:
            case InteractItemType.BrickDisintegrate:
            case InteractItemType.StoneFigures:
            case InteractItemType.TrvalPath:
            case InteractItemType.TrvalAddSpeed:
                {
                    if (pawn.CurrentState == PawnState.TurboState)
                    {
                        return;
                    }
                    mode.OnTriggerSomething(scenceInteractItem);
                }
                break;
        }
    }
    #endregion
}
