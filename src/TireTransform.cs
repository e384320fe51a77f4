using UnityEngine;

/// <summary>
/// 轮胎运动
/// </summary>
public class TireTransform : MonoBehaviour
{
	public float time;
	private Transform _transform;
	private Vector3 vec;//运动方向
	// Use this for initialization
	void Start ()
	{
		_transform = transform;
		time = Time.time;
		// The int ranges exclude the maximum: x is -80..-41, y 10..29, z 5..9.
		vec = new Vector3(Random.Range(-80,-40),Random.Range(10,30),Random.Range(5,10));

		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The tire flies for 2 s after Start and then destroys itself.
		if (Time.time < time + 2f) {
			_transform.Translate(vec*Time.deltaTime);
		}else{                                                        
			Destroy(gameObject);
		}
	}
}
