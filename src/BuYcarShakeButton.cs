using UnityEngine;
using UnityEngine.UI;

#if UNITY_5_3_OR_NEWER
using UnityEngine.SceneManagement;
#endif


public class BuYcarShakeButton : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    public void Shake()
    {
        UITween.SetTweenShow("Shake");
        UITween.ShowTween("Shake");
    }
}
