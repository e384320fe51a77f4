/*
 * Exercises the plane event that interrupts the race: its start and hover, the bomb rounds that
 * crash it or let it fly away, its spline path, the warning flash, and the bombs, missile and bomb
 * point used in the fight. PlaneMove.PlaneState goes 0, 1, 2, then 3 after three hits or 4 when
 * the bombs miss, and it is back at 0 after the crash. Race.StepDodging changes track before a
 * bomb ahead, so the fight runs on without hits.
 */
using UnityEngine;
using Xunit;

public class PlaneTests
{
    /// <summary>
    /// Both properties look the object up on every use. Bombs takes the first BombPointManager that
    /// FindObjectsOfType returns.
    /// </summary>
    static Transform Plane { get { return PlaneMove.self.transform; } }

    static BombPointManager Bombs { get { return Object.FindObjectsOfType<BombPointManager>()[0]; } }

    [Fact]
    public void PlaneEvent_StartsOnGroupTwo_EntersAndHovers40Ahead()
    {
        Race.Start();
        // When the plane event starts, the speed constant drops to 40 and Move.speed rises to 50.
        // The car must then be within 2 units short of 17/16 of RoadOffset.
        Race.Until(() => Player.IsPlane);
        Assert.Equal(40, Constant.PLAYER_SPEED);
        Assert.Equal(50, Move.speed);
        Assert.True(PlaneWarning.startWarningDraw);
        Assert.InRange(Race.Car.position.z, RoadManager.RoadOffset * 17 / 16 - 2, RoadManager.RoadOffset * 17 / 16);
        // The plane is still in state 0 after 4.9 s of warning and has entered by 5.1 s.
        Host.Run(4.9f);
        Assert.Equal(0, PlaneMove.PlaneState);
        Host.Run(0.2f);
        Assert.Equal(1, PlaneMove.PlaneState);
        Assert.True(Race.Find("Plane/group1").gameObject.activeSelf);

        Race.Until(() => PlaneMove.PlaneState == 2);
        float min = 0, max = 0;
        // For 450 dodging steps the plane holds 40 units ahead of the car, to two decimals. From
        // step 150 on, its sideways sway is tracked and must reach about 3 units each way.
        for (int i = 0; i < 450; i++)
        {
            Race.StepDodging();
            Assert.Equal(40, Plane.position.z - Race.Car.position.z, 2);
            min = i < 150 ? 0 : Mathf.Min(min, Plane.position.x);
            max = i < 150 ? 0 : Mathf.Max(max, Plane.position.x);
        }
        Assert.InRange(min, -3.05f, -2.9f);
        Assert.InRange(max, 2.9f, 3.05f);
    }

    [Fact]
    public void PlaneFight_RoundsCount_ThreeHitsCrashThePlane()
    {
        Race.Start();
        Race.Until(() => PlaneMove.PlaneState == 2);
        // Each hit raises PlanebeAttacttimes, and BombPointManager.PointTimes must equal the hit
        // count when each of the three hits lands.
        for (int hit = 1; hit <= 3; hit++)
        {
            Race.Until(() => PlaneMove.PlanebeAttacttimes == hit);
            Assert.Equal(hit, BombPointManager.PointTimes);
        }
        // After the third hit the plane crashes and the event ends: the speeds return to 60 and
        // 30, and the plane starts to fall on the next step.
        Race.Until(() => PlaneMove.PlaneState == 3);
        float crash = Time.time;
        Assert.False(Player.IsPlane);
        Assert.Equal(60, Constant.PLAYER_SPEED);
        Assert.Equal(30, Move.speed);
        float y = Plane.position.y;
        Host.Step();
        Assert.True(Plane.position.y < y);
        // A fourth bomb hits as the plane falls.
        Object.Instantiate(Bombs.bomb, Plane.position, Quaternion.identity);
        Race.Until(() => PlaneMove.PlaneState == 0);
        Assert.True(Race.Find("Plane/explosion15").gameObject.activeSelf);
        Assert.True(GameObject.Find("coinPlane(Clone)") || GameObject.Find("coinPlane2(Clone)"));
        // It does not crash the plane a second time.
        Race.Until(() => PlaneMove.PlaneState != 0 || Time.time > crash + 3, 3);
        Assert.Equal(0, PlaneMove.PlaneState);

        // Traffic and items come back 10 s after the crash began.
        Race.Until(() => Time.time > crash + 10.05f);
        AssertTrafficReset();
        // Items come back as well: at least one power-up must lie more than 95 units ahead of the
        // car.
        Assert.Contains(Object.FindObjectsOfType<PowerUpMove>(), p => p.transform.position.z > Race.Car.position.z + 95);
    }

