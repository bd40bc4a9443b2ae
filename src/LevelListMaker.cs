using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes the level icons: copies of its icon prefab under its content root.
/// </summary>
public class LevelListMaker : MonoBehaviour
{
    public GameObject iconPrefab;
    public Transform content;

    public List<GameObject> MakeList(int count)
    {
        List<GameObject> icons = new List<GameObject>();
        for (int i = 0; i < count; i++)
        {
            GameObject icon = Instantiate(iconPrefab);
            icon.transform.parent = content;
            icons.Add(icon);
        }
        return icons;
    }
}
