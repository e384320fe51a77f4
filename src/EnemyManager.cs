using UnityEngine;

/// <summary>
/// Keeps the traffic (this object's children) coming: cars are set upright on a track ahead of
/// the player, spaced out, and a car left behind is put ahead again.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    public static EnemyManager self;
    public float firstDis = 250;
    public float spacing = 45;
    public float behindDis = 20;

    void Awake()
    {
        self = this;
    }

    void Update()
    {
        foreach (Transform car in transform)
        {
            if (car.position.z < Player.self.transform.position.z - behindDis && car.GetComponent<EnemyAI>().ID != 100)
            {
                ResetEnemey(car.gameObject);
            }
        }
    }

    public void Reset()
    {
        float z = Player.self.transform.position.z + firstDis;
        foreach (Transform car in transform)
        {
            Place(car, z);
            z += spacing;
        }
    }

    /// <summary>
    /// Puts the car upright on a random track, one spacing beyond the farthest car.
    /// </summary>
    public void ResetEnemey(GameObject car)
    {
        float z = Player.self.transform.position.z + firstDis;
        foreach (Transform other in transform)
        {
            if (other.gameObject != car)
            {
                z = Mathf.Max(z, other.position.z + spacing);
            }
        }
        Place(car.transform, z);
    }

    private void Place(Transform car, float z)
    {
        car.rotation = Quaternion.identity;
        car.position = new Vector3(Controller.self.TrackX(Random.Range(1, 6)), 0, z);
    }
}
