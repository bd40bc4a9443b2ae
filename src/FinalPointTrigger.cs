using UnityEngine;

/// <summary>
/// On the final point: posts "MissionComplete" once, when the player's bus stands still in it.
/// </summary>
public class FinalPointTrigger : MonoBehaviour
{
    public float parkAreaRadius = 2f;

    bool posted;

    void Update()
    {
        if (!posted && BusParkMission.IsBusParked(transform, parkAreaRadius))
        {
            posted = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        }
    }
}
