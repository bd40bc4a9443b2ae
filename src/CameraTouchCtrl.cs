/*
 * Orbits the camera from the TX/TY joystick axes plus an automatic yaw of 8 degrees per second.
 * Pitch is clamped to 2–89 and the applied angle is smoothed; a "ResetCamera" notification tweens
 * back to the angle it had at Start.
 */
using UnityEngine;
using DG.Tweening;

//视角控制
public class CameraTouchCtrl : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        oldAngle = angle;

        NotificationCenter.DefaultCenter.AddObserver(this, "ResetCamera");

        // Scales speed by 1280/screen width, e.g. a 640-pixel-wide screen doubles it.
        speed = (1280f / Screen.width)*speed;
    }

    private void ResetCamera(NotificationCenter.Notification note)
    {
        nowAngle.y -= (int)(nowAngle.y / 360) *360;

        angle = oldAngle;

        nowAngle = angle;

        transform.DORotate(angle, 0.5f);
    }

    // Update is called once per frame

    private Vector3 nowAngle;

    private Vector3 oldAngle;

    public float speed = 0.5f;

    private float scale;


    public Vector3 angle = new Vector3(0, 0, 0);

    public bool isunlock = true;

    void Update()
    {
        angle.y += ETCInput.GetAxis("TX") * speed * Time.deltaTime;
        angle.x -= ETCInput.GetAxis("TY") * speed * Time.deltaTime;

        // When locked, input still accumulates in angle but nothing is applied until unlocked.
        if (!isunlock)
        {
            return;
        }

        angle.y += 8 * Time.deltaTime;

        if (angle.x > 89)
        {
            angle.x = 89;
        }
        if (angle.x < 2)
        {
            angle.x = 2;
        }

        // Eases about 5 × deltaTime of the remaining difference per frame toward the target angle.
        nowAngle = Vector3.Lerp(nowAngle, angle, 5f * Time.deltaTime);


        transform.eulerAngles = nowAngle;
    }
}
