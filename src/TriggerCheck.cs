/*
 * Handles the player's car entering an enemy car's trigger. OnTriggerEnter runs as a coroutine:
 * with none of the listed power-up flags set, it spawns sparks and either sets crash flags, picks
 * a slow-down ratio and pushes the enemy aside with CollideAnimation, or scrapes it with
 * SideCollideAnimation, depending on which car is ahead in z. With knock-away power-ups it spawns
 * a flying tire and throws the enemy with collideAnimation, which then resets or parks it. Static
 * isTrigger, with ObjectFollow's trigger flags, shares the crash state with other scripts such as
 * TextureMove.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 怪物碰撞类
/// </summary>
public class TriggerCheck : MonoBehaviour
{
	public static TriggerCheck self;
	/// <summary>
	/// Set for the 1.8 s after a rear crash; TextureMove reads it when deciding whether to show
	/// speed lines.
	/// </summary>
	public static bool isTrigger = false;
	public static bool isClickAI = false;
	private Transform _transform;
	private GameObject _gameObject;
	/// <summary>
	/// With 2.1, the off-road test treats enemies at or beyond x = ±4.2 as off the road.
	/// </summary>
	private float roadwide=2.1f;
	public GameObject triggerSparks;
	private GameObject clone;
	public Transform Tire1;

	// Use this for initialization
	void Start ()
	{
		self = this;
		_transform = transform;
		_gameObject = gameObject;
	}
	
	IEnumerator OnTriggerEnter (Collider other)
	{
		// Only the player's collider counts; anything else entering the trigger is ignored.
		if (other.tag == "Player") {
					if(!Player.powerup_invisible)
					{
						SoundsManager.self.PlayEnemyTrigger ();	
					}

			 		if(!Player.powerup_biu && !Player.powerup_invincible &&!Player.powerup_invisible && !Player.powerup_fend&& !Player.powerup_jibian&& !Player.powerup_jisujiyou &&  !Player.powerup_jinsuzhishen)
					{
										
							if(this.gameObject.tag=="Enemy" && this.GetComponent<EnemyAI>().isAI)
							{
								isClickAI = true;
								if(this.GetComponent<EnemyAI>().isAI)
								{
									StartCoroutine(EnemyAI.self.AIBackToNearTrack());
								}
								
							}
 				
							SetSparksOfCollideBehind();
							
							// Player z below enemy z means the player hit the enemy's rear; with
							// equal z neither branch runs.
							if (other.transform.position.z < _transform.position.z) {
								
								isTrigger = true;
								float ratio;
								// IDs 3, 4, 9 and 10 take the big-crash path with ratio 0, or 0.1
								// with pengzhuangfangyu; all others get 0.1, or 0.2 with it.
								if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
									ObjectFollow.self.isBigTrigger = true;
									if (Player.powerup_pengzhuangfangyu) {
										ratio = 0.1f;
									} else {
										ratio = 0;
									}
								} else {
									ObjectFollow.self.isSmallTrigger = true;
									if (Player.powerup_pengzhuangfangyu) {
										ratio = 0.2f;
									} else {
										ratio = 0.1f;
									}
								}
				
								bool outOfRoad = false;
								// The off-road test runs only while Player.powerupTime is zero or
								// below.
								if (Player.powerupTime <= 0) {
									
									// Example: an enemy at x = 4.5 with the player at x = 3 counts
									// as off-road, as does one at x = -4.5 with the player to its
									// right. Setting powerup_jibian here makes the jibian block
									// below throw the enemy in this same call.
									if ((_transform.position.x >= 2 * this.roadwide && other.transform.position.x <= _transform.position.x)
					                    || (_transform.position.x <= -2 * this.roadwide && other.transform.position.x > _transform.position.x)) {
					                       Player.powerup_jibian = true;
										   outOfRoad = true;
										   // No crash follows, so the crash flags set above are cleared at once.
										   isTrigger = ObjectFollow.self.isBigTrigger = ObjectFollow.self.isSmallTrigger = false;
					                } 
								}
								
								if (!outOfRoad) {
									// The enemy is pushed aside, the speed-belt boost cancelled
									// and waitTime set to 8, which alone does not pass
									// TextureMove's above-8 test.
									Player.self.SetRatio(ratio);
									StartCoroutine (CollideAnimation (other.gameObject,_gameObject));					
									Player.powerup_jiasudai = false;
									Player.waitTime = 8;	
									// This 1.8 s wait is the crash window; flags clear only
									// afterwards, and the power-up checks below read the flags as
									// they stand after it.
									yield return new WaitForSeconds (1.8f);	
									
									isTrigger = false;
									ObjectFollow.self.isBigTrigger = false;
									ObjectFollow.self.isSmallTrigger = false;
								}
							}
							
			
							else if (other.transform.position.z > _transform.position.z) {
								// Player ahead of the enemy: a side scrape that moves the enemy
								// but sets no ratio or flags.
								StartCoroutine (SideCollideAnimation (other.gameObject,_gameObject));
							}

					
			 		}

					// These power-ups throw the enemy instead, with a tire spawned 0.5 above it.
					if(Player.powerup_biu || Player.powerup_invincible || Player.powerup_jinsuzhishen)
					{
							Instantiate(Tire1,_transform.position+new Vector3(0,0.5f,0),Quaternion.Euler(270,90,0));
							StartCoroutine(collideAnimation(other.gameObject,_gameObject));	
					}

					if(Player.powerup_invisible || Player.powerup_jisujiyou)
					{
							// After 0.2 s the player gets chaSpeedUp with chaTime set to 0.8.
							yield return new WaitForSeconds(0.2f);
							Player.self.chaSpeedUp = true;
            				Player.self.chaTime = 0.8f;
					}

					if(Player.powerup_jibian || Player.powerup_fend)
					{
							if(!Player.powerup_invincible &&!Player.powerup_invisible)
							{
								
								if(this.gameObject.tag=="Enemy" && this.GetComponent<EnemyAI>().isAI)
								{
									isClickAI = true;
								}

								Instantiate(Tire1,_transform.position+new Vector3(0,0.5f,0),Quaternion.Euler(270,90,0));
								StartCoroutine(collideAnimation(other.gameObject,_gameObject));		

								// Both flags clear 0.2 s after the throw starts, so a later hit
								// finds them unset unless something sets them again.
								yield return new WaitForSeconds(0.2f);
								Player.powerup_fend = false;	
								Player.powerup_jibian = false;	
							}
					}
					

						
		}
	}
			
	/// <summary>
	/// Slides the hit enemy (target2) over 20 steps of at least 0.01 s each (i from 0 to 342 by
	/// 18): each step moves x by 0.105, 2.1 in total, and z by 0.05, 1.0 in total, and sets y to 0.
	/// Big enemies (IDs 3, 4, 9, 10) drift back in z, others forward.
	/// </summary>
	public IEnumerator CollideAnimation (GameObject target1,GameObject target2)
	{	
		
		// Track 1 always pushes right and track 5 always left; values outside 1 to 5 do nothing.
		switch (Controller.self.track) {
		case 1:
			RightAni (target2);
			for (int i = 0; i < 360; i+=18) {
				yield return new WaitForSeconds (0.01f);
				if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
					target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z - 0.05f);
				} else {
					target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z + 0.05f);
				}
			}
			break;
		case 2:
		case 3:
		case 4:
			// On tracks 2 to 4 an enemy past roadWide + 0.2 on either side is pushed back toward
			// the centre; otherwise it goes away from the player, and at equal x Random.Range(0,
			// 2), giving 0 or 1, picks the side.
			if (target2.transform.position.x > Controller.self.roadWide + 0.2f) {
				LeftAni (target2);
				for (int i = 0; i < 360; i+=18) {
					yield return new WaitForSeconds (0.01f);
					if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
						target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z - 0.05f);
					} else {
						target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z + 0.05f);
					}
				}
			} else if (target2.transform.position.x < -Controller.self.roadWide - 0.2f) {
				RightAni (target2);
				for (int i = 0; i < 360; i+=18) {
					yield return new WaitForSeconds (0.01f);
					if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
						target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z - 0.05f);
					} else {
						target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z + 0.05f);
					}
				}
			} else if (target1.transform.position.x < target2.transform.position.x) {
				RightAni (target2);
				for (int i = 0; i < 360; i+=18) {
					// Once x reaches 2 * roadWide the step is skipped without waiting, so the rest
					// of the loop ends at once.
					if (target2.transform.position.x < Controller.self.roadWide * 2) {
						yield return new WaitForSeconds (0.01f);
						if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
							target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z - 0.05f);
						} else {
							target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z + 0.05f);
						}
					}
				}
			} else if (target1.transform.position.x > target2.transform.position.x) {
				LeftAni (target2);
				for (int i = 0; i < 360; i+=18) {
					if (target2.transform.position.x > -Controller.self.roadWide * 2) {
						yield return new WaitForSeconds (0.01f);
						if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
							target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z - 0.05f);
						} else {
							target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z + 0.05f);
						}
					}
				}
			} else if (Random.Range (0, 2) == 0) {
				RightAni (target2);
				for (int i = 0; i < 360; i+=18) {
					if (target2.transform.position.x < Controller.self.roadWide * 2) {
						yield return new WaitForSeconds (0.01f);
						if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
							target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z - 0.05f);
						} else {
							target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z + 0.05f);
						}
					}
				}
			} else {
				LeftAni (target2);
				for (int i = 0; i < 360; i+=18) {
					if (target2.transform.position.x > -Controller.self.roadWide * 2) {
						yield return new WaitForSeconds (0.01f);
						if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
							target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z - 0.05f);
						} else {
							target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z + 0.05f);
						}
					}
				}
			}
			
			break;
		case 5:	
			LeftAni (target2);
			for (int i = 0; i < 360; i+=18) {
				yield return new WaitForSeconds (0.01f);
				if (GetComponent<EnemyAI> ().ID == 3 || GetComponent<EnemyAI> ().ID == 4 || GetComponent<EnemyAI> ().ID == 9 || GetComponent<EnemyAI> ().ID == 10) {
					target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z - 0.05f);
				} else {
					target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z + 0.05f);
				}
			}
			break;
		default:
			break;
			
		}
		
		
	}

	/// <summary>
	/// Spawns sparks 0.3 up and 1.3 behind the enemy, rotated 90° about x, and parents them to the
	/// enemy so they follow it.
	/// </summary>
	private void SetSparksOfCollideBehind ()
	{
		clone = Instantiate (triggerSparks) as GameObject;
		clone.transform.localPosition=_transform.position+ new Vector3 (0, 0.3f, -1.3f);
		clone.transform.rotation = Quaternion.Euler(90,0,0);
		clone.transform.parent = _transform;
	}
	/// <summary>
	/// Only tracks 2 to 4 move anything. With the player left of the enemy, 45 steps (i by 8) move
	/// it 4.725 toward +x and 1.8 forward; otherwise 20 steps move it 2.1 toward -x and 0.8
	/// forward.
	/// </summary>
	private IEnumerator SideCollideAnimation (GameObject target1,GameObject target2)
	{
		switch (Controller.self.track) {

		
		case 1:

			break;
		case 2:	
		case 3:
		case 4:		
			if (target1.transform.position.x < target2.transform.position.x) {
				LeftAni (target2);
				for (int i = 0; i < 360; i+=8) {
					yield return new WaitForSeconds (0.01f);
					target2.transform.position = new Vector3 (target2.transform.position.x + 0.105f, 0, target2.transform.position.z + 0.04f);
				}
			} else {
				RightAni (target2);
				for (int i = 0; i < 360; i+=18) {
					yield return new WaitForSeconds (0.01f);
					target2.transform.position = new Vector3 (target2.transform.position.x - 0.105f, 0, target2.transform.position.z + 0.04f);
				}
			}
			break;
		case 5:	
			break;
		default:
			break;
			
		}
		
		
	}
	
	/// <summary>
	/// Plays TurnRight on the model under the enemy named by target2; names other than che1–che6
	/// and che11–che16 play nothing.
	/// </summary>
	private void RightAni (GameObject target2)
	{
		if(target2.name == "che1") {
				GameObject.Find ("Enemy/che1/saiche1").animation.Play ("TurnRight");
		}else if(target2.name == "che2") {
				GameObject.Find ("Enemy/che2/pika1").animation.Play ("TurnRight");
		}else if(target2.name == "che3") {
				GameObject.Find ("Enemy/che3/paoche1").animation.Play ("TurnRight");
		}else if(target2.name == "che4") {
				GameObject.Find ("Enemy/che4/kache1").animation.Play ("TurnRight");
		}else if(target2.name == "che5") {
				GameObject.Find ("Enemy/che5/chanche1").animation.Play ("TurnRight");
		}else if(target2.name == "che6") {
				GameObject.Find ("Enemy/che6/paoche2").animation.Play ("TurnRight");
		}else if(target2.name == "che11") {
				GameObject.Find ("Enemy/che11/saiche2").animation.Play ("TurnRight");
		}else if(target2.name == "che12") {
				GameObject.Find ("Enemy/che12/pika2").animation.Play ("TurnRight");
		}else if(target2.name == "che13") {
				GameObject.Find ("Enemy/che13/paoche3").animation.Play ("TurnRight");
		}else if(target2.name == "che14") {
				GameObject.Find ("Enemy/che14/kache2").animation.Play ("TurnRight");
		}else if(target2.name == "che15") {
				GameObject.Find ("Enemy/che15/chanche2").animation.Play ("TurnRight");
		}else if(target2.name == "che16") {
				GameObject.Find ("Enemy/che16/paoche4").animation.Play ("TurnRight");
		}
		
		
		
	}
	
	/// <summary>
	/// Same lookup as RightAni, playing TurnLeft.
	/// </summary>
	private void LeftAni (GameObject target2)
	{
		if(target2.name == "che1") {
				GameObject.Find ("Enemy/che1/saiche1").animation.Play ("TurnLeft");
		}else if(target2.name == "che2") {
			GameObject.Find ("Enemy/che2/pika1").animation.Play ("TurnLeft");
		}else if(target2.name == "che3") {
			GameObject.Find ("Enemy/che3/paoche1").animation.Play ("TurnLeft");
		}else if(target2.name == "che4") {
			GameObject.Find ("Enemy/che4/kache1").animation.Play ("TurnLeft");
		}else if(target2.name == "che5") {
			GameObject.Find ("Enemy/che5/chanche1").animation.Play ("TurnLeft");
		}else if(target2.name == "che6") {
			GameObject.Find ("Enemy/che6/paoche2").animation.Play ("TurnLeft");
		}else if(target2.name == "che11") {
			GameObject.Find ("Enemy/che11/saiche2").animation.Play ("TurnLeft");
		}else if(target2.name == "che12") {
			GameObject.Find ("Enemy/che12/pika2").animation.Play ("TurnLeft");
		}else if(target2.name == "che13") {
			GameObject.Find ("Enemy/che13/paoche3").animation.Play ("TurnLeft");
		}else if(target2.name == "che14") {
			GameObject.Find ("Enemy/che14/kache2").animation.Play ("TurnLeft");
		}else if(target2.name == "che15") {
			GameObject.Find ("Enemy/che15/chanche2").animation.Play ("TurnLeft");
		}else if(target2.name == "che16") {
			GameObject.Find ("Enemy/che16/paoche4").animation.Play ("TurnLeft");
		}
		
		
		
	}

	/// <summary>
	/// 从外向里碰撞
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="target1">Target1.</param>
	/// <param name="target2">Target2.</param>
	public IEnumerator collideAnimation (GameObject target1,GameObject target2)
	{
		Debug.Log("collideAnimationcollideAnimation");

		int flag = 1;//旋转向量


		// flag is +1 when the player (target1) is right of the enemy, else -1; it sets both the
		// tilt and the x direction of the throw.
		if(target1.transform.position.x>target2.transform.position.x)
		{
				flag = 1;
		}else{
				flag = -1;
		}

		// Ten steps of about 0.02 s each set a fixed tilt and move the enemy 0.3 in x, 0.5 up and
		// 0.2 forward, scaled by Player.self.GetRatio(); with a ratio of 1 that totals 3.0, 5.0
		// and 2.0.
		for(int i = 0 ; i < 300 ; i+=30)
		{
			yield return new WaitForSeconds (0.02f);

			target2.transform.rotation = Quaternion.Euler(270+flag* 60,flag*60,flag *60);

			target2.transform.position = new Vector3(target2.transform.position.x + 0.3f*flag*Player.self.GetRatio(),target2.transform.position.y+0.5f*Player.self.GetRatio(),target2.transform.position.z+0.2f*Player.self.GetRatio());
		}

		// ID 100 is not handed to EnemyManager; it is lifted to y = 1000 instead.
		if(target2.GetComponent<EnemyAI>().ID!=100)
		{
		EnemyManager.self.ResetEnemey(target2);
		}else{
			target2.transform.position=new Vector3(target2.transform.position.x,1000,target2.transform.position.z);
		}

	}

	/// <summary>
	/// Same throw as collideAnimation with flag fixed at +1, so the enemy always goes toward +x.
	/// </summary>
	public IEnumerator SideCollideDieAnimation(GameObject target2)
	{
				int flag = 1;//旋转向量
		for(int i = 0 ; i < 300 ; i+=30)
		{
			yield return new WaitForSeconds (0.02f);
			target2.transform.rotation = Quaternion.Euler(270+flag* 60,flag*60,flag *60);

			target2.transform.position = new Vector3(target2.transform.position.x + 0.3f*flag*Player.self.GetRatio(),target2.transform.position.y+0.5f*Player.self.GetRatio(),target2.transform.position.z+0.2f*Player.self.GetRatio());
		}

		if(target2.GetComponent<EnemyAI>().ID!=100)
		{
			EnemyManager.self.ResetEnemey(target2);
		}else{
			target2.transform.position=new Vector3(target2.transform.position.x,1000,target2.transform.position.z);
		}
	}



}
