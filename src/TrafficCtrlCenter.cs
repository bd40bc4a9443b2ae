using UnityEngine;

/// <summary>
/// The traffic hub: cars farther than ghostDistance from the player go ghost and move on along their
/// path unseen; near ones come back onto their path.
/// </summary>
public class TrafficCtrlCenter : MonoBehaviour
{
    public Transform playerTarget;
    public float ghostDistance = 100;
    public AICar[] cars;

    void Start()
    {
        cars = FindObjectsOfType<AICar>();
    }

    void Update()
    {
        if (playerTarget == null)
            return;
        for (int i = 0; i < cars.Length; i++)
        {
            float distance = Vector3.Distance(cars[i].isGhost ? cars[i].NowPosition() : cars[i].transform.position, playerTarget.position);
            if (cars[i].isGhost != distance > ghostDistance)
            {
                cars[i].SetGhost(!cars[i].isGhost);
            }
            if (cars[i].isGhost)
            {
                cars[i].GhostMove();
            }
        }
    }
}
