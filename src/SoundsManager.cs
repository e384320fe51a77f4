/*
 * Keeps one audio player for the whole game. Awake publishes the instance through the static self
 * and keeps its object across scene loads, so other scripts call SoundsManager.self. Looping
 * background tracks swap the clip on this object's AudioSource, while effects use PlayOneShot on
 * the same source. Update rewrites the source volume every frame from GameConfig.Voice, so muting
 * covers music and effects alike.
 */
using UnityEngine;

/// <summary>
/// 声音管理器
/// </summary>
public class SoundsManager : MonoBehaviour
{
	public static SoundsManager self;
	public AudioClip coin;
	public AudioClip menu;
	public AudioClip game;
	public AudioClip jixu;
	public AudioClip ready;
	public AudioClip gameover;
	public AudioClip win;
	public AudioClip jiasudai;
	public AudioClip jiasu;//开启加速
	public AudioClip wudijiasu;//无敌加速
	public AudioClip fadongji;//发动机声音
	public AudioClip getItem;
	public AudioClip hurt;
	public AudioClip yinshen;
	public AudioClip[] haha;
	public AudioClip oil;
	public AudioClip BOOM;
	public AudioClip planewarning;
	public AudioClip planefly;
	public AudioClip planebomb;
	public AudioClip planeexplode;
	public AudioClip fadongji2;

	void Awake ()
	{
		self = this;
		DontDestroyOnLoad (gameObject);
	}

	void Start ()
	{

	}
	// Update is called once per frame
	void Update ()
	{
		// This runs every frame, so any volume set elsewhere, such as by Coin, holds only until
		// the next Update.
		audio.volume = GameConfig.Voice ? 1 : 0;
	}

	public void StopMusic ()
	{
		audio.Stop ();
	}

	/** 
	 *@菜单背景
	 */
	public void playMenuSounds ()
	{
		audio.Stop ();
		audio.clip = menu;
		audio.loop = true;
		audio.Play ();
	}
	
	/** 
	 *@游戏背景
	 */
	public void PlayGameMusic ()
	{
		audio.clip = game;
		audio.loop = true;
		audio.Play ();
	}

	/** 
	 *@复活背景
	 */
	public void PlayBuyLifeMusic(){
		audio.clip = jixu;
		audio.loop = true;
		audio.Play ();
	}

	public void PlayGoMusic ()
	{
		audio.clip = ready;
		// loop is false, so the ready clip plays once and the source then stays silent until
		// another track is started.
		audio.loop = false;
		audio.Play ();
	}

	public void PauseBackMusic ()
	{
		audio.Pause ();
	}

	public void ContinueBackMusic ()
	{
		audio.Play ();
	}

	/** 
	 *@播放金币刷新声音
	 */
	public void playCoinSounds (float volumevalue)
	{
		Coin (volumevalue);
	}

	private void Coin (float volumevalue)
	{
		audio.volume = volumevalue;
		audio.PlayOneShot (coin);
	}

	/** 
	 *@播放怪物触发声音
	 */
	public void PlayEnemyTrigger ()
	{
		audio.PlayOneShot (hurt);
	}

	/** 
	 *@播放失败声音
	 */
	public void PlayGameOverSound ()
	{
		// The background track is paused before the game-over clip so the two do not sound
		// together.
		PauseBackMusic();
		audio.PlayOneShot (gameover);
		
	}

	/** 
	 *@播放胜利声音
	 */
	public void PlayWinSound ()
	{
		PauseBackMusic();
		audio.PlayOneShot (win);
	}

	/** 
	 *@播放加速声音
	 */
	public void Playjiasu ()
	{
		audio.PlayOneShot (jiasu);
	}

	/** 
	 *@播放加速带声音
	 */
	public void Playjiasudai ()
	{
		audio.PlayOneShot (jiasudai);
	}

	/** 
	 *@播放加速油声音
	 */
	public void PlayAddOil ()
	{
		audio.PlayOneShot (oil);
	}
	
	/** 
	 *@播放获得道具声音
	 */
	public void PlayGetItem ()
	{
		audio.PlayOneShot (getItem);
	}
	
	public void PlayFadongjiSound(GameObject obj){
	}

	public void StopFadongjiSound(GameObject obj){
		// Pauses the AudioSource on the passed object, not this manager's own source.
		obj.audio.Pause ();
	}
	
	/** 
	 *@播放无敌加速
	 */
	public void PlayWuDi ()
	{
		audio.PlayOneShot (wudijiasu);
	}

	/** 
	 *@播放隐身
	 */
	public void PlayYinshen ()
	{
		audio.PlayOneShot (yinshen);
	}
	
	/** 
	 *@播放哈哈哈大笑
	 */
	public void PlayHaha ()
	{
		// Random.Range on ints excludes the upper bound, so the index is 0 to 5 and haha must hold
		// at least six clips.
		audio.PlayOneShot (haha[Random.Range(0,6)]);
	}
	
	/** 
	 *@播放爆炸
	 */
	public void PlayBoom ()
	{
		audio.PlayOneShot (BOOM);
	}
	public void PlayPlaneWarning ()
	{
		audio.PlayOneShot (planewarning);
	}
	public void PlayPlaneFly ()
	{
		
	}
	public void PlayPlaneBomb ()
	{
		audio.PlayOneShot (planebomb);
	}
	
	public void Playplaneexplode ()
	{
		audio.PlayOneShot (planeexplode);
	}
	
	public void Playfadongji2 ()
	{
		Debug.Log ("Playfadongji2");
		audio.PlayOneShot (fadongji2);
	}
	
}
