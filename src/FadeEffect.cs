using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A screen mask that darkens over a time, then clears again over the same time.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    public Image mask;

    float duration = 1;
    float passed = float.MaxValue;

    static FadeEffect instance;

    public static void DoFade(float time)
    {
        DoFade(time, null, null, 0);
    }

    /// <summary>
    /// Once the screen is dark, and delay later, calls method on target by name.
    /// </summary>
    public static void DoFade(float time, GameObject target, string method, float delay)
    {
        if (instance == null)
        {
            instance = new GameObject("FadeEffect").AddComponent<FadeEffect>();
            instance.mask = instance.gameObject.AddComponent<Image>();
            DontDestroyOnLoad(instance.gameObject);
        }
        instance.duration = time;
        instance.passed = 0;
        if (target != null)
        {
            DOVirtual.DelayedCall(time + delay, () =>
            {
                target.SendMessage(method);
            });
        }
    }

    void Update()
    {
        passed += Time.unscaledDeltaTime;
        float alpha = passed < duration ? passed / duration : Mathf.Clamp01(2 - passed / duration);
        mask.color = new Color(0, 0, 0, alpha);
    }
}
