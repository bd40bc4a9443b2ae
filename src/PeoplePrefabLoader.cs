using UnityEngine;

/// <summary>
/// The people prefabs that a level's passengers are made from.
/// </summary>
public class PeoplePrefabLoader : MonoBehaviour
{
    public GameObject[] peoplePrefabs;
}
