/*
 * Animates texture offsets on track decorations while the game is not over, choosing behaviour by
 * object name or tag. Objects marked isFix step through totalFrams rows of a sprite sheet at fps
 * frames per second, shown only while the matching flags on Player and TriggerCheck hold. Other
 * objects scroll their texture continuously, and arrow-tagged objects pulse along x on their own
 * countdown.
 */
using UnityEngine;

/// <summary>
/// 纹理移动
/// </summary>
public class TextureMove : MonoBehaviour
{
	private int nowFram = 0;
	public int totalFrams = 4;
	private float fps = 15f;
	public float x = 0;
	public float y = 0;
	private float time = 0;
	public bool isFix;
	private float jianTouTime=0;
	private bool isShow=false;
	
	// Update is called once per frame
	void Update ()
	{
		if (Player.gameState != Constant.State_Gameover) {
			
			time += Time.deltaTime;
			if (isFix) {
				
				if (this.gameObject.name == "line01" || this.gameObject.name == "line02") {

					if (Player.self.chaSpeedUp || Player.powerupInvincibleShow || Player.powerup_jiasudai || ((isShow && !TriggerCheck.isTrigger) ||Player.powerupJinsuzhishenShow)) {
						this.gameObject.renderer.enabled = true;
						// With fps 15 a frame advances about every 0.067 s; with totalFrams 4 the
						// vertical offset cycles 0, 0.25, 0.5, 0.75, then wraps to 0.
						if (time >= 1 / fps) {
							this.gameObject.renderer.material.SetTextureOffset ("_MainTex", 
                                      new Vector2 (time * this.x, 1f / totalFrams * nowFram)); 
					
							nowFram++;   
							time = 0;
							if (nowFram >= totalFrams) {
								nowFram = 0; 
							}
						
						}
					} else {
						this.gameObject.renderer.enabled = false;
					}
				}
				
				// isShow is updated after the line01/line02 check, so that check uses last frame's
				// value; waitTime must be strictly above 8.
				if(Player.waitTime>8)
				{
					isShow=true;
				}else{
					isShow=false;
				}

				if (this.gameObject.name == "line03") {
					if (Player.gameState != Constant.State_Ready && Player.gameState != Constant.State_Gameover && Player.life!=0 ) {
						this.gameObject.renderer.enabled = true;
					}else{
						this.gameObject.renderer.enabled = false;
					}

					if (time >= 1 / fps) {
						this.gameObject.renderer.material.SetTextureOffset ("_MainTex", 
	                                      new Vector2 (time * this.x, 1f / totalFrams * nowFram)); 				
						nowFram++;   
						time = 0;
						if (nowFram >= totalFrams) {
							nowFram = 0; 
						}
						
					}

				}

			} else {
				

				if (this.gameObject.name == "invincible2"|| this.gameObject.name == "invincible3") {
					
					if (Player.powerupInvincibleShow ||Player.powerupJinsuzhishenShow) {
						this.gameObject.renderer.enabled = true;
						// Subtracting 1 keeps time in [0, 1), so the offset repeats every second
						// instead of growing.
						if (time >= 1 ) {
							time-=1;
						}
						this.gameObject.renderer.material.SetTextureOffset ("_MainTex", 
						                                                    new Vector2 (time * this.x,time * this.y)); 

					} else {
						this.gameObject.renderer.enabled = false;
					}
				}

				if(this.gameObject.tag == "jiasudai")
				{
					if (time >= 1 ) {
							time-=1;
						}
						this.gameObject.renderer.material.SetTextureOffset ("_MainTex", 
						                                                    new Vector2 (0, time * this.y)); 

				}
			}

			jianTouTime -= Time.deltaTime;

			if (this.gameObject.tag == "jiantou") {
				
					// jianTouTime counts down from 1; once it falls between 0.9 and 0.8 it jumps
					// to 0.18, runs out in about 0.18 s and resets to 1, giving a short step then
					// a quick sweep.
					if (jianTouTime <= 0) {
							jianTouTime = 1;
					} else if (jianTouTime < 0.9f && jianTouTime > 0.8f) {
							jianTouTime = 0.18f;
					}
			
					this.gameObject.renderer.material.SetTextureOffset ("_MainTex", 
            	                                        new Vector2 (jianTouTime,0)); 


			}

		
		}
	}
}
