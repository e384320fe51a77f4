/*
 * Resets the in-game HUD each time the panel is enabled: score, coins, distance, speed and time
 * are zeroed and the four item counters are copied from the Player's current stock.
 */
using UnityEngine;

/// <summary>
/// 游戏界面
/// </summary>
public class GamePanel : MonoBehaviour
{
	public UILabel score;
	public UILabel coins;
	public UILabel dis;
	public UILabel time;
	public UILabel speed;
	public UIFilledSprite oil;
	public UILabel jinsuzhishen;
	public UILabel shenmingjiyou;
	public UILabel jisujiyou;
	public UILabel jiasujiyou;

	void OnEnable ()
	{
		score.text = "0";
		coins.text = "0";
		dis.text = "0";
		time.text = "00:00:00";
		speed.text = "0";
		// fillAmount runs from 0 to 1, so 1 shows a full fuel bar.
		oil.fillAmount = 1;

		jinsuzhishen.text = Player.jinsuzhishenNum.ToString ();
		shenmingjiyou.text = Player.shenmingjiyouNum.ToString ();
		jisujiyou.text = Player.jisujiyouNum.ToString ();
		jiasujiyou.text = Player.jiasujiyouNum.ToString ();
	}
}
