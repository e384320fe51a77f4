/*
 * Drives the enemy plane through a per-frame state machine held in the static PlaneState, and
 * places the plane by a z offset ahead of target. State 5 shows the model and starts the music, 1
 * flies in while swaying sideways, and 2 hovers 40 units ahead and recoils when hit. State 3
 * falls, explodes and drops coins, and 4 climbs away. Both 3 and 4 end back in the idle state 0.
 * OnTriggerEnter counts "mybomb" hits: the third starts PlanEnd (state 3), and earlier hits start
 * PlanEnd2 (state 4) once BombPointManager's point count reaches its total. Because the state and
 * the hit fields are static and self points at the instance, other classes share one plane's
 * state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;//泛型集合
using System;


public class PlaneMove : MonoBehaviour 
{

    public GameObject target = null;
    public GameObject smoke = null;
    public GameObject explosion15 = null;
    public GameObject group1 = null;  
    public GameObject planebombsmoke = null;          
    private ParticleSystem planebombsmoke_sl;


    private Transform _transform;
    public static bool IsRightRun = false;//是否循环
    public GameObject bombpoint = null;
    public static int PlaneState = 0;//0为初始状态，1为刚进入画面的时候，2为持续时间的状态，3为消失

    public static bool IsPlaneStart = false;//用于判断是否到点，开始飞机的运动状态
    public static bool IsPlaneSmokeStart = false;//用于判断飞机是否开始爆炸
    public static int PlanebeAttacttimes = 0;//用于记录飞机被攻击的次数
    /// <summary>
    /// Z offset of the plane in front of target. It is rebuilt from 0 each time the plane appears,
    /// up to 40.
    /// </summary>
    private float aheadDistance = 0f;//保持Z轴摄像头的距离在一直移动
    public static PlaneMove self = null;//自身静态变量

    private ParticleSystem WFX_Nuke;  //工具摧毁的特效
    
    /*
     * 飞机爆炸后掉落金币
     */
    public GameObject coinPlane = null;
    public GameObject coinPlane2 = null;

    /// <summary>
    /// Rewritten every frame in state 2: 12 while IsBeAttack is set, otherwise 0.
    /// </summary>
    public float plane_distance = 0f;//飞机漂移的距离
    /// <summary>
    /// Current recoil. State 2 subtracts it from the z offset, pulling the plane back toward
    /// target.
    /// </summary>
    private float plane_currentDistance = 0f;//飞机当前距离

    private bool IsBeAttack = false;
    /*
     *飞行音乐 
     */
    public AudioSource music;

    private Vector3 euler;

    public float naviTime;//速度
    public SplineController naviSpline = null;
    public Transform tr = null;
    public Transform Childtr = null;
    public float Pos_X = 0;//左右偏移
    public float Pos_Y = 0;
    public float Rot_Z = 0;
    public float Rot_Y = 0;
    private bool isNavi = false;

    public float naviAcceleration = 1.0f; //速度
    public float MaxMinPos = 12.0f;//左右最大最小范围
    public float MaxMinRot = 50.0f;

    void Start()
    {
        self = this;
        _transform = transform;
        _transform.position = new Vector3(_transform.position.x, Y_plane, _transform.position.z);
        music = gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
        ai_plane2();
    }


    /// <summary>
    /// Offset used while leaving. It starts at 40 to match the hover offset, grows 0.3 per frame in
    /// states 3 and 4, and goes back to 40 when they finish.
    /// </summary>
    private float leaveAheadDistance = 40; 
    private float Y_plane = 10f;//飞机初始位置



    /// <summary>
    /// All steps are per frame, not per second. Approach adds 0.25 to aheadDistance each frame, so going
    /// from 0 to 40 takes 160 frames.
    /// </summary>
    private void ai_plane2() 
    {
        switch (PlaneState) 
        { 
            // Holding the offset at 0 while idle makes the next appearance start level with
            // target.
            case 0: aheadDistance = 0; break;
            case 1://出现过程
                if (aheadDistance < 40) //出现过程往前移动
                { 
                    aheadDistance += 0.25f;
                    // The x position moves 0.1 per frame toward ±4 and turns around at the bound.
                    // Going left from x=0, it takes about 40 frames to reach -4. On the frame it
                    // turns, no position is written.
                    if (IsRightRun)
                    {
                        if (_transform.position.x < 4f)
                        {
                            _transform.position = new Vector3(_transform.position.x + 0.1f, Y_plane, target.transform.position.z + aheadDistance);
                        }
                        else 
                        {
                            IsRightRun = false;
                        }
                    }
                    else
                    {
                        if (_transform.position.x > -4f)
                        {
                            _transform.position = new Vector3(_transform.position.x - 0.1f, Y_plane, target.transform.position.z + aheadDistance);
                        }
                        else 
                        {
                            IsRightRun = true;
                        }
                    }

                }
                else 
                {
                // Hands over to hover with the plane exactly 40 units ahead of target.
                aheadDistance = 40;
                PlaneState = 2;
                    _transform.position = new Vector3(_transform.position.x, Y_plane, target.transform.position.z + aheadDistance);
            
                }
                break;
            case 2://持续时间的状态
                // fly2 is restarted only when none of fly2, fly3 or fly4 is playing, so hit
                // animations started in OnTriggerEnter run to their end.
                if (!group1.animation.IsPlaying("fly4") && !group1.animation.IsPlaying("fly3") &&!group1.animation.IsPlaying("fly2"))//如果正在播放动画就不能改变
                {
                    group1.animation.Play("fly2");
                }
                //e如果没有被爆炸击中就不执行漂移
                //如果被爆炸击中飞机会响应
                if (IsBeAttack)
                {
                    plane_distance = 12f;
                }
                else 
                {
                    plane_distance = 0f;
                }

                // Steps 0.4 per frame toward plane_distance, so a 12-unit recoil takes about 30
                // frames out and about 30 back after IsBeAttack clears.
                if (plane_currentDistance < plane_distance)
                {
                    plane_currentDistance += 0.4f;
                }
                else if(plane_currentDistance>0f)
                {
                    plane_currentDistance -= 0.4f;
                }

                // Hover sway is narrower and slower than the approach: ±3 at 0.05 per frame. It
                // also keeps y, while the approach pins y to Y_plane.
                if (IsRightRun)
                {
                    if (_transform.position.x < 3f)
                    {
                        _transform.position = new Vector3(_transform.position.x + 0.05f, _transform.position.y, target.transform.position.z + aheadDistance - plane_currentDistance);
                    }
                    else
                    {
                        IsRightRun = false;
                    }
                }
                else
                {
                    if (_transform.position.x > -3f)
                    {
                        _transform.position = new Vector3(_transform.position.x - 0.05f, _transform.position.y, target.transform.position.z + aheadDistance - plane_currentDistance);
                    }
                    else
                    {
                        IsRightRun = true;
                    }
                }
                // Writes z again after the sway so that on the frame the direction flips the plane
                // still follows target.
                _transform.position = new Vector3(_transform.position.x, _transform.position.y, target.transform.position.z + aheadDistance - plane_currentDistance);//会根据用户的坐标位置一直变化状态
                break;
            case 3://消失
                // Falls 0.3 per frame while drifting further ahead. From y=10 this takes about 34
                // frames.
                if (_transform.position.y > 0)
                {

                    leaveAheadDistance += 0.3f;
                    _transform.position = new Vector3(_transform.position.x, _transform.position.y - 0.3f, target.transform.position.z + leaveAheadDistance);
                }
                else 
                {
                    // Clears the hit count and smoke flag so the next appearance starts fresh.
                    leaveAheadDistance = 40;
                    PlaneState = 0;
                    PlanebeAttacttimes = 0;
                    IsPlaneSmokeStart = false;
                    smoke.SetActive(false);     
                    group1.SetActive(false);  
                    explosion15.SetActive(true);
                    SoundsManager.self.Playplaneexplode();
                    if (music.isPlaying)
                    {
                        music.Stop();
                    }
                    StartCoroutine("setexplosion15false");
  
                    // Random.Range with ints excludes the upper bound, so it gives 0 to 5. The
                    // values 3, 4 and 5 pick coinPlane and 0, 1 and 2 pick coinPlane2, an even
                    // split. Either prefab spawns at x 0 and y 0.5, at the plane's z.
                    if (UnityEngine.Random.Range(0, 6) > 2)
                    {
                        Instantiate(coinPlane, new Vector3(0, 0.5f, _transform.position.z), Quaternion.Euler(0, 0, 0));
                    }
                    else
                    {
                        Instantiate(coinPlane2, new Vector3(0, 0.5f, _transform.position.z), Quaternion.Euler(0, 0, 0));
                    }
                   

                }
                break;
            case 4:
                // Climbs 0.2 and slides right 0.3 per frame. From y=10, reaching 40 takes about
                // 150 frames and moves x about 45 units.
                if (_transform.position.y < 40)
                {

                    leaveAheadDistance += 0.3f;
                    _transform.position = new Vector3(_transform.position.x + 0.3f, _transform.position.y + 0.2f, target.transform.position.z + leaveAheadDistance);
                }
                else
                {
                    leaveAheadDistance = 40;
                    PlaneState = 0;
                    PlanebeAttacttimes = 0;
                    // Leaves without the explosion or coins of state 3, with x snapped back to 0.
                    _transform.position = new Vector3(0, _transform.position.y + 0.2f, target.transform.position.z + leaveAheadDistance);
                    IsPlaneSmokeStart = false;
                    smoke.SetActive(false);
                    group1.SetActive(false);
                    if (music.isPlaying)
                    {
                        music.Stop();
                    }
                }
                break;
            // Entering mode shows the model and keeps the music on. It hands over to state 1 as
            // soon as "fly" is not playing, whatever aheadDistance has reached.
            case 5:
                group1.SetActive(true);
                if(!music.isPlaying)
                {
                    music.Play();
                }
                // Below 20 the offset grows 0.5 per frame. After that it stays at 20, and only the
                // animation check and the z follow run.
                if (aheadDistance < 20)
                {
                    aheadDistance +=0.5F;

                    if (!group1.animation.IsPlaying("fly"))
                    {
                        PlaneState = 1;
                        // The plane enters state 1 with fly2 playing.
                        group1.animation.Play("fly2");
                    }
                    _transform.position = new Vector3(_transform.position.x, Y_plane, target.transform.position.z + aheadDistance);
                }
                else
                {
                    if (!group1.animation.IsPlaying("fly"))
                    {
                        PlaneState = 1;
                        group1.animation.Play("fly2");
                    }
                    _transform.position = new Vector3(_transform.position.x, Y_plane, target.transform.position.z + aheadDistance);
                }
                break;
        }
    }


    /// <summary>
    /// Hides the explosion shown at the end of state 3 one second later.
    /// </summary>
    IEnumerator setexplosion15false()
    {
        yield return new WaitForSeconds(1);
        explosion15.SetActive(false);
    }


    /// <summary>
    /// After 6 seconds sets state 1, whatever state the plane is in at that moment.
    /// </summary>
    IEnumerator SetPlaneState()
    {
        yield return new WaitForSeconds(6);
        PlaneState = 1;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "mybomb")
        {
            SoundsManager.self.PlayPlaneBomb();
            // Every hit restarts the smoke and recoil timer.
            StopCoroutine("SetPlanebombsmoke");
            StartCoroutine("SetPlanebombsmoke");
            // Smoke is turned on only by the first hit. States 3 and 4 turn it off and clear the
            // flag when they finish.
            if (!IsPlaneSmokeStart)
            {
                IsPlaneSmokeStart = true;             
                smoke.SetActive(true);
            }
            PlanebeAttacttimes += 1;
            Debug.Log("PlanebeAttacttimes:" + PlanebeAttacttimes);

            // Destroying the bomb keeps it from triggering again.
            Destroy(other.gameObject);

            //判断是打了三下烟消云散
            if (PlanebeAttacttimes >= 3)
            {
                if (!group1.animation.IsPlaying("fly4"))
                {
                    group1.animation.Play("fly4");
                    Debug.Log("animation.Playfly4");
                }
                // Only the third hit ends the fight; later hits during the wait or the fall do not.
                if (PlanebeAttacttimes == 3)
                {
                    StartCoroutine(PlanEnd());
                }
            }
            else
            {//否则会改变动画状态
				if(!group1.animation.IsPlaying("fly3")){

				group1.animation.Play("fly3");
				Debug.Log("animation.Playfly3");
				}
               

                // On the first or second hit, the plane flies away through PlanEnd2 rather than
                // being shot down if the points are used up.
                if (BombPointManager.PointTimes >= BombPointManager.PointTotalTimes)
                {
                    StartCoroutine(PlanEnd2());
                }
            }
        }
    }

    /// <summary>
    /// IsBeAttack drives the state 2 recoil for 1 second, and the hit smoke stays for 0.5 seconds
    /// after that. Because it is started by name, OnTriggerEnter can stop and restart it on each
    /// hit.
    /// </summary>
    IEnumerator SetPlanebombsmoke()
    {
        IsBeAttack = true;
        planebombsmoke.SetActive(true);
        yield return new WaitForSeconds(1);
        IsBeAttack = false;
        yield return new WaitForSeconds(0.5f);
        planebombsmoke.SetActive(false);
    }
    /// <summary>
    /// The 1-second wait lets fly4 play before the fall. The player speeds are restored at once,
    /// and enemies and items are reset 10 seconds later.
    /// </summary>
    IEnumerator PlanEnd()
    {

        yield return new WaitForSeconds(1);


        Player.IsPlane = false;
        PlaneState = 3;
        Debug.Log("PlanEnd!!!!");
        BombPointManager.PointTimes = 0;
        Constant.PLAYER_SPEED = 60;
        Move.speed = 30;
        yield return new WaitForSeconds(2);

        yield return new WaitForSeconds(8);
        EnemyManager.self.Reset();
        ItemManager.ItemId = 0;
        ItemManager.itemDelayTime = 0f;
    }

    /// <summary>
    /// Same order as PlanEnd, but it sends the plane to state 4, resets after 4 seconds and also
    /// clears Player.powerupTime.
    /// </summary>
    IEnumerator PlanEnd2()
    {

        yield return new WaitForSeconds(1);

        Player.IsPlane = false;
        PlaneState = 4;
        BombPointManager.PointTimes = 0;
        Constant.PLAYER_SPEED = 60;
        Move.speed = 30;
        yield return new WaitForSeconds(4);
        EnemyManager.self.Reset();
        ItemManager.ItemId = 0;
        ItemManager.itemDelayTime = 0f;

        Player.powerupTime = 0.0f;

    }

    /// <summary>
    /// Runs before Start and caches the transform, the child named "car" plus Player.selecetIndex,
    /// and the SplineController that NaviRun reads.
    /// </summary>
    void Awake()
    {
        tr = transform;
        Childtr = tr.FindChild("car" + Player.selecetIndex);

        naviSpline = this.GetComponent<SplineController>();
    }

    /// <summary>
    /// Advances naviTime by deltaTime times (naviAcceleration + Pos_Y). At 1 + 0.5 and 0.02 s per
    /// frame that is 0.03. A null spline point leaves the plane where it is. Otherwise the point is
    /// offset by the Main Camera position and then pushed along the plane's right by Pos_X times
    /// MaxMinPos, so Pos_X 0.5 gives 6 units.
    /// </summary>
    public void NaviRun()
    {

        naviTime += Time.deltaTime * (naviAcceleration + Pos_Y);
        PositionAndRotationValue val = naviSpline.getPointAtTime(naviTime);
        if (val == null)
        {
            return;
        }
        tr.position = val.p;
        tr.position += GameObject.Find("Main Camera").transform.position;
        tr.rotation = val.r;
        tr.position += tr.right * Pos_X * MaxMinPos;
    }

    public void PlayerStart()
    {
        getSpline();

    }

    /// <summary>
    /// Rewinds naviTime to 0 so NaviRun starts from the beginning of the freshly initialised
    /// spline.
    /// </summary>
    public void getSpline()
    {
        naviTime = 0;
        naviSpline.GetAllChildAndInit();

        isNavi = true;
    }
}