    /// <summary>
    /// EnemyManager.Reset has just put the cars ahead one spacing apart, in order.
    /// </summary>
    static void AssertTrafficReset()
    {
        Transform first = Race.Find("Enemy/che1"), second = Race.Find("Enemy/che2");
        // The first car must be between firstDis − 8 and firstDis ahead of the player, and the
        // second exactly one spacing beyond it.
        Assert.InRange(first.position.z - Race.Car.position.z, EnemyManager.self.firstDis - 8, EnemyManager.self.firstDis);
        Assert.Equal(EnemyManager.self.spacing, second.position.z - first.position.z, 2);
    }

    [Fact]
    public void PlaneFight_BombsMissedUntilTheLastRound_PlaneFliesAway()
    {
        Race.Start();
        Race.Until(() => PlaneMove.PlaneState == 2);
        while (BombPointManager.PointTimes < BombPointManager.PointTotalTimes)
        {
            Race.StepDodging();
        }
        Race.Until(() => PlaneMove.PlaneState == 4);
        // When every round is dodged, the plane leaves in state 4 with PlanebeAttacttimes at 1.
        Assert.Equal(1, PlaneMove.PlanebeAttacttimes);
        Assert.Equal(60, Constant.PLAYER_SPEED);
        Assert.Equal(30, Move.speed);
        float life = Player.life;
        Vector3 at = Plane.position;
        Host.Step();
        // While flying away, the plane climbs and moves right each step. Fuel burns again, which
        // shows the event is over, and traffic is reset by 4.1 s.
        Assert.True(Plane.position.y > at.y && Plane.position.x > at.x);
        Assert.True(Player.life < life);
        Host.Run(4.1f);
        AssertTrafficReset();
    }

    [Fact]
    public void Spline_PlaneFollowsSortedPointsFromTheCamera_StopsAtTheEnd()
    {
        Race.Load();
        Host.Step();
        Vector3 camera = Race.Find("Main Camera").position;
        // PlayerStart and a first NaviRun place the plane on node0, offset by the camera's
        // position. Further NaviRun calls advance naviTime to 10, which ends on node3. One more
        // call leaves the plane where it is.
        PlaneMove.self.PlayerStart();
        PlaneMove.self.NaviRun();
        Assert.True(Vector3.Distance(Race.Find("Spline/node0").position + camera, Plane.position) < 0.1f);
        while (PlaneMove.self.naviTime < 10)
        {
            PlaneMove.self.NaviRun();
        }
        Assert.True(Vector3.Distance(Race.Find("Spline/node3").position + camera, Plane.position) < 0.1f);
        Vector3 end = Plane.position;
        PlaneMove.self.NaviRun();
        Assert.Equal(end, Plane.position);
    }

    [Fact]
    public void Warning_FlashesThreeTimesThenStops()
    {
        Race.Start();
        Race.Until(() => Player.IsPlane);
        SpriteRenderer sprite = Race.Find("Warning").GetComponent<SpriteRenderer>();
        // Half a second into the warning, the sprite's alpha is above 0.4 and planewarning has
        // played. warningTimes reaches 2, then resets to 0 when startWarningDraw clears, and the
        // sprite has faded out 0.5 s later.
        Host.Run(0.5f);
        Assert.True(sprite.color.a > 0.4f);
        Assert.Equal("planewarning", Race.LastSound());
        Race.Until(() => PlaneWarning.warningTimes == 2, 5);
        Race.Until(() => !PlaneWarning.startWarningDraw, 2);
        Assert.Equal(0, PlaneWarning.warningTimes);
        Host.Run(0.5f);
        Assert.True(sprite.color.a <= 0);
    }

    [Fact]
    public void PlayerBomb_HomesOnThePlaneOnceTouched_OrAtOnceWhenAuto()
    {
        Race.Start();
        // A bomb 20 units ahead stays put for 0.2 s and starts moving only when the car reaches
        // it. It then closes on the plane at 150 units per second: a gap of 60 with a deltaTime of
        // 0.025 becomes 56.25.
        GameObject bomb = (GameObject)Object.Instantiate(Bombs.bomb, Race.Car.position + new Vector3(0, 0.5f, 20), Quaternion.identity);
        Vector3 at = bomb.transform.position;
        Host.Run(0.2f);
        Assert.Equal(at, bomb.transform.position);
        Race.Until(() => !bomb.transform.position.Equals(at), 2);
        float distance = Vector3.Distance(bomb.transform.position, Plane.position);
        Host.Step();
        Assert.Equal(distance - 150 * Time.deltaTime, Vector3.Distance(bomb.transform.position, Plane.position), 2);

        // IsAuto is set on the prefab before the second bomb is made from it. That bomb, 50 units
        // ahead and never touched, still closes on the plane in its first step.
        Bombs.bomb.GetComponent<PlaneBombMove>().IsAuto = true;
        bomb = (GameObject)Object.Instantiate(Bombs.bomb, Race.Car.position + new Vector3(4, 0.5f, 50), Quaternion.identity);
        at = bomb.transform.position;
        Host.Step();
        Assert.True(Vector3.Distance(bomb.transform.position, Plane.position) < Vector3.Distance(at, Plane.position));
    }

