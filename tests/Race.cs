using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scene afresh, with the statics a menu would leave before a race, and
/// drives it as a player would.
/// </summary>
static class Race
{
    public static void Load()
    {
        Host.Clear();
        UnityEngine.Random.InitState(2);
        Player.gameState = Constant.State_Ready;
        Player.powerupTime = 0;
        Player.powerup_pengzhuangfangyu = false;
        PlaneMove.PlaneState = 0;
        PlaneMove.IsPlaneStart = false;
        PlaneMove.IsPlaneSmokeStart = false;
        BombPointManager.IsPointStart = false;
        Move.speed = 30;
        PlaneWarning.startWarningDraw = false;
        TriggerCheck.isTrigger = false;
        GameConfig.Voice = true;
        Adunion4Unity.Instance.bannerClosed = false;
        GameScene.Load();
    }

    /// <summary>
    /// Loads and runs the countdown, so the race is on.
    /// </summary>
    public static void Start()
    {
        Load();
        Host.Run(3.1f);
    }

    public static void Until(Func<bool> done, float seconds = 120)
    {
        for (int i = 0; i < seconds * 40 && !done(); i++)
        {
            Host.Step();
        }
        Assert.True(done(), "not reached in " + seconds + " s");
    }

    public static Transform Car { get { return Player.self.transform; } }

    public static Transform Find(string path)
    {
        return GameObject.Find(path).transform;
    }

    public static float X(int track)
    {
        return (track - 3) * Controller.self.roadWide;
    }

    /// <summary>
    /// Presses left or right until the car is on the track, and waits for it to glide there.
    /// </summary>
    public static void ToTrack(int track)
    {
        while (Controller.self.track != track)
        {
            Controller.moveLeft = Controller.self.track > track;
            Controller.moveRight = Controller.self.track < track;
            Host.Step();
            Controller.moveLeft = Controller.moveRight = false;
            Host.Step();
        }
        Until(() => Car.position.x == X(track), 1);
    }

    /// <summary>
    /// One frame, first changing track if one of the plane fight's bombs lies ahead on it.
    /// </summary>
    public static void StepDodging()
    {
        bool onTrack = UnityEngine.Object.FindObjectsOfType<PlaneBombMove>()
            .Any(b => b.transform.position.z > Car.position.z && b.transform.position.x == X(Controller.self.track));
        Controller.moveLeft = onTrack && Controller.self.track > 1;
        Controller.moveRight = onTrack && Controller.self.track == 1;
        Host.Step();
    }

    /// <summary>
    /// Puts a traffic car at the given x, dz from the player, so their boxes meet next frame.
    /// </summary>
    public static GameObject Place(string name, float x, float dz)
    {
        GameObject car = GameObject.Find("Enemy/" + name);
        car.transform.position = new Vector3(x, 0, Car.position.z + dz);
        return car;
    }

    public static string LastSound()
    {
        AudioClip clip = SoundsManager.self.audio.lastOneShot;
        return clip == null ? null : clip.name;
    }
}
