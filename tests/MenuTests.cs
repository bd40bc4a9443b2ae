/*
 * Checks the menu scenes and the in-round radio. The cover scene's music and toggles, help
 * navigation, the control type choice and the exit dialog are covered. Settings are read back
 * through PersistentAudioSettings and PlayerPrefs, then checked again after the scene is opened
 * anew to show that they persist.
 */
using UnityEngine;
using Xunit;
using static TestGame;

public class MenuTests
{
    [Fact]
    public void CoverPlaysItsMusicStoresTheTogglesOpensSettingsAndLeadsOn()
    {
        Load("Cover");
        Wait(0.2f);
        Assert.Equal("Cover", MasterAudio.OnlyPlaylistController.PlaylistName);
        Assert.Equal(PlaylistController.PlaylistStates.Playing, MasterAudio.OnlyPlaylistController.PlaylistState);
        Cover cover = Find<Cover>();
        // Turning sound off and music on sets the mixer volume to 0 and the music volume to 1.
        cover.OnSound(false);
        cover.OnMusic(true);
        Assert.Equal(0f, PersistentAudioSettings.MixerVolume);
        Assert.Equal(1f, PersistentAudioSettings.MusicVolume);
        // OnSetting toggles the panel, so a second call closes it just as OnCloseSetting does.
        cover.OnSetting();
        Wait(1);
        Assert.True(Shown("Setting"));
        cover.OnCloseSetting();
        Wait(1);
        Assert.False(Shown("Setting"));
        cover.OnSetting();
        Wait(1);
        Assert.True(Shown("Setting"));
        cover.OnSetting();
        Wait(1);
        Assert.False(Shown("Setting"));

        // The first OnPlayer goes to Help and stores FristTime as 1. After that, OnPlayer goes
        // through Loading to the Garage.
        cover.OnPlayer();
        Wait(2.5f);
        Assert.Equal("Help", Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("FristTime"));
        Open("Cover");
        cover = Find<Cover>();
        Assert.False(cover.sound.isOn);
        Assert.True(cover.music.isOn);
        cover.OnPlayer();
        Wait(0.1f);
        Assert.Equal("Loading", Scene);
        Wait(1.5f);
        Assert.Equal("Garage", Scene);
    }

    [Fact]
    public void HelpGoesBackToCoverOrOnToLevelSelect()
    {
        Load("Help");
        // Leaving Help records it as lastSceneName.
        Find<HelpUI>().OnBack();
        Wait(2.1f);
        Assert.Equal("Cover", Scene);
        Assert.Equal("Help", ChangeScene.lastSceneName);
        Open("Help");
        Find<HelpUI>().OnLevel();
        Wait(2.1f);
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void ControlChoiceIsSavedShownAndUsedInTheRound()
    {
        Load("Cover");
        CtrlChoose choose = Find<CtrlChoose>();
        // On a fresh cover load the key is already stored as 0, so the default of -1 is not
        // returned, and the first-choice panel shows.
        Assert.Equal(0, PlayerPrefs.GetInt("CtrlType", -1));
        Assert.True(choose.firstSetControlType.activeSelf);
        Assert.False(choose.hasSetControlType.activeSelf);
        // Choose3 stores index 2 and marks only the third yes mark and control image. The round's
        // UI then shows only the third control set.
        choose.Choose3();
        Assert.Equal(2, PlayerPrefs.GetInt("CtrlType"));
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(choose.yess, y => y.activeSelf));
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(choose.controlTypes, c => c.activeSelf));
        Open("Cover");
        Assert.True(Find<CtrlChoose>().hasSetControlType.activeSelf);
        Open("ingameDay");
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(Find<CarParkUICtrl>().ctrls, c => c.activeSelf));
    }

    [Fact]
    public void ExitDialogQuitsOrCloses()
    {
        Load("Cover");
        Find<ExitGame>().No();
        Host.Step();
        Assert.Empty(Object.FindObjectsOfType<ExitGame>());
        Open("Cover");
        // Console output is captured while ShowMoreGame runs and restored before asserting, so the
        // store line can be searched.
        System.IO.StringWriter log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        Find<ExitGame>().ShowMoreGame();
        System.Console.SetOut(console);
        // No, and also ShowMoreGame, remove the dialog after one host step; Yes requests quit.
        Host.Step();
        Assert.Contains("Store: more games from ExitGameDialog", log.ToString());
        Assert.Empty(Object.FindObjectsOfType<ExitGame>());
        Open("Cover");
        Find<ExitGame>().Yes();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void RadioStepsThroughItsPlaylistsAndWraps()
    {
        CarParkGameRule rule = Round(1);
        BroadcastScript radio = Find<BroadcastScript>();
        // Each ChangeBroadcast plays the next of bgmName's playlists, and three calls wrap back to
        // index 0.
        radio.ChangeBroadcast();
        Assert.Equal(radio.bgmName[1], MasterAudio.OnlyPlaylistController.PlaylistName);
        radio.ChangeBroadcast();
        radio.ChangeBroadcast();
        Assert.Equal(0, radio.currbroads);
        Assert.Equal(radio.bgmName[0], MasterAudio.OnlyPlaylistController.PlaylistName);
        // ChangeMusic restores the InGame playlist whatever is playing at the time.
        MasterAudio.StartPlaylist("Other");
        rule.ChangeMusic();
        Assert.Equal("InGame", MasterAudio.OnlyPlaylistController.PlaylistName);
    }
}
