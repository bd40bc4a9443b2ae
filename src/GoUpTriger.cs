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
        // V and C keys drive boarding and leaving; the fade calls DoRide or DoUnRide by name after
        // it ends.
        if (Input.GetKeyDown(KeyCode.V))
        {
            FadeEffect.DoFade(1f, this.gameObject, "DoRide", 0f);
            MasterAudio.PlaySound("Ride", 1);
        }
        if (Input.GetKeyDown(KeyCode.C))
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
        // Any collider sets or clears the flag, so overlapping colliders can clear it while one is
        // still inside.
        havePeople = true;
    }

    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
