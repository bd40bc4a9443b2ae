using UnityEngine;

public class MoveCube : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Moves in FixedUpdate, where Time.deltaTime returns the fixed step.
        transform.Translate(0f, 0f, speed * Time.deltaTime);
    }

    public float speed = 0.1f;
}
