/*
 * Steers a projectile at target one step per frame in the Shoot coroutine. Its heading is bent
 * sideways by an angle that shrinks as it closes in, which gives a curved path. target must be set
 * before Start, because Start measures the starting distance from it. With IsAuto set, flight
 * starts at Start. Otherwise it starts on the first Player trigger contact or a call to reset.
 */
using UnityEngine;
using System.Collections;

public class ProjectileTest : MonoBehaviour 
{	
	public GameObject target = null;
	
	private float distanceToTarget;//子弹和目标之间的距离
	private bool startmove = false;
	public bool IsAuto = false;
	public float speed = 100;//移动速度
	public bool move= true;
	// Use this for initialization
	void Start () 
	{
		distanceToTarget = Vector3.Distance(transform.position,target.transform.position);
		if(IsAuto){
		StartCoroutine("Shoot");
		}
	}

	/// <summary>
	/// Starts another Shoot coroutine, which moves the projectile only while move is true.
	/// </summary>
	public void reset(){
		StartCoroutine ("Shoot");

	}

	/// <summary>
	/// 子弹飞行，使子弹和目标之间的距离减小
	/// </summary>
	/// <returns></returns>
	IEnumerator Shoot()
	{
		while(move)
		{
			Vector3 targetPos = target.transform.position;
			transform.LookAt(targetPos);
			//使子弹偏离方向，计算偏移系数
			var angle = Mathf.Min(1, Vector3.Distance(transform.position, targetPos) / distanceToTarget)*50;   
			//实现子弹偏离瞄准方向 
			//向左打
			if(transform.position.x<0&&target.transform.name!="Plane"){
				transform.rotation *= Quaternion.Euler(0,Mathf.Clamp(angle, -28, 28),0);
			}
			else{
			transform.rotation *= Quaternion.Euler(0,Mathf.Clamp(-angle, -28, 28),0);
			}
			float currentDist = Vector3.Distance(transform.position, target.transform.position);

			if(currentDist<0.5f)
			{
				move = false;
			}
				//移动位置使距离减小 speed* Time.deltaTime表示下一帧移动量

			transform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, currentDist));

			yield return null;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player"&&!IsAuto)
		{
			if (!startmove)
			{
				startmove = true;
				// move is set here so that Shoot loops even if an earlier flight had cleared it.
				move = true;
				StartCoroutine("Shoot");

				// On launch the renderer is shown and the "virtical11" and "daodanT" children are
				// hidden.
				GetComponent<Renderer>().enabled = true;
				transform.FindChild("virtical11").gameObject.SetActive(false);
				transform.FindChild ("daodanT").gameObject.SetActive (false);
			}
		}
	}

	public void settarget(GameObject targ){
		target = targ;
	}
}
