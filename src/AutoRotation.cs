using UnityEngine;

public class AutoRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isBack)
        {
            // Rotation is per frame, not scaled by deltaTime, so the spin rate follows the frame
            // rate.
            this.transform.Rotate(0, 0, -speed);
        }
        else
        {
            this.transform.Rotate(0, 0, speed);
        }
	}

    public float speed = 5.0f;

    public bool isBack = false;
}
