using UnityEngine;
using UnityEngine.UI;

public class BroadcastScript : MonoBehaviour
{
    public string[] bgmName;

    public int currbroads = 0;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Advances to the next playlist name, wrapping to the first after the last.
    /// </summary>
    public void ChangeBroadcast()
    {
        currbroads++;
        if (currbroads >= bgmName.Length)
        {
            currbroads = 0;
        }
        // An empty bgmName array makes this index out of range.
        MasterAudio.StartPlaylist(bgmName[currbroads]);
    }
}