    [Fact]
    public void Missile_CurvesOntoItsTarget_PlayersTouchLaunchesIt()
    {
        Race.Start();
        // The missile starts 40 units short of its target and 10 above it. Its path must stray
        // more than 1 unit off x = 6 before move clears, and it must end within 0.5 of the target.
        ProjectileTest missile = Bombs.missile;
        Transform target = GameScene.Make("target").transform;
        target.position = Race.Car.position + new Vector3(6, 0, 80);
        missile.transform.position = Race.Car.position + new Vector3(6, 10, 40);
        missile.settarget(target.gameObject);
        missile.gameObject.SetActive(true);
        missile.reset();
        float bend = 0;
        Race.Until(() =>
        {
            bend = Mathf.Max(bend, System.Math.Abs(missile.transform.position.x - 6));
            return !missile.move;
        }, 2);
        Assert.True(bend > 1);
        Assert.True(Vector3.Distance(missile.transform.position, target.position) < 0.5f);

        // Stopped and aimed at the plane, the missile sits 10 units ahead of the car. When the car
        // reaches it, it starts moving with its renderer on and both child effects off.
        missile.move = false;
        missile.settarget(GameObject.Find("Plane"));
        missile.transform.position = Race.Car.position + new Vector3(0, 0.5f, 10);
        missile.renderer.enabled = false;
        Vector3 at = missile.transform.position;
        Race.Until(() => !missile.transform.position.Equals(at), 1);
        Assert.True(missile.renderer.enabled);
        Assert.False(missile.transform.FindChild("virtical11").gameObject.activeSelf);
        Assert.False(missile.transform.FindChild("daodanT").gameObject.activeSelf);
    }

    [Fact]
    public void BombPoint_OnlyItsMissileExplodesIt_SlowsThePlayerUnlessInvisible()
    {
        Race.Start();
        GameObject point = Bombs.point;
        ProjectileTest missile = Bombs.missile;
        // While aimed at another object, the missile overlaps the point without either reacting.
        // Once it is aimed at the point, lifting it 5 up and bringing it back in makes them meet:
        // the missile is hidden and explosion12 replaces point1.
        missile.settarget(GameScene.Make("other"));
        missile.move = false;
        missile.gameObject.SetActive(true);
        point.SetActive(true);
        point.transform.position = missile.transform.position = Race.Car.position + new Vector3(8, 0, 30);
        Host.Step();
        Assert.True(missile.gameObject.activeSelf);
        Assert.True(point.transform.FindChild("point1").gameObject.activeSelf);

        missile.transform.position += new Vector3(0, 5, 0);
        missile.settarget(point);
        Host.Step();
        missile.transform.position -= new Vector3(0, 5, 0);
        Host.Step();
        Assert.False(missile.gameObject.activeSelf);
        Assert.True(point.transform.FindChild("explosion12").gameObject.activeSelf);
        Assert.False(point.transform.FindChild("point1").gameObject.activeSelf);
        // point1 is back after 1.05 s. IsPointStart is still false then and true 2 s later.
        Host.Run(1.05f);
        Assert.True(point.transform.FindChild("point1").gameObject.activeSelf);
        Assert.False(BombPointManager.IsPointStart);
        Host.Run(2);
        Assert.True(BombPointManager.IsPointStart);

        // A point 10 units ahead hits the car and cuts the ratio to 0.2, plus that frame's 0.004 ×
        // aSpeed.
        point.transform.position = Race.Car.position + new Vector3(0, 0, 10);
        Race.Until(() => Player.ratio < 0.3f, 1);
        Assert.Equal(0.2f + 0.004f * Player.self.aSpeed, Player.ratio, 3);

        Host.Run(2);
        // While the car is invisible, it passes the point with the ratio held at dMaxSpeed.
        Player.powerup_invisible = true;
        Player.powerupTime = 3;
        point.transform.position = Race.Car.position + new Vector3(0, 0, 10);
        Host.Run(0.5f);
        Assert.True(point.transform.position.z < Race.Car.position.z);
        Assert.Equal(Player.self.dMaxSpeed, Player.ratio);
    }
}
