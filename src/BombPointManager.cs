using UnityEngine;

/// <summary>
/// The bombing rounds of a plane fight. Each round puts the bomb point ahead of the player, sends
/// the plane's missile at it, and lays one of the player's bombs on the player's track.
/// </summary>
public class BombPointManager : MonoBehaviour
{
    // Raised to start a round; PointTrigger raises it again 3 s after the point explodes.
    public static bool IsPointStart = false;
    public static int PointTimes = 0;
    public static int PointTotalTimes = 3;
    public GameObject point;
    public ProjectileTest missile;
    public GameObject bomb;
    public float pointDis = 50;
    public float bombDis = 20;

    void Update()
    {
        if (!IsPointStart || PlaneMove.PlaneState != 2 || PointTimes >= PointTotalTimes)
        {
            return;
        }
        IsPointStart = false;
        PointTimes++;
        Vector3 player = Player.self.transform.position;
        point.transform.position = new Vector3(Controller.self.TrackX(Random.Range(1, 6)), 0, player.z + pointDis);
        point.SetActive(true);

        missile.transform.position = PlaneMove.self.transform.position;
        missile.gameObject.SetActive(true);
        missile.move = true;
        missile.settarget(point);
        missile.reset();

        Instantiate(bomb, new Vector3(Controller.self.TrackX(Controller.self.track), 0.5f, player.z + bombDis), Quaternion.identity);
    }
}
