using UnityEngine;
using System.Collections;

/// <summary>
/// The opening show and its three-second countdown.
/// </summary>
public class GameReadyPanel : MonoBehaviour
{
    // The countdown's second, 0..2; -1 when no countdown runs.
    public static int ScaleFlgIndex = -1;

    public void startReady()
    {
        ReadyCameraFollow.instance.OpeningShow(Random.Range(1, ReadyCameraFollow.instance.showPoses.Length / 2 + 1));
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        for (ScaleFlgIndex = 0; ScaleFlgIndex < 3; ScaleFlgIndex++)
        {
            yield return new WaitForSeconds(1);
        }
        ScaleFlgIndex = -1;
    }
}
