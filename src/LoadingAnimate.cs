using UnityEngine;
using DG.Tweening;

public class LoadingAnimate : MonoBehaviour {
	public Loading loading;
	public RectTransform car;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
