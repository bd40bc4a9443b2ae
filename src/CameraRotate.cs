using UnityEngine;


public class CameraRotate : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {
        // Continuous yaw of speed degrees per second.
        transform.Rotate(0, speed*Time.deltaTime, 0);
    }

    public float speed = 10.0f;
}
