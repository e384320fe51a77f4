using UnityEngine;

/// <summary>
/// The menu's settings that the race reads.
/// </summary>
public class MainUI : MonoBehaviour
{
    public static bool useAD = true;
}
