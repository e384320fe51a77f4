using UnityEngine;

/// <summary>
/// Puts one power-up at a time ahead of the player. While none is out (ItemId 0) the delay runs
/// down; PowerUpMove clears ItemId when the power-up falls behind.
/// </summary>
public class ItemManager : MonoBehaviour
{
    // The delay before each later item; the first waits itemDelayTime.
    public static float AdjustitemDelayTime = 2;
    public static float itemDelayTime = 8;
    public static int ItemId = 0;
    public static bool isFirst = true;
    public GameObject[] items;
    public float aheadDis = 100;
    private static GameObject item;

    void Update()
    {
        if (Player.gameState != Constant.State_Normal || ItemId != 0)
        {
            return;
        }
        if (itemDelayTime > 0)
        {
            itemDelayTime -= Time.deltaTime;
            return;
        }
        int index = Random.Range(0, items.Length);
        Vector3 pos = new Vector3(Controller.self.TrackX(Random.Range(1, 6)), 0.5f, Player.self.transform.position.z + aheadDis);
        item = (GameObject)Instantiate(items[index], pos, Quaternion.identity);
        ItemId = index + 1;
        isFirst = false;
        itemDelayTime = AdjustitemDelayTime;
    }

    /// <summary>
    /// Takes away an item left from the last run.
    /// </summary>
    public static void Init()
    {
        if (item)
        {
            Destroy(item);
        }
    }
}
