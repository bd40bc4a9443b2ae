/*
 * Starts the MasterAudio playlist named MusicName 0.1 s after the scene starts, if no playlist is
 * playing or a different one is.
 */
using UnityEngine;

public class BGMStayCtrl : MonoBehaviour
{

    public string MusicName = "Cover";

    // Use this for initialization
    void Start()
    {
        Invoke("PlayBGM", 0.1f);
    }

    private void PlayBGM()
    {
        if (MasterAudio.OnlyPlaylistController.PlaylistState != PlaylistController.PlaylistStates.Playing)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
        if (MasterAudio.OnlyPlaylistController.PlaylistName != MusicName)
        {
            MasterAudio.StartPlaylist(MusicName);
        }
    }
}
