/*
 * Runs the title screen. On start it calls Main.Sington(), tweens the "Cover" panel in and turns
 * off any toggle whose stored volume is 0. The toggles write 1 or 0 into PersistentAudioSettings,
 * and the play button routes to Help on the first press and to Garage afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cover : MonoBehaviour
{
    public Toggle music;
    public Toggle sound;
    bool isSettingOpen;



	// Use this for initialization
	void Start ()
	{
        Main.Sington();
        UITween.ShowTween("Cover");

        // Only a volume of exactly 0 turns a toggle off; any other value leaves the toggle as set
        // in the scene.
        if (PersistentAudioSettings.MixerVolume==0)
        {
            sound.isOn = false;
        }
        if (PersistentAudioSettings.MusicVolume == 0)
        {
            music.isOn = false;
        }
	}

    public void OnSound(bool ison)
    {
        if (ison)
        {

            PersistentAudioSettings.MixerVolume = 1;
        }
        else
        {

            PersistentAudioSettings.MixerVolume = 0;
        }
    }
    public void OnMusic(bool ison)
    {


        if (ison)
        {

            PersistentAudioSettings.MusicVolume = 1;
        }
        else
        {

            PersistentAudioSettings.MusicVolume = 0;
        }
    }
    public void OnSetting()
    {
        // isSettingOpen records whether "Setting" was last shown, so one button alternates show
        // and hide; OnCloseSetting clears it so the next press opens again.
        if (!isSettingOpen)
        {
            isSettingOpen = true;
            UITween.ShowTween("Setting");
        }
        else
        {
            isSettingOpen = false;
            UITween.HideTween("Setting");
        }
    }
    public void OnCloseSetting()
    {
        isSettingOpen = false;
        UITween.HideTween("Setting");
    }

    public void OnHelp()
    {
        ChangeScene.StartChange("Help", 2f);
    }

	public void OnPlayer()
	{
		// "FristTime" stays 0 until this branch stores 1, so only the very first press goes to
		// Help and every later press loads Garage through the "Loading" scene.
		if (PlayerPrefs.GetInt ("FristTime", 0) == 0)
		{
			ChangeScene.StartChange ("Help", 2f);
			PlayerPrefs.SetInt ("FristTime", 1);
		}
		else
		{
			Loading.LoadScene ("Garage", "Loading");
		}
	}




}
