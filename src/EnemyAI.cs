using UnityEngine;
using System.Collections;

/// <summary>
/// A traffic car's identity. IDs 3, 4, 9 and 10 are big cars; ID 100 is never recycled. The AI
/// car glides back onto a track after a crash pushes it.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    public int ID;
    public bool isAI;
    public static EnemyAI self;
    public static bool isBackToNearTrack = false;
    public static bool backToNearCheck = false;
    // 0 idle, 1 waiting for the crash push to end, 2 gliding back.
    public static int backToNearState = 0;

    void Awake()
    {
        if (isAI)
        {
            self = this;
        }
    }

    public IEnumerator AIBackToNearTrack()
    {
        if (backToNearCheck)
        {
            yield break;
        }
        backToNearCheck = true;
        backToNearState = 1;
        // The crash push takes 20 frames.
        yield return new WaitForSeconds(0.6f);
        backToNearState = 2;
        isBackToNearTrack = true;
        float roadWide = Controller.self.roadWide;
        float targetX = Mathf.Clamp(Mathf.Round(transform.position.x / roadWide), -2, 2) * roadWide;
        while (transform.position.x != targetX)
        {
            float step = roadWide * 2 * Time.deltaTime;
            Vector3 pos = transform.position;
            pos.x = Mathf.Clamp(targetX, pos.x - step, pos.x + step);
            transform.position = pos;
            yield return null;
        }
        isBackToNearTrack = false;
        backToNearState = 0;
        backToNearCheck = false;
    }
}
