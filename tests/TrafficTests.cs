/*
 * Tests collisions between the player's car and traffic: slowdowns on rear-end hits, cars pushed
 * aside, side hits, power-ups that fling the car instead, the road edge, crash sounds, an AI car
 * returning to its track, and the thrown tire. Race.Place sets a named car 2.3 units ahead, or
 * behind when the distance is negative. AtCruise first waits for the ratio to equal dMaxSpeed, so
 * each slowdown starts from the same speed.
 */
using UnityEngine;
using Xunit;

public class TrafficTests
{
    static void AtCruise()
    {
        Race.Until(() => Player.ratio == Player.self.dMaxSpeed, 3);
    }

    [Fact]
    public void Crash_RearEndSlowsByCarSizeAndArmor_CameraShakes()
    {
        Race.Start();
        // car, pengzhuangfangyu, the ratio it leaves, a big car
        foreach (var c in new[] { ("che1", false, 0.1f, false), ("che4", false, 0f, true), ("che1", true, 0.2f, false), ("che4", true, 0.1f, true) })
        {
            // Each case sets the armour flag and hits a car squarely. The ratio must drop to the
            // listed value plus one frame's 0.004 × aSpeed: che1 leaves 0.1 and che4 leaves 0, and
            // the armour adds 0.1 to each. Only che4 counts as a big hit for the camera, and the
            // flags clear within 1.85 s.
            Player.powerup_pengzhuangfangyu = c.Item2;
            AtCruise();
            Race.Place(c.Item1, Race.Car.position.x, 2.3f);
            Host.Step();
            Assert.Equal(c.Item3 + 0.004f * Player.self.aSpeed, Player.ratio, 3);
            Assert.True(TriggerCheck.isTrigger);
            Assert.Equal(c.Item4, ObjectFollow.self.isBigTrigger);
            Assert.Equal(!c.Item4, ObjectFollow.self.isSmallTrigger);
            Host.Run(1.85f);
            Assert.False(TriggerCheck.isTrigger || ObjectFollow.self.isBigTrigger || ObjectFollow.self.isSmallTrigger);
        }
    }

    [Fact]
    public void Crash_PushesTheCarAwayByTrack()
    {
        Race.Start();
        // the player's track, the car's x beside the player's, how far the car is pushed
        foreach (var c in new[] { (1, 0f, 2.1f), (5, -0.1f, -2.1f), (3, 0.3f, 2.1f), (3, -0.3f, -2.1f), (4, 0.4f, -2.1f) })
        {
            // Where che2 lies relative to the player decides the push. At track 1 it goes right
            // 2.1, at track 5 it goes left, and at track 3 it goes toward the side it lies on. At
            // track 4, a car 0.4 to the right still goes left.
            Race.ToTrack(c.Item1);
            AtCruise();
            GameObject car = Race.Place("che2", Race.Car.position.x + c.Item2, 2.3f);
            float x = car.transform.position.x;
            Host.Run(1);
            Assert.Equal(x + c.Item3, car.transform.position.x, 2);
        }
    }

    [Fact]
    public void Crash_SideHitPushesTheCarAsideWithoutSlowing()
    {
        Race.Start();
        // A car 2.3 behind and 0.5 to the side is a side hit, so the ratio keeps rising. After
        // 1.175 s the car has slid 45 × 0.105 = 4.725, to x = 5.225.
        GameObject car = Race.Place("che2", 0.5f, -2.3f);
        float ratio = Player.ratio;
        Host.Step();
        Assert.Equal(ratio + 0.004f * Player.self.aSpeed, Player.ratio, 3);
        Host.Run(1.175f);
        Assert.Equal(0.5f + 45 * 0.105f, car.transform.position.x, 0.01);

        Race.Start();
        // che3 directly behind at x = 0 is pushed to −2.1 within a second.
        car = Race.Place("che3", 0, -2.3f);
        Host.Run(1);
        Assert.Equal(-2.1f, car.transform.position.x, 2);

        // A rear-end hit is no side hit, even when the player has passed the car by the end of the
        // crash (ID 100 keeps it behind).
        Race.Start();
        car = Race.Place("che2", 0.5f, 2.3f);
        car.GetComponent<EnemyAI>().ID = 100;
        Host.Run(2.5f);
        Assert.True(car.transform.position.z < Race.Car.position.z);
        Assert.Equal(0.5f + 2.1f, car.transform.position.x, 2);
    }

