// Stand-in for NGUI's UILabel: it keeps the text the game sets; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
