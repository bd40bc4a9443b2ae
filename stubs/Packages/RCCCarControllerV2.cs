// Stand-in for the RCC car controller, plain: it keeps the control flags and reads its input and speed,
// but does not drive; the host moves the bus.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public bool controlByOther;
    public float maxspeed = 80;

    public Rigidbody Rigidbody { get { return GetComponent<Rigidbody>(); } }
    public float motorInput { get { return canControl ? CrossPlatformInputManager.GetAxis("Vertical") : 0; } }
    public float speed { get { return Rigidbody.velocity.magnitude * 3.6f; } }
}
