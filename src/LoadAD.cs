/*
 * Runs LoadAd half a second after start; it compares ChangeScene.lastSceneName with
 * loadAdSceneNames and with the LevelSelect-to-ingame case.
 */
using UnityEngine;

public class LoadAD : MonoBehaviour {
	public string[] loadAdSceneNames;
	// Use this for initialization
	void Start () {
		Invoke("LoadAd", .5f);
	}

	void LoadAd(){
		for (int i = 0; i < loadAdSceneNames.Length; i++) {
			if(ChangeScene.lastSceneName == loadAdSceneNames[i]){
			}
		}
		if(ChangeScene.lastSceneName == "LevelSelect" && Loading.loadName.Contains("ingame")){
		}
	}
}
