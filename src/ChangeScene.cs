using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ChangeScene
{
    public static string lastSceneName = "";

    /// <summary>
    /// Remembers the scene left, fades out over time, then loads the scene.
    /// </summary>
    public static void StartChange(string sceneName, float time)
    {
        lastSceneName = Application.loadedLevelName;
        FadeEffect.DoFade(time);
        DOVirtual.DelayedCall(time, () =>
        {
            SceneManager.LoadScene(sceneName);
        });
    }
}
