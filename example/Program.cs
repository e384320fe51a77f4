/*
 * Seeds the random generator with a fixed value, loads the scene, then steps frames while
 * comparing the game's static state with the values kept from the previous frame. It prints a line
 * only when something changes: game state, plane state, warning flashes, plane hits, a refuel or a
 * crash. Every 40th frame PrintState writes a snapshot, and the loop ends on game over or after
 * 7200 frames.
 */
using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads the scene and runs frames until game over (or three game
/// minutes), printing the game's log, what changes, and once a game second the race's state.
/// </summary>
public static class Program
{
    static readonly string[] States = { "Ready", "Normal", "Pause", "Gameover" };

    public static void Main()
    {
        UnityEngine.Random.InitState(2);
        GameScene.Load();
        // state starts from the current game state, so the starting state is never printed; the
        // counters start at 0.
        int state = Player.gameState, planeState = 0, hits = 0, flashes = 0;
        // life starts at float.MaxValue so the first frame cannot count as a refuel.
        float life = float.MaxValue, ratio = 0;
        for (int frame = 1; frame <= 40 * 180; frame++)
        {
            Host.Step();
            // Times assume 40 frames a second, so frame 60 prints as [1.50 s].
            string at = "  [" + (frame / 40f).ToString("F2") + " s] ";
            if (Player.gameState != state)
            {
                state = Player.gameState;
                Console.WriteLine(at + "state " + States[state]);
            }
            if (PlaneMove.PlaneState != planeState)
            {
                planeState = PlaneMove.PlaneState;
                // Copies of the coin planes are found by their "(Clone)" names. A drop to state 0
                // while one exists is reported as an explosion.
                bool coins = GameObject.Find("coinPlane(Clone)") || GameObject.Find("coinPlane2(Clone)");
                Console.WriteLine(at + "plane state " + planeState + " at " + PlaneMove.self.transform.position
                    + (planeState == 0 && coins ? ", exploded and dropped coins" : ""));
            }
            if (PlaneWarning.warningTimes != flashes)
            {
                flashes = PlaneWarning.warningTimes;
                Console.WriteLine(at + "warning flash " + flashes);
            }
            if (PlaneMove.PlanebeAttacttimes != hits)
            {
                hits = PlaneMove.PlanebeAttacttimes;
                Console.WriteLine(at + "plane hit " + hits);
            }
            // A rise of more than 1 in a single frame counts as a refuel, for example 120 -> 300.
            if (Player.life > life + 1)
            {
                Console.WriteLine(at + "refuel " + life.ToString("F0") + " -> " + Player.life.ToString("F0") + " at z " + Player.self.transform.position.z.ToString("F0"));
            }
            // A fall of more than 0.05 in a single frame counts as a crash, for example 1.00 ->
            // 0.60.
            if (Player.ratio < ratio - 0.05f)
            {
                Console.WriteLine(at + "crash: ratio " + ratio.ToString("F2") + " -> " + Player.ratio.ToString("F2"));
            }
            // These are updated every frame, so both checks compare neighbouring frames only.
            life = Player.life;
            ratio = Player.ratio;
            if (frame % 40 == 0)
            {
                PrintState(frame / 40);
            }
            if (state == Constant.State_Gameover)
            {
                Console.WriteLine("Game over; buy-life offer shown: " + MainGameUI.self.buyLifePanel.activeSelf);
                return;
            }
        }
    }

    static void PrintState(int second)
    {
        // With no segments, the range prints as float.MaxValue..float.MinValue; traffic likewise
        // stays at float.MaxValue when no car is ahead.
        float first = float.MaxValue, last = float.MinValue;
        foreach (SmoothMove road in UnityEngine.Object.FindObjectsOfType<SmoothMove>())
        {
            first = Math.Min(first, road.transform.position.z);
            last = Math.Max(last, road.transform.position.z);
        }
        Vector3 pos = Player.self.transform.position;
        float traffic = float.MaxValue;
        foreach (Transform car in EnemyManager.self.transform)
        {
            if (car.position.z > pos.z)
            {
                traffic = Math.Min(traffic, car.position.z - pos.z);
            }
        }
        Vector3 plane = PlaneMove.self.transform.position;
        Console.WriteLine("t=" + second + "s " + States[Player.gameState] + " distance=" + Player.distance
            + " ratio=" + Player.ratio.ToString("F2") + " life=" + Player.life.ToString("F0")
            + " score=" + Player.GetCurScore() + " z=" + pos.z.ToString("F1") + " track=" + Controller.self.track
            + " road=" + first.ToString("F0") + ".." + last.ToString("F0") + " traffic+" + traffic.ToString("F0")
            + " plane=" + PlaneMove.PlaneState + " x=" + plane.x.ToString("F1") + " +" + (plane.z - pos.z).ToString("F0"));
    }
}
