/*
 * Covers the core race loop from a fresh scene: car setup and countdown, fuel burn and
 * acceleration, track changes, game over and buying life, scoring and refuelling, power-up timers,
 * the recycled road, oil stations, the HUD, items and coins, the debug label and sounds. Tests
 * that need the race running use Race.Start, which loads the scene and runs the 3.1 s countdown.
 * Race.Until steps frame by frame and fails if its condition is not met within its time limit.
 * Most speed checks add 0.004 × aSpeed, the per-frame rise in ratio these tests expect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
    [Fact]
    public void RaceStart_SwapsInCar1AndCountsDownToNormal()
    {
        Race.Load();
        Host.Step();
        // After one step, car1 sits under the player object with its fuel cost and life taken from
        // the first carData entry. After the next step, PlayCars is gone and the banner is closed.
        Assert.Equal("car1", Player.selectedCar.name);
        Assert.Same(Race.Car, Player.selectedCar.transform.parent);
        Assert.Equal(1.5f, Player.self.maxSpeed);
        Assert.Equal(1.35f, Player.self.dMaxSpeed);
        Assert.Equal(float.Parse(GameConfig.carData[0].oilCost), Player.self.oilCost);
        Assert.Equal(float.Parse(GameConfig.carData[0].life), Player.life);
        Host.Step();
        Assert.Null(GameObject.Find("PlayCars"));
        Assert.True(Adunion4Unity.Instance.bannerClosed);

        GameObject panel = MainGameUI.self.gamePanel;
        // The countdown ends between 2.9 and 3.1 s. At that point the game panel shows with its
        // clock at zero, the game music is set, and no traffic car has sparks.
        Host.Run(2.9f);
        Assert.Equal(Constant.State_Ready, Player.gameState);
        Assert.False(panel.activeSelf);
        Host.Run(0.2f);
        Assert.Equal(Constant.State_Normal, Player.gameState);
        Assert.True(panel.activeSelf);
        Assert.Equal("00:00:00", panel.GetComponent<GamePanel>().time.text);
        Assert.Equal("game", SoundsManager.self.audio.clip.name);
        foreach (Transform car in Race.Find("Enemy"))
        {
            Assert.Null(car.FindChild("sparks(Clone)"));
        }
    }

    [Fact]
    public void Driving_BurnsFuelSpeedsUpMovesAndIsFollowed()
    {
        Race.Start();
        float life = Player.life, ratio = Player.ratio, z = Race.Car.position.z;
        Host.Step();
        // One frame burns oilCost × 0.55 fuel and adds 0.004 × aSpeed to the ratio. After 2 s the
        // ratio has settled at dMaxSpeed, and the camera sits 4 units up and 8 behind the car.
        Assert.Equal(life - Player.self.oilCost * 0.55f, Player.life, 3);
        Assert.Equal(ratio + 0.004f * Player.self.aSpeed, Player.ratio, 4);
        Assert.True(Race.Car.position.z > z);
        Host.Run(2);
        Assert.Equal(Player.self.dMaxSpeed, Player.ratio);
        Assert.True(Player.distance > 0);
        Assert.Equal(Race.Car.position + new Vector3(0, 4, -8), Race.Find("Main Camera").position);
    }

    [Fact]
    public void Driving_NoBurnInRewardOrPlaneEvent_BoostToMaxWhileInvincible()
    {
        Race.Start();
        // setReward stops both fuel burn and distance. IsReward is then cleared by hand.
        Player.setReward();
        float life = Player.life;
        int distance = Player.distance;
        Host.Run(0.5f);
        Assert.Equal(life, Player.life);
        Assert.Equal(distance, Player.distance);
        Player.IsReward = false;

        // Fuel is not burned during the plane event either. Invincibility lifts the ratio to
        // maxSpeed within a second.
        Race.Until(() => Player.IsPlane);
        life = Player.life;
        Host.Step();
        Assert.Equal(life, Player.life);

        MainGameUI.self.GetInvincible_reward();
        Host.Run(1);
        Assert.Equal(Player.self.maxSpeed, Player.ratio);
    }

    [Fact]
    public void Controller_OneTrackAPressWithinTheRoad()
    {
        Race.Start();
        // Holding left for 0.5 s moves the car one track only, from 3 to 2, to x = (2 − 3) ×
        // roadWide = −2.1.
        Controller.moveLeft = true;
        Host.Run(0.5f);
        Assert.Equal(2, Controller.self.track);
        Assert.Equal(-2.1f, Race.Car.position.x, 3);
        Race.ToTrack(1);
        // Releasing and pressing left again at track 1 keeps the car there. Track 5 gives (5 − 3)
        // × 2.1 = 4.2.
        Controller.moveLeft = false;
        Host.Step();
        Controller.moveLeft = true;
        Host.Step();
        Assert.Equal(1, Controller.self.track);
        Race.ToTrack(5);
        Assert.Equal(4.2f, Race.Car.position.x, 3);
    }

    [Fact]
    public void GameOver_EmptyTankStopsTheCarThenBuyLife_InvincibleCancels()
    {
        Race.Start();
        // With the tank empty, the ratio falls a little each frame rather than at once. Game over
        // comes 2.9 to 3.1 s after the car stops outside the plane event, with the buy-life panel
        // and the jixu music.
        Race.Until(() => Player.life == 0);
        float ratio = Player.ratio;
        Host.Step();
        Assert.InRange(Player.ratio, 0.0001f, ratio);
        Race.Until(() => Player.ratio == 0 && !Player.IsPlane);
        Host.Run(2.9f);
        Assert.Equal(Constant.State_Normal, Player.gameState);
        Host.Run(0.2f);
        Assert.Equal(Constant.State_Gameover, Player.gameState);
        Assert.True(MainGameUI.self.buyLifePanel.activeSelf);
        Assert.Equal("jixu", SoundsManager.self.audio.clip.name);

        // In a fresh race, taking invincibility after the car has stopped keeps the state at
        // Normal 3.5 s later.
        Race.Start();
        Race.Until(() => Player.life == 0 && Player.ratio == 0 && !Player.IsPlane);
        MainGameUI.self.GetInvincible_reward();
        Host.Run(3.5f);
        Assert.Equal(Constant.State_Normal, Player.gameState);
    }

    [Fact]
    public void Score_CoinsAndRefuelCap()
    {
        Race.Start();
        Player.coins = 10;
        Player.addScore(4);
        Player.AddItem(2);
        // 4 score counts 5 each and 2 items count 10 each, plus the distance. The saved Coins
        // value must be 14, the 10 set plus 4.
        Assert.Equal(4 * 5 + Player.distance + 2 * 10, Player.GetCurScore());
        Assert.Equal(14, PlayerPrefs.GetInt("Coins"));

        // After a second of burning, one refuel adds its full 30, and a second one is capped at
        // 300.
        Host.Run(1);
        float life = Player.life;
        Player.self.AddLife(30);
        Assert.Equal(life + 30, Player.life);
        Player.self.AddLife(30);
        Assert.Equal(300, Player.life);
    }

    [Fact]
    public void PowerUps_TimedOnesEndTogether_JinsuzhishenAtDistance1000()
    {
        Race.Start();
        MainGameUI.self.GetInvincible_reward();
        // Pickups of the other power-ups restart the shared timer.
        Player.powerup_invisible = Player.powerupInvisibleShow = true;
        Player.powerup_megnet = Player.powerup_jiasudai = Player.powerup_jisujiyou = true;
        Player.powerup_jinsuzhishen = true;
        // With powerupTime at 1, the timed power-ups end together about a second later. At 0.55 s
        // the invincible and invisible show flags are already off, while invincibility still
        // holds.
        Player.powerupTime = 1;
        Host.Step();
        // Invisibility gives the car body a Transparent/Diffuse shader at alpha 0.25 and hides the
        // shade. When it ends, the outlined shader and the shade come back.
        Transform surface = Player.selectedCar.transform.FindChild("car").FindChild("Surface");
        Assert.Equal("Transparent/Diffuse", surface.renderer.material.shader.name);
        Assert.Equal(0.25f, surface.renderer.material.color.a);
        Assert.False(Race.Find("Player").FindChild("shade").gameObject.activeSelf);
        Assert.Equal(Player.self.maxSpeed, Player.ratio);

        Host.Run(0.55f);
        Assert.False(Player.powerupInvincibleShow);
        Assert.False(Player.powerupInvisibleShow);
        Assert.True(Player.powerup_invincible);
        Assert.True(JiasuManager.self.effect.activeSelf);
        Host.Run(0.5f);
        Assert.False(Player.powerup_invincible || Player.powerup_invisible || Player.powerup_megnet
            || Player.powerup_jiasudai || Player.powerup_jisujiyou);
        Assert.False(JiasuManager.self.effect.activeSelf);
        Assert.Equal("Outlined/Silhouetted Diffuse", surface.renderer.material.shader.name);
        Assert.True(Race.Find("Player").FindChild("shade").gameObject.activeSelf);

        // jinsuzhishen outlasts the shared timer. It clears one frame after distance reaches 1000.
        Assert.True(Player.powerup_jinsuzhishen);
        Race.Until(() => Player.distance >= 1000);
        Host.Step();
        Assert.False(Player.powerup_jinsuzhishen);
    }

    [Fact]
    public void Road_SixtyFourSegmentsChained_PassedOnesMoveToTheFront()
    {
        Race.Load();
        Host.Step();
        // Ordering by type × 16 + index puts the 64 segments in four groups of 16. Each segment
        // starts where the previous segment's end child is, and segment 16 starts at RoadOffset.
        SmoothMove[] road = Object.FindObjectsOfType<SmoothMove>().OrderBy(r => r.type * 16 + r.index).ToArray();
        Assert.Equal(64, road.Length);
        for (int i = 1; i < 64; i++)
        {
            Assert.Equal(road[i - 1].transform.FindChild("end").position.z, road[i].transform.position.z, 2);
        }
        Assert.Equal(RoadManager.RoadOffset, road[16].transform.position.z, 2);

        Host.Run(3);
        // Past z = 210 the second plane background is shown and segment 0 has not moved. Past 301,
        // segment 0 has moved to the end of segment 63.
        Race.Until(() => Race.Car.position.z > 210);
        Assert.True(RoadManager.PlaneBG[1].activeSelf);
        Assert.False(RoadManager.PlaneBG[0].activeSelf);
        Assert.Equal(0, road[0].transform.position.z);
        Race.Until(() => Race.Car.position.z > 301);
        Assert.Equal(road[63].transform.FindChild("end").position.z, road[0].transform.position.z, 2);
    }

    [Fact]
    public void OilStations_RefuelInTurnOneToFour()
    {
        Race.Start();
        Assert.Equal(1, Player.oilStationGroup);
        // Stations are reached in group order 2, 3, 4, then 1 again. The fuel is the last value
        // seen before the group changed, so each gain is measured over the refuelling frame,
        // capped at 300 and allowed to fall short by up to 1.
        foreach (int next in new[] { 2, 3, 4, 1 })
        {
            float life = 0;
            Race.Until(() =>
            {
                bool passed = Player.oilStationGroup == next;
                if (!passed)
                {
                    life = Player.life;
                }
                return passed;
            });
            // The station of group 2 gives 30; the others give 55 this early in the race.
            float gain = Mathf.Min(next == 3 ? 30 : 55, 300 - life);
            Assert.InRange(Player.life - life, gain - 1, gain);
        }
    }

    [Fact]
    public void Hud_OnEnableResetsLabelsAndShowsItemCounts()
    {
        Race.Load();
        Host.Step();
        GamePanel panel = MainGameUI.self.gamePanel.GetComponent<GamePanel>();
        // The labels and oil bar are changed first so the reset can be seen. Re-enabling the panel
        // resets them and shows jisujiyouNum as text.
        panel.score.text = panel.dis.text = "99";
        panel.oil.fillAmount = 0.3f;
        Player.jisujiyouNum = 3;
        panel.gameObject.SetActive(true);
        Assert.Equal("0", panel.score.text);
        Assert.Equal("0", panel.dis.text);
        Assert.Equal(1, panel.oil.fillAmount);
        Assert.Equal("3", panel.jisujiyou.text);
    }

    [Fact]
    public void Items_OneAtATimeAhead_MagnetPullsNearPickups()
    {
        Race.Start();
        // Items come one at a time, placed 100 units ahead. ItemId returns to 0 once the item is
        // 50 or more behind the car, the item is destroyed on the next step, and the next one
        // appears within AdjustitemDelayTime.
        Race.Until(() => ItemManager.ItemId != 0);
        Transform item = Race.Find("powerup(Clone)");
        Assert.Equal(Race.Car.position.z + 100, item.position.z, 2);
        Race.Until(() => ItemManager.ItemId == 0);
        Assert.True(item.position.z <= Race.Car.position.z - 50);
        Host.Step();
        Assert.False(item.gameObject);
        Race.Until(() => ItemManager.ItemId != 0, ItemManager.AdjustitemDelayTime + 0.1f);

        Race.Start();
        Transform coins = Race.Find("CoinInit/coins1");
        Transform near = coins.FindChild("coin"), far = coins.Cast<Transform>().Last();
        // A coin within 20 units ahead does not move on its own. With the magnet on, its distance
        // ahead drops to 0.8 of what it was in one step, so a coin 15 ahead ends 12 ahead. The
        // last coin in the row stays put.
        Race.Until(() => near.position.z - Race.Car.position.z < 20);
        Vector3 nearAt = near.position;
        Host.Step();
        Assert.Equal(nearAt, near.position);
        Player.powerup_megnet = true;
        Player.powerupTime = 3;
        Vector3 farAt = far.position;
        Host.Step();
        Assert.Equal((nearAt.z - Race.Car.position.z) * 0.8f, near.position.z - Race.Car.position.z, 3);
        Assert.Equal(farAt, far.position);
    }

    [Fact]
    public void ShowLog_DrawsTheViewportPointInPixels()
    {
        Race.Load();
        Host.Step();
        // After the first step, the last label drawn is FPS: followed by the Vector3 (400, 240,
        // 0).
        Assert.Equal("FPS:" + new Vector3(400, 240, 0), GUI.lastLabel);
    }

    [Fact]
    public void Sounds_MusicAndEffectsOnItsSource_VoiceOffMutes()
    {
        Race.Load();
        Host.Step();
        SoundsManager sounds = SoundsManager.self;
        // Go music plays ready without looping, and game music loops. The game-over sound stops
        // the source and plays as a one-shot. playCoinSounds sets the volume to 0.5 only until the
        // next step restores it to 1, and with Voice off the next step sets it to 0.
        sounds.PlayGoMusic();
        Assert.Equal("ready", sounds.audio.clip.name);
        Assert.False(sounds.audio.loop);
        sounds.PlayGameMusic();
        Assert.True(sounds.audio.loop && sounds.audio.isPlaying);
        sounds.PlayGameOverSound();
        Assert.False(sounds.audio.isPlaying);
        Assert.Equal("gameover", Race.LastSound());
        sounds.PlayHaha();
        Assert.StartsWith("haha", Race.LastSound());
        sounds.playCoinSounds(0.5f);
        Assert.Equal(0.5f, sounds.audio.volume);
        Host.Step();
        Assert.Equal(1, sounds.audio.volume);
        GameConfig.Voice = false;
        Host.Step();
        Assert.Equal(0, sounds.audio.volume);
    }
}
