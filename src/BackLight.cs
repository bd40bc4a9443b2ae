/*
 * Fades a sprite lamp's alpha toward 1 while Jump is held, or while the car is driven and steered
 * toward this lamp's side (isRight picks the side); otherwise the alpha fades toward darkAlpha.
 * Input is read only if no car is linked or the linked car can be controlled or is controlled by
 * another. At night darkAlpha comes from user data, so the lamp can keep a dim glow.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BackLight : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (targetCar == null)
        {
            targetCar = transform.root.GetComponent<RCCCarControllerV2>();
        }

        sprender = GetComponent<SpriteRenderer>();

        currentColor = sprender.color;

        // The lamp starts fully transparent.
        currentColor.a = 0;

        sprender.color = currentColor;

        if (!Main.Sington().GetUserData().isDayTime)
        {
            darkAlpha = Main.Sington().GetUserData().nightTimeBrakeAlpha;
        }

    }

    // Update is called once per frame
    void Update()
    {

        if (targetCar == null || targetCar.canControl || targetCar.controlByOther)
        {
            if (CrossPlatformInputManager.GetButton("Jump"))
            {
                ToggleLight(true);
                return;
            }
            // The lamp reacts to steering only while throttle or brake input is also given.
            if (CrossPlatformInputManager.GetAxis("Vertical") != 0)
            {
                if (isRight)
                {
                    if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
                    {
                        ToggleLight(true);
                        return;
                    }
                }
                else
                {
                    if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
                    {
                        ToggleLight(true);
                        return;
                    }
                }
            }
        }

        ToggleLight(false);
    }

    void ToggleLight(bool lightFlag)
    {
        currentColor = sprender.color;
        if (lightFlag)
        {
            // Moves about 5 × deltaTime of the remaining gap each frame, roughly 8% at 60 fps,
            // which gives an eased fade rather than a fixed rate.
            currentColor.a = Mathf.Lerp(currentColor.a, 1, 5 * Time.deltaTime);
        }
        else
        {
            currentColor.a = Mathf.Lerp(currentColor.a, darkAlpha, 5 * Time.deltaTime);
        }
        sprender.color = currentColor;
    }

    public RCCCarControllerV2 targetCar;

    private SpriteRenderer sprender;
    public bool isRight = false;

    public Color currentColor;

    public float darkAlpha = 0;
}
