using UnityEngine;

public class PowerUpMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Player.gameState != Constant.State_Pause && Player.gameState != Constant.State_Gameover)
        {
            // Destroys the power-up 50 units behind the player and clears ItemId so a new item can
            // spawn.
            if (this.transform.position.z <= GameObject.Find("Player").transform.position.z - 50)
            {
                Destroy(this.gameObject);
                ItemManager.ItemId = 0;
            }
        }
	}
}
