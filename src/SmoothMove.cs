/*
 * Runs on every road segment, with type (group 1 to 4) and index (0 to 15) set by
 * RoadManager.GenerateRoad. Each frame in the Normal state it checks whether this segment holds
 * the current oil station, and once the player is within 5 units it refuels and advances
 * Player.oilStationGroup. It also recycles itself through RoadManager.UpdateRoad when 300 units
 * behind, starts the plane event at group 2 segment 1, and switches the background at the last
 * segment of each group. Segments share state through Player's statics.
 */
using UnityEngine;
using System.Collections;

public class SmoothMove : MonoBehaviour
{
    /// <summary>
    /// Every segment's Start overwrites this, so it holds whichever segment started last.
    /// </summary>
    public static SmoothMove self = null;
    private bool isFirst;
    /// <summary>
    /// Shared by all segments; the oil-station checks write into it the distance of the station
    /// segment ahead of the player.
    /// </summary>
    public static float dis;
    private GameObject player, plane;
    private Transform _transform;
    private int addLifeValue;
    void Start()
    {
        isFirst = true;
        self = this;
        player = GameObject.Find("Player");
        plane = GameObject.Find("Plane");
        _transform = transform;
    }

    public int type;
    public int index;

    void Update()
    {
        // Refill amount for stations outside group 2, computed with integer division on distance.
        // At distance 0 it is 55 - 0 = 55; at 30000 it is 55 - 20 = 35, and 40 > 35 then picks 35.
        addLifeValue = 40 > 55 - Player.distance / 1500 ? 35 : 55 - Player.distance / 3000;
        if (Player.gameState == Constant.State_Normal)
        {
            // The oil station sits on segment 14 of the group matching Player.oilStationGroup; advancing it
            // means each station pays out only once per lap.
            if (Player.oilStationGroup == 2 && type == 2 && index == 14)
            {

                if (isFirst)
                {
                    isFirst = false;
                }

                // Passes the GameConfig.roadLifeDis entry for this variant and group to
                // MainGameUI._giftDis.
                MainGameUI._giftDis = GameConfig.roadLifeDis[RoadManager.RoadRandom, type - 1];
                dis = _transform.position.z - player.transform.position.z;
                // dis < 5 also holds once the segment is behind the player, so the station still
                // triggers if passed quickly, and advancing oilStationGroup straight away stops it
                // triggering again.
                if (dis < 5)
                {

                    AfterPassOilStation();
                    Player.oilStationGroup = 3;
                }
            }
            if (Player.oilStationGroup == 3 && type == 3 && index == 14)
            {


                MainGameUI._giftDis = GameConfig.roadLifeDis[RoadManager.RoadRandom, type - 1];
                dis = _transform.position.z - player.transform.position.z;
                if (dis < 5)
                {
                    AfterPassOilStation();
                    Player.oilStationGroup = 4;
                }
            }
            if (Player.oilStationGroup == 4 && type == 4 && index == 14)
            {

                MainGameUI._giftDis = GameConfig.roadLifeDis[RoadManager.RoadRandom, type - 1];
                dis = _transform.position.z - player.transform.position.z;
                if (dis < 5)
                {
                    AfterPassOilStation();
                    Player.oilStationGroup = 1;
                }
            }
            if (Player.oilStationGroup == 1 && type == 1 && index == 14)
            {



                MainGameUI._giftDis = GameConfig.roadLifeDis[RoadManager.RoadRandom, type - 1];
                dis = _transform.position.z - player.transform.position.z;
                if (dis < 5)
                {
                    AfterPassOilStation();
                    Player.oilStationGroup = 2;
                }
            }

            if (player != null)
            {
                // Once the player is 300 units past, this segment moves to the front of the track.
                if (player.transform.position.z - _transform.position.z > 300)
                {
                    RoadManager.self.UpdateRoad(type, index);
                }
            }

            //飞机
            if ((type == 2) && (index == 1))
            {
                // PlaneMove.IsPlaneStart stays true for 15 seconds after PlaneStart, which stops
                // this segment triggering the event again on the following frames.
                float dis = _transform.position.z - player.transform.position.z;
                if (dis < 2 && !(PlaneMove.IsPlaneStart))
                {
                    PlaneStart();
                }
            }

            //改变背景旗帜

            if (index == 15)
            {
                float dis = _transform.position.z - player.transform.position.z;
                if (dis < 2)
                {
                    // At a group's last segment, shows the next group's background: groups 1 to 3
                    // show PlaneBG[type], and group 4 wraps to PlaneBG[0].
                    if (type < RoadManager.RoadNum)
                    {
                        RoadManager.self.changePlaneBG(type);
                    }
                    else
                    {
                        RoadManager.self.changePlaneBG(0);
                    }
                }
            }
        }

    }

    /// <summary>
    /// The group 2 station always gives 30 fuel and the others give addLifeValue, with AddLife
    /// capping both at the car's maximum. PassedOilStation stays true for 3 seconds through
    /// SetPassedOilStationFalse.
    /// </summary>
    void AfterPassOilStation()
    {
     
        ItemManager.AdjustitemDelayTime = 1;
        if (type == 2)
        {
            Player.self.AddLife(30);

        }
        else
        {
            Player.self.AddLife(addLifeValue);
        }
        SoundsManager.self.PlayAddOil();
        Player.PassedOilStation = true;
        StartCoroutine(SetPassedOilStationFalse());
    }

    IEnumerator SetPassedOilStationFalse()
    {
        yield return new WaitForSeconds(3);
        Player.PassedOilStation = false;
    }

    /// <summary>
    /// Zeroing powerupTime makes the next Player.UpdatePowerUp end the timed power-ups, IsPlane
    /// stops fuel drain, and PLAYER_SPEED drops from its reset value of 60 to 40, which slows
    /// distance gain. Five seconds later SetPlaneStart sets PlaneMove.PlaneState to 5 and starts
    /// the bomb points, and after 15 seconds IsPlaneStart is cleared.
    /// </summary>
    void PlaneStart()
    {
        Player.powerupTime = 0;
        Player.IsPlane = true;
        Constant.PLAYER_SPEED = 40;
        Move.speed = 50;

        PlaneMove.IsPlaneStart = true;
        PlaneWarning.startWarningDraw = true;
        StartCoroutine(SetPlaneStart());
        StartCoroutine(SetPlaneStartFalse());
        Debug.Log("PlaneStart!!!!!!!!!!!!!!!!!!!");
    }


    IEnumerator SetPlaneStartFalse()
    {
        yield return new WaitForSeconds(15f);

        PlaneMove.IsPlaneStart = false;
    }

    IEnumerator SetPlaneStart()
    {
        yield return new WaitForSeconds(5);
        PlaneMove.PlaneState = 5;
        Debug.Log("ssssssssssssssss");
        BombPointManager.IsPointStart = true;
    }
}
