// Stand-in for NGUI's UIFilledSprite: it keeps the fill the game sets; nothing is drawn.
using UnityEngine;

public class UIFilledSprite : MonoBehaviour
{
    public float fillAmount = 1;
}
