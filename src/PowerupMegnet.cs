/*
 * While the magnet power-up is on and this object is less than 20 units ahead of the object tagged
 * "Player", each frame pulls it 30% of the sideways gap and 20% of the forward gap closer; for
 * example, 10 units ahead becomes 8.
 */
using UnityEngine;

public class PowerupMegnet : MonoBehaviour {

    void Update()
    {
        if (Player.powerup_megnet)
        {
            GameObject player = GameObject.FindWithTag("Player");
            float dis = this.gameObject.transform.position.z - player.transform.position.z;

            //磁铁：距离在20米以内
            if (dis < 20 && dis > 0)
            {
                this.gameObject.transform.position = new Vector3(
                    this.gameObject.transform.position.x - (this.gameObject.transform.position.x - player.transform.position.x) * 0.3f,
                    this.gameObject.transform.position.y,
                    this.gameObject.transform.position.z - (this.gameObject.transform.position.z - player.transform.position.z) * 0.2f);
            }
        }
    }
}
