using UnityEngine;

/// <summary>
/// The reward sprite; startDraw is raised when the reward starts.
/// </summary>
public class mySprite : MonoBehaviour
{
    public static bool startDraw = false;
}
