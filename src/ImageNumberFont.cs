using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a number with digit sprites, one Image a digit.
/// </summary>
public class ImageNumberFont : MonoBehaviour
{
    public Sprite[] numberSprites;
    public Image[] digitImages;

    public void SetText(string text)
    {
        for (int i = 0; i < digitImages.Length; i++)
        {
            digitImages[i].enabled = i < text.Length;
            if (i < text.Length)
            {
                digitImages[i].sprite = numberSprites[text[i] - '0'];
            }
        }
    }
}
