/*
 * Help screen: tweens its panel in whenever enabled; its buttons go to Cover or to LevelSelect.
 */
using UnityEngine;

public class HelpUI : MonoBehaviour {

    void OnEnable()
    {
        UITween.ShowTween("Help");
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2f);
    }

    public void OnLevel()
    {
        ChangeScene.StartChange("LevelSelect", 2f);
    }


}
