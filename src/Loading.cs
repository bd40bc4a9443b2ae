using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading scene's script: LoadScene keeps the scene to load and shows the loading scene, whose
/// Loading then loads it.
/// </summary>
public class Loading : MonoBehaviour
{
    public static string loadName = "";

    public float delay = 1f;

    public static void LoadScene(string sceneName, string loadingSceneName)
    {
        loadName = sceneName;
        SceneManager.LoadScene(loadingSceneName);
    }

    void Start()
    {
        Invoke("LoadTarget", delay);
    }

    void LoadTarget()
    {
        SceneManager.LoadScene(loadName);
    }
}
