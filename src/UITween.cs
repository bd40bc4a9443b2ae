using UnityEngine;

/// <summary>
/// A named UI tween: scales its object between its hidden and its shown scale. The static methods
/// act on every UITween of a name in the scene; a name that none has does nothing.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    public float duration = 0.5f;
    public Vector3 hideScale = Vector3.zero;
    public Vector3 showScale = Vector3.one;

    // 0 at the hidden end, 1 at the shown end.
    public float progress;
    float target;

    void Awake()
    {
        target = progress;
        Apply();
    }

    void Update()
    {
        if (progress != target)
        {
            progress = Mathf.MoveTowards(progress, target, Time.unscaledDeltaTime / duration);
            Apply();
        }
    }

    void Apply()
    {
        transform.localScale = Vector3.Lerp(hideScale, showScale, progress);
    }

    public static void ShowTween(string name)
    {
        Play(name, 1, false);
    }

    public static void HideTween(string name)
    {
        Play(name, 0, false);
    }

    public static void SetTweenTarget(string name)
    {
        Play(name, 1, true);
    }

    public static void SetTweenHide(string name)
    {
        Play(name, 0, true);
    }

    /// <summary>
    /// Back at the start, so that the next ShowTween plays again.
    /// </summary>
    public static void SetTweenShow(string name)
    {
        Play(name, 0, true);
    }

    public static bool GetIsTweening(string name)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.tweenName == name && tween.progress != tween.target)
                return true;
        }
        return false;
    }

    static void Play(string name, float end, bool atOnce)
    {
        foreach (UITween tween in FindObjectsOfType<UITween>())
        {
            if (tween.tweenName != name)
                continue;
            tween.target = end;
            if (atOnce)
            {
                tween.progress = end;
                tween.Apply();
            }
        }
    }
}
