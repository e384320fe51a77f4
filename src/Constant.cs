/// <summary>
/// Game states and the base forward speed shared by the scripts.
/// </summary>
public class Constant
{
    public const int State_Ready = 0;
    public const int State_Normal = 1;
    public const int State_Pause = 2;
    public const int State_Gameover = 3;
    // Units a second at ratio 1; the plane event lowers it to 40.
    public static float PLAYER_SPEED = 60;
}
