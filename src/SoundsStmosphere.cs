/*
 * Plays the round's passenger and door sounds through MasterAudio by sound name. Awake stores the
 * most recently woken instance in Instance.
 */
using UnityEngine;

/// <summary>
/// The round's passenger and bus door sounds.
/// </summary>
public class SoundsStmosphere : MonoBehaviour
{
    public static SoundsStmosphere Instance;

    public float getOnDistanceOffset = 0.5f;
    public float getOffDistanceOffset = 0.5f;
    public string[] getOnSounds;
    public string[] getOffSounds;
    public string closeBusDoorSound = "CloseDoor";

    void Awake()
    {
        Instance = this;
    }

    public void PlayRandomGetOnSounds()
    {
        // The int form of Random.Range excludes its upper bound, so any entry can be picked.
        MasterAudio.PlaySound(getOnSounds[Random.Range(0, getOnSounds.Length)]);
    }

    public void PlayRandomGetOffSounds()
    {
        MasterAudio.PlaySound(getOffSounds[Random.Range(0, getOffSounds.Length)]);
    }

    public void CloseBusDoor()
    {
        MasterAudio.PlaySound(closeBusDoorSound);
    }
}
