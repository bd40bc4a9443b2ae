using UnityEngine;
using DG.Tweening;
public class LightChange : MonoBehaviour {
private	Light light;
	// Use this for initialization
	void Start () {
		light = gameObject.GetComponent<Light> ();
		//序列动画
		DG.Tweening.Sequence vSequence = DOTween.Sequence ();
		vSequence.Append (light.DOColor (Color.red, 0.5f));
		vSequence.Append (light.DOColor (Color.green, 0.5f));
		vSequence.Append (light.DOColor (Color.blue, 0.5f));
		// With -1 loops and Yoyo the 1.5 s red-green-blue run plays forward and then backward
		// forever.
		vSequence.SetLoops (-1, LoopType.Yoyo);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
