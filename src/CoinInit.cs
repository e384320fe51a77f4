using UnityEngine;

/// <summary>
/// Places the three coin rows ahead of the player.
/// </summary>
public class CoinInit : MonoBehaviour
{
    public static CoinInit self;
    public GameObject[] rows;
    public float firstDis = 80;
    public float spacing = 150;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// Puts coin row 1, 2 or 3 on a track ahead of the player with all its coins shown.
    /// </summary>
    public void ResetPosition(int row)
    {
        Transform coins = rows[row - 1].transform;
        coins.position = new Vector3(Controller.self.TrackX(Random.Range(1, 6)), 0.5f, Player.self.transform.position.z + firstDis + (row - 1) * spacing);
        foreach (Transform coin in coins)
        {
            coin.gameObject.SetActive(true);
        }
    }
}
