/*
 * Static-batches this object's children at Start and, if dontDestoy is set, keeps the object
 * across scene loads; the "clear" context-menu entry removes EvolvePrefab components from the
 * children.
 */
using UnityEngine;

public class BatchScene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StaticBatchingUtility.Combine(this.gameObject);
        if (dontDestoy)
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }


    [ContextMenu("clear")]
    void ClearPre()
    {
       PrefabEvolution.EvolvePrefab[] prs = transform.GetComponentsInChildren<PrefabEvolution.EvolvePrefab>();

        for(int i = 0; i < prs.Length; i++)
        {
            DestroyImmediate(prs[i]);
        }   
    }

    public bool dontDestoy = false;
}
