using UnityEngine;

/// <summary>
/// Moves the player's car: forward at its speed, and sideways across five tracks, one track a
/// press of moveLeft or moveRight.
/// </summary>
public class Controller : MonoBehaviour
{
    public static Controller self;
    // 0 no button, 1 left, 2 right; a press is a change from the last frame's state.
    public static int preButtonState = 0;
    public static int buttonState = 0;
    public static bool moveLeft = false;
    public static bool moveRight = false;
    public int track = 3;
    public float roadWide = 2.1f;

    void Awake()
    {
        self = this;
    }

    void Update()
    {
        if (Player.gameState != Constant.State_Normal && Player.gameState != Constant.State_Gameover)
        {
            return;
        }
        if (Player.gameState == Constant.State_Normal)
        {
            buttonState = moveLeft ? 1 : moveRight ? 2 : 0;
            if (buttonState != preButtonState)
            {
                if (buttonState == 1 && track > 1)
                {
                    track--;
                }
                if (buttonState == 2 && track < 5)
                {
                    track++;
                }
            }
            preButtonState = buttonState;
        }

        // On game over the ratio eases to 0, so the car coasts to a stop.
        Vector3 pos = transform.position + Vector3.forward * Constant.PLAYER_SPEED * Player.ratio * Time.deltaTime;
        float step = roadWide * 10 * Time.deltaTime;
        pos.x = Mathf.Clamp(TrackX(track), pos.x - step, pos.x + step);
        transform.position = pos;
    }

    /// <summary>
    /// The x of track 1..5; track 3 is the middle of the road.
    /// </summary>
    public float TrackX(int track)
    {
        return (track - 3) * roadWide;
    }
}
