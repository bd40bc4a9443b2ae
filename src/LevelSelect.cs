/*
 * On start, lists every key of the LevelData schema, makes one icon per key and sets each icon's
 * level, stars and lock state from its record. It then applies the day/night UI state without a
 * tween; the toggle flips the stored flag and animates.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
public class LevelSelect : MonoBehaviour {
	public LevelListMaker maker;
	public  SelectType1 pageSelect;
	public List<GDELevelDataData> levelDataList = new List<GDELevelDataData>();
	// Use this for initialization
	void Start () {
		List<string> keys= new List<string>();
		List<string> dataA =  Main.Sington().GetKeysBySchema("LevelData");
		foreach(string k  in dataA){
			GDELevelDataData data;
			Main.Sington().GetGameDate().TryGetCustom(k, out data);
			keys.Add(k);
		}
		// Icons are assumed to come back in key order, since index i reads keys[i].
		List<GameObject> maps = maker.MakeList(keys.Count);
		for(int i = 0; i < maps.Count;i++){
			GDELevelDataData data;
			Main.Sington().GetGameDate().TryGetCustom(keys[i], out data);
			levelDataList.Add(data);
			// Drops the first five characters of the key and parses the rest, so each key must
			// have a five-character prefix followed by digits.
			maps[i].GetComponent<LevelIcon>().level = int.Parse( data.Key.Remove(0,5 ));
			maps[i].GetComponent<LevelIcon>().starCount = data.nowStars;
			if(!data.isunlcok){
				maps[i].GetComponent<LevelIcon>().SetLock();
			} else {
				maps[i].GetComponent<LevelIcon>().SetUnLock();
			}
		}

		FreshTime (true);
	}

	public void Back(){
		Loading.LoadScene ("Garage", "Loading");
	}

	public void ToggleDayAndNight(){
		// Toggling is ignored while the DayTime tween is still running.
		if(!UITween.GetIsTweening("DayTime") ){
			Main.Sington().GetUserData().isDayTime = !Main.Sington().GetUserData().isDayTime;
			FreshTime(false);
		}
	}
	void FreshTime(bool withoutTween){
		if(Main.Sington().GetUserData().isDayTime){
			if(withoutTween){
				UITween.SetTweenTarget("DayTime");
			} else {
				UITween.ShowTween("DayTime");
			}
		}else{
			if(withoutTween){
				UITween.SetTweenHide("DayTime");
			} else {
				UITween.HideTween("DayTime");
			}
		}
	}
}
