using UnityEngine;
using System.Collections;

public class GoUpTriger : MonoBehaviour
{
    public GameObject car;

    public bool havePeople;
	// Use this for initialization
	void Start ()
    {
	
	}

    void Update()
    {
        // V and C keys drive boarding and leaving while the player is in the trigger zone; the fade
        // calls DoRide or DoUnRide by name after it ends.
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1f, this.gameObject, "DoRide", 0f);
            MasterAudio.PlaySound("Ride", 1);
        }
        if (havePeople && Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1f, this.gameObject, "DoUnRide", 0f);
            MasterAudio.PlaySound("Ride",1);
        }
    }

    void DoUnRide()
    {
        Hashtable tempData = new Hashtable();
        tempData.Add("RideCar", this);
        car.GetComponent<RCCCarControllerV2>().canControl = false;
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", tempData);
    }

    void DoRide()
    {
        car.GetComponent<RCCCarControllerV2>().canControl = true;
        Hashtable tempData = new Hashtable();
        tempData.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", tempData);
    }

    void OnTriggerEnter(Collider other)
    {
        // Only the player sets or clears the flag, so other colliders passing through leave it alone.
        if (other.GetComponent<HeroPlayer>() != null)
            havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<HeroPlayer>() != null)
            havePeople = false;
    }
}
