using UnityEngine;

/// <summary>
/// Drives a traffic car forward along the road.
/// </summary>
public class Move : MonoBehaviour
{
    // Units a second; the plane event raises it to 50.
    public static float speed = 30;

    void Update()
    {
        if (Player.gameState == Constant.State_Normal)
        {
            transform.position += Vector3.forward * speed * Time.deltaTime;
        }
    }
}
