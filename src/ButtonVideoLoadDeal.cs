using UnityEngine;
using UnityEngine.UI;

public class ButtonVideoLoadDeal : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SDKManager.Instance().IsRewardAdReady())
        {
            // Hidden by scaling to zero, so the object stays active and keeps polling.
            transform.localScale = Vector3.one;
        }
        else
        {
            transform.localScale = Vector3.zero;
        }
    }
}
