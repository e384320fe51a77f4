using UnityEngine;

/// <summary>
/// Keeps the main camera behind the player, shaking it sideways during a crash.
/// </summary>
public class ObjectFollow : MonoBehaviour
{
    public static ObjectFollow self;
    public bool isBigTrigger = false;
    public bool isSmallTrigger = false;
    public Vector3 offset = new Vector3(0, 4, -8);

    void Awake()
    {
        self = this;
    }

    void LateUpdate()
    {
        // ReadyCameraFollow owns the camera during the opening show.
        if (Player.gameState == Constant.State_Ready)
        {
            return;
        }
        float shake = isBigTrigger ? 0.3f : isSmallTrigger ? 0.1f : 0;
        transform.position = Player.self.transform.position + offset + new Vector3(Random.Range(-shake, shake), 0, 0);
    }
}
