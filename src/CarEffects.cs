using UnityEngine;

/// <summary>
/// The player car's spark and light flags.
/// </summary>
public class CarEffects : MonoBehaviour
{
    public static CarEffects self;
    public bool isSparksLeft = false;
    public bool isSparksRight = false;
    public static bool isRightLights = false;
    public static bool isLeftLights = false;

    void Awake()
    {
        self = this;
    }
}
