// Stand-in for Master Audio: no sound device, so what is played is written to standard output; the
// playlist state is kept, and the volumes are kept in PlayerPrefs.
using UnityEngine;

public static class MasterAudio
{
    static readonly PlaylistController controller = new PlaylistController();

    public static PlaylistController OnlyPlaylistController { get { return controller; } }

    /// <summary>
    /// The volume percentage is ignored and nothing is heard. Master Audio would play the named
    /// sound group at that volume.
    /// </summary>
    public static void PlaySound(string sType, float volumePercentage = 1)
    {
        Debug.Log("MasterAudio: sound " + sType);
    }

    public static void StartPlaylist(string playlistName)
    {
        controller.PlaylistName = playlistName;
        controller.PlaylistState = PlaylistController.PlaylistStates.Playing;
        Debug.Log("MasterAudio: playlist " + playlistName);
    }

    public static void ChangePlaylistByName(string playlistName) { StartPlaylist(playlistName); }

    public static void StopAllPlaylists()
    {
        controller.PlaylistState = PlaylistController.PlaylistStates.Stopped;
        Debug.Log("MasterAudio: playlists stopped");
    }

    public static void TriggerRandomPlaylistClip() { Debug.Log("MasterAudio: random clip of " + controller.PlaylistName); }
}

public class PlaylistController
{
    public enum PlaylistStates { Stopped, Playing }

    public string PlaylistName = "";
    public PlaylistStates PlaylistState = PlaylistStates.Stopped;
}

public static class PersistentAudioSettings
{
    public static float? MixerVolume { get { return Get("MA_mixerVolume"); } set { PlayerPrefs.SetFloat("MA_mixerVolume", value ?? 1); } }
    public static float? MusicVolume { get { return Get("MA_musicVolume"); } set { PlayerPrefs.SetFloat("MA_musicVolume", value ?? 1); } }

    static float? Get(string key)
    {
        return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null;
    }
}
