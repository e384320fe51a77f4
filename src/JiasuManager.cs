using UnityEngine;
using System.Collections;

/// <summary>
/// The boost effect shown while the car is invincible.
/// </summary>
public class JiasuManager : MonoBehaviour
{
    public static JiasuManager self;
    public GameObject effect;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Player drops the show flags 0.5 s before it calls this, so the speed lines have faded.
    /// </summary>
    public IEnumerator JiasuEnd()
    {
        effect.SetActive(false);
        yield break;
    }
}
