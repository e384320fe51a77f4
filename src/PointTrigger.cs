/*
 * Handles contacts with a bombing point. When a Player enters and is not invisible, a point tagged
 * "point" calls SetRatio(0.2) on the player. An "enemybomb" aimed at this point shows the
 * explosion, hides the bomb and the point marker, brings the marker back after 1 second and sets
 * BombPointManager.IsPointStart after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class PointTrigger : MonoBehaviour {

	// Use this for initialization
	private GameObject explosion12 = null;
	private GameObject point1 = null;
	private Transform _transform;
	public GameObject coinPlane = null;
	public GameObject coinPlane2 = null;
	void Awake () {

	}

	void Start () {
		_transform = transform;
		// Both children must exist, because .gameObject is read straight from each lookup.
		explosion12 = _transform.FindChild ("explosion12").gameObject;
		point1 = _transform.FindChild ("point1").gameObject;
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Player") {

			//如果没有隐身 接触冰碰撞
			if(!Player.powerup_invisible&&transform.tag=="point")
				Player.self.SetRatio(0.2f);
		}else
		if(other.tag=="enemybomb")
		{
			if(explosion12 == null)
			{
				Debug.Log("explosion12==null!!!!!!!!!transform.name"+transform.name);
			}
			//当点为正在进攻的点的时候
			if(other.gameObject.GetComponent<ProjectileTest>().target == gameObject){


				// Reached only when the bomb's ProjectileTest target is this point, so bombs aimed
				// at other points pass through with no effect.
				SoundsManager.self.PlayPlaneBomb();
				explosion12.SetActive(true);
				// The bomb is deactivated rather than destroyed.
				other.gameObject.SetActive(false);
				point1.SetActive(false);
				StartCoroutine(Setpoint1True());
				StartCoroutine(SetIsPointStartTrue());
			}

		}
	}

	IEnumerator Setpoint1True(){
		yield return new WaitForSeconds(1);
		point1.SetActive(true);
	}

	IEnumerator SetIsPointStartTrue(){
		yield return new WaitForSeconds(3);
		BombPointManager.IsPointStart = true;
	}
}
