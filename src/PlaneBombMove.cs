/*
 * Flies this object at the scene object named "Plane". The flight starts from Start when IsAuto is
 * set, or otherwise the first time a "Player"-tagged collider enters its trigger. The Shoot
 * coroutine then advances it once per frame until it is within 0.5 units of that object.
 */
using UnityEngine;
using System.Collections;

public class PlaneBombMove : MonoBehaviour 
{
    public GameObject target = null;

    /// <summary>
    /// Measured once in Start. Shoot divides the current distance by it.
    /// </summary>
    private float distanceToTarget;//子弹和目标之间的距离
    private bool startmove = false;
    public bool IsAuto = false;
    public float speed = 10f;//移动速度
    private bool move = true;
	// Use this for initialization
	void Start () 
	{
        target = GameObject.Find("Plane").gameObject;
        distanceToTarget = Vector3.Distance(transform.position,target.transform.position);
        if (IsAuto)
        {
            StartCoroutine("Shoot");
        }
	}

    /// <summary>
    /// 子弹飞行，使子弹和目标之间的距离减小
    /// </summary>
    /// <returns></returns>
    IEnumerator Shoot()
    {
        while (move)
        {
            Vector3 targetPos = target.transform.position;
            transform.LookAt(targetPos);
            //使子弹偏离方向，计算偏移系数
            var angle = Mathf.Min(1, Vector3.Distance(transform.position, targetPos) / distanceToTarget)*0;   
            //实现子弹偏离瞄准方向 
            transform.rotation *= Quaternion.Euler(Mathf.Clamp(-angle, -28, 28), 0,0);
            float currentDist = Vector3.Distance(transform.position, target.transform.position);

            // The move below still runs once more on the frame this flag drops, and the loop exits
            // at the next check.
            if (currentDist<0.5f)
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
            // startmove makes repeated trigger entries start Shoot only once.
            if (!startmove)
            {
                Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaa");
                startmove = true;
                StartCoroutine("Shoot");
            }
        }
    }
	// Update is called once per frame
	void Update () 
	{

	}
}
