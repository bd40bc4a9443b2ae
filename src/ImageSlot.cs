using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A bar that fills its Image to value / fullValue, by at most maxDelataSpeed a frame; the cap Image
/// marks the highest value that can be reached.
/// </summary>
public class ImageSlot : MonoBehaviour
{
    public Image fillImage;
    public Image capImage;
    public float maxDelataSpeed = 0.05f;
    public float fullValue = 1;
    public float targetFill;

    public void Init(float full, float cap)
    {
        fullValue = full;
        if (capImage != null)
        {
            capImage.fillAmount = cap / fullValue;
        }
    }

    public void FreshInfo(float value)
    {
        targetFill = Mathf.Clamp01(value / fullValue);
    }

    void Update()
    {
        fillImage.fillAmount = Mathf.MoveTowards(fillImage.fillAmount, targetFill, maxDelataSpeed);
    }
}