    [Fact]
    public void Crash_UnderBiuJinsuzhishenOrInvincible_FlingsTheCarWithATire()
    {
        Race.Start();
        foreach (string power in new[] { "biu", "jinsuzhishen", "invincible" })
        {
            // Each pass turns on one power-up. The hit car throws a tire, the ratio does not drop,
            // and the car rises, lands upright at y = 0, and is set back at least firstDis ahead.
            Player.powerup_biu = power == "biu";
            Player.powerup_jinsuzhishen = power == "jinsuzhishen";
            if (power == "invincible")
            {
                MainGameUI.self.GetInvincible_reward();
            }
            // Invincibility lifts the ratio toward maxSpeed, so it may never equal dMaxSpeed as
            // AtCruise requires.
            AtCruiseOrFaster();
            float ratio = Player.ratio;
            GameObject car = Race.Place("che1", Race.Car.position.x, 2.3f);
            Host.Step();
            Assert.True(GameObject.Find("tire(Clone)"));
            Assert.True(Player.ratio >= ratio);
            Host.Run(0.1f);
            Assert.True(car.transform.position.y > 0);
            Race.Until(() => car.transform.position.y == 0, 1);
            Assert.Equal(Quaternion.identity, car.transform.rotation);
            Assert.True(car.transform.position.z - Race.Car.position.z >= EnemyManager.self.firstDis);
        }

        // The car with ID 100 is not put back in traffic.
        GameObject last = Race.Place("che1", Race.Car.position.x, 2.3f);
        last.GetComponent<EnemyAI>().ID = 100;
        // With ID 100, the car ends at y = 1000 instead of landing back in traffic.
        Race.Until(() => last.transform.position.y == 1000, 1);
    }

    static void AtCruiseOrFaster()
    {
        Race.Until(() => Player.ratio >= Player.self.dMaxSpeed, 3);
    }

    [Fact]
    public void Crash_PastTheRoadsEdge_JibianFlingsInsteadOfSlowing()
    {
        Race.Start();
        Race.ToTrack(5);
        AtCruise();
        // At track 5 (x = 4.2), a car at 4.4 lies past the edge. jibian turns on for less than
        // 0.25 s, the ratio stays at dMaxSpeed, and the car is flung and set back as in the
        // power-up cases.
        GameObject car = Race.Place("che1", 4.4f, 2.3f);
        Host.Step();
        Assert.True(Player.powerup_jibian);
        Assert.Equal(Player.self.dMaxSpeed, Player.ratio);
        Assert.True(GameObject.Find("tire(Clone)"));
        Host.Run(0.25f);
        Assert.False(Player.powerup_jibian);
        Assert.False(TriggerCheck.isTrigger || ObjectFollow.self.isBigTrigger || ObjectFollow.self.isSmallTrigger);
        Race.Until(() => car.transform.position.y == 0, 1);
        Assert.True(car.transform.position.z - Race.Car.position.z >= EnemyManager.self.firstDis);
    }

    [Fact]
    public void Crash_SoundsUnlessInvisible_InvisibleSpeedsUp()
    {
        Race.Start();
        AtCruise();
        Race.Place("che1", 0, 2.3f);
        Host.Step();
        // A normal hit plays hurt. While invisible, it does not, and within 0.25 s chaSpeedUp
        // turns on and the ratio passes dMaxSpeed.
        Assert.Equal("hurt", Race.LastSound());

        Host.Run(2);
        Player.powerup_invisible = true;
        Player.powerupTime = 3;
        SoundsManager.self.audio.lastOneShot = null;
        Race.Place("che1", 0, 2.3f);
        Host.Step();
        Assert.NotEqual("hurt", Race.LastSound());
        Assert.False(Player.self.chaSpeedUp);
        Host.Run(0.25f);
        Assert.True(Player.self.chaSpeedUp);
        Assert.True(Player.ratio > Player.self.dMaxSpeed);
    }

    [Fact]
    public void Crash_AICarGlidesBackToTheNearestTrack()
    {
        Race.Start();
        AtCruise();
        // The crash pushes che6 from 0.3 toward 2.4. backToNearState goes 1, then 2 with the car
        // between 2.25 and 2.4, and then the car glides to 2.1 and the check flags clear.
        GameObject car = Race.Place("che6", 0.3f, 2.3f);
        Host.Step();
        Assert.True(EnemyAI.backToNearCheck);
        Assert.Equal(1, EnemyAI.backToNearState);
        Race.Until(() => EnemyAI.backToNearState == 2, 1);
        Assert.InRange(car.transform.position.x, 2.25f, 2.4f);
        Race.Until(() => !EnemyAI.backToNearCheck, 2);
        Assert.Equal(2.1f, car.transform.position.x, 3);
        Assert.False(EnemyAI.isBackToNearTrack);
    }

    [Fact]
    public void Tire_FliesTwoSecondsThenIsDestroyed()
    {
        Race.Load();
        Host.Step();
        // A tire made from che1's Tire1 prefab moves each step, still exists 1.8 s later, and is
        // gone by 2 s.
        Transform prefab = Race.Find("Enemy/che1").GetComponent<TriggerCheck>().Tire1;
        Transform tire = (Transform)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        Host.Step();
        Vector3 at = tire.position;
        Host.Step();
        Assert.NotEqual(at, tire.position);
        Host.Run(1.8f);
        Assert.True(tire.gameObject);
        Host.Run(0.2f);
        Assert.False(tire.gameObject);
    }
}
