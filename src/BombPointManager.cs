using UnityEngine;

/// <summary>
/// The bombing rounds of a plane fight.
/// </summary>
public class BombPointManager : MonoBehaviour
{
    // Raised to start a round; PointTrigger raises it again 3 s after the point explodes.
    public static bool IsPointStart = false;
    public static int PointTimes = 0;
    public static int PointTotalTimes = 3;
}
