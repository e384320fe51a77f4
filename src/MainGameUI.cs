using UnityEngine;
using System.Collections;

/// <summary>
/// The race's UI: the countdown, the game panel, the buy-a-life offer and the reward.
/// </summary>
public class MainGameUI : MonoBehaviour
{
    public static MainGameUI self;
    // Set by the left and right buttons.
    public static bool leftPress = false;
    public static bool leftRelease = false;
    public static bool rightPress = false;
    public static bool rightRelease = false;
    // The distance of the next oil station, set by SmoothMove.
    public static float _giftDis;
    public GameObject gamePanel;
    public GameObject buyLifePanel;
    public float invincibleTime = 5;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// The three-second countdown, then the race.
    /// </summary>
    public IEnumerator GameStart()
    {
        SoundsManager.self.PlayGoMusic();
        yield return new WaitForSeconds(3);
        Player.gameState = Constant.State_Normal;
        // Shown anew, so GamePanel.OnEnable resets the HUD.
        gamePanel.SetActive(false);
        gamePanel.SetActive(true);
        SoundsManager.self.PlayGameMusic();
    }

    public void BuyLife()
    {
        buyLifePanel.SetActive(true);
        SoundsManager.self.PlayBuyLifeMusic();
    }

    public void GetInvincible_reward()
    {
        Player.powerup_invincible = true;
        Player.powerupInvincibleShow = true;
        Player.powerupTime = invincibleTime;
        JiasuManager.self.effect.SetActive(true);
    }
}
