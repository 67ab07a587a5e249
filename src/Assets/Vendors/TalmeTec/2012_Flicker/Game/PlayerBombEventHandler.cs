/*
 * Drives the bomb button on the game HUD. Start finds its child objects and main-game sprites,
 * then subscribes to GameInfo bomb events. OnBombFullCharge (also used for recharge), OnBombEmpty
 * and OnBombDisable each switch which objects are visible and set onClickCheck, which gates
 * OnClick. A click looks up the tagged Player, refuses while its shield count is zero or less,
 * fires the bomb through PlayerBomb and raises OnApplyBomb. bombPressTime holds the moment of the
 * last use, so the full-charge log can report how long recharging took.
 */
using UnityEngine;

public class PlayerBombEventHandler : MonoBehaviour
{
    /// <summary>
    /// Cached from the last Player object found in OnClick. If no tagged Player exists on a later
    /// click, this earlier reference is still used.
    /// </summary>
    PlayerBomb player;

    GameObject bombBtn, bombGauge;
    GameObject bombDisable;
    BoxCollider bombCollider;

    float bombPressTime;
    /// <summary>
    /// True while the bomb may be fired. It starts true, is cleared by the empty and disable
    /// events, and is set again on full charge.
    /// </summary>
    bool onClickCheck= true;
    GameObject BombBackgroundSprite;
    GameObject BombCompleteSprite;
    GameObject BombDisableSprite;
    GameObject BombFilledSprite;

    void Start()
    {
        // Baseline for the first charge-time log, before any bomb has been used.
        bombPressTime = Time.realtimeSinceStartup;

        Transform tbtn = this.transform.FindChild("Bomb Button");
        if (tbtn != null)
            bombBtn = tbtn.gameObject;

        Transform tgauge = this.transform.FindChild("Bomb Gauge");
        if (tgauge != null)
            bombGauge = tgauge.gameObject;

        Transform tDisable = this.transform.FindChild("Disable Image");
        if (tDisable != null)
        {
            bombDisable = tDisable.gameObject;
            // The disabled look starts hidden and is only shown by OnBombDisable.
            bombDisable.SetActiveRecursively(false);
        }

        GameObject bgsprite = Global.Util.GetChild_AtMainGame("BombBackgroundSprite");
        if (bgsprite != null)
            BombBackgroundSprite = bgsprite;

        GameObject completesprite = Global.Util.GetChild_AtMainGame("BombCompleteSprite");
        if (completesprite != null)
            BombCompleteSprite = completesprite;

        GameObject disablesprite = Global.Util.GetChild_AtMainGame("BombDisableSprite");
        if (disablesprite != null)
        {
            BombDisableSprite = disablesprite;
            BombDisableSprite.SetActiveRecursively(false);
        }

        GameObject fillsprite = Global.Util.GetChild_AtMainGame("BombFilledSprite");
        if (fillsprite != null)
            BombFilledSprite = fillsprite;

        Global.Player.GameInfo.OnBombFull += OnBombFullCharge;
        Global.Player.GameInfo.OnBombEmpty += OnBombEmpty;
        Global.Player.GameInfo.OnBombDisable += OnBombDisable;

        // Recharge uses the same handler as a full charge, so both restore the ready state.
        Global.Player.GameInfo.OnBombRecharge += OnBombFullCharge;
    }

    void OnBombFullCharge()
    {
        Debug.Log("OnBombFullCharge");

        onClickCheck = true;

        if (bombBtn != null)
            bombBtn.SetActiveRecursively(true);

        if(bombGauge != null)
            bombGauge.SetActiveRecursively(true);

        if (BombBackgroundSprite != null)
            BombBackgroundSprite.SetActiveRecursively(true);

        if (BombCompleteSprite != null)
            BombCompleteSprite.SetActiveRecursively(true);

        if (BombFilledSprite != null)
            BombFilledSprite.SetActiveRecursively(false);

        if (BombDisableSprite != null)
            BombDisableSprite.SetActiveRecursively(false);

        // The second value is seconds since the last OnBombEmpty; for example, used at 40.0 and
        // charged at 55.5 gives 15.5.
        Debug.Log("Charg Bomb Time: " + Time.realtimeSinceStartup + ", ChargeRate : " + (Time.realtimeSinceStartup - bombPressTime).ToString());

        if (Global.Player.GameInfo != null)
        {
            if (Global.Player.GameInfo.OnChargeBomb != null)
                Global.Player.GameInfo.OnChargeBomb();
        }
    }

    void OnBombEmpty()
    {
        // Empty differs from disable: the gauge and background stay visible, and the filled sprite
        // is shown instead of the complete sprite.
        onClickCheck = false;

        if(bombBtn != null)
            bombBtn.SetActiveRecursively(false);

        if (BombCompleteSprite != null)
            BombCompleteSprite.SetActiveRecursively(false);

        if (BombFilledSprite != null)
            BombFilledSprite.SetActiveRecursively(true);

        bombPressTime = Time.realtimeSinceStartup;
        Debug.Log("Use Bomb Time: " + bombPressTime);

        if (Global.Player.GameInfo != null)
        {
            if (Global.Player.GameInfo.OnChargeBomb != null)
                Global.Player.GameInfo.OnChargeBomb();
        }
    }

    void OnBombDisable()
    {
        onClickCheck = false;

        if (bombBtn != null)
            bombBtn.SetActiveRecursively(false);

        if (bombGauge != null)
            bombGauge.SetActiveRecursively(false);

        if (bombDisable != null)
            bombDisable.SetActiveRecursively(true);

        if (BombBackgroundSprite != null)
            BombBackgroundSprite.SetActiveRecursively(false);

        if (BombCompleteSprite != null)
            BombCompleteSprite.SetActiveRecursively(false);

        if (BombFilledSprite != null)
            BombFilledSprite.SetActiveRecursively(false);

        if (BombDisableSprite != null)
            BombDisableSprite.SetActiveRecursively(true);
    }

    void OnClick()
    {
        if (!onClickCheck)
            return;

        GameObject havePlayer = GameObject.FindWithTag("Player");

        if (null != havePlayer)
        {
            DamageInfo shield = havePlayer.GetComponent<DamageInfo>();
            if (null != shield)
            {
                // A count of zero or less stops the bomb here. A Player without a DamageInfo
                // component is let through.
                if (shield.GetShieldCount() <= 0)
                    return;
            }

            player = havePlayer.GetComponent<PlayerBomb>();

        }

        if (player != null)
        {
            player.OnPlayerBomb();

            // Raised after OnPlayerBomb returns, which reports nothing back, so it fires even if
            // SpawnEnemyMgr declined the bomb.
            if (Global.Player.GameInfo.OnApplyBomb != null)
                Global.Player.GameInfo.OnApplyBomb();
        }
    }
}
