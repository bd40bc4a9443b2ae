/*
 * A level button: SetLock shows the lock, hides the number and scales the star group to zero;
 * SetUnLock reverses that and lights stars from starCount. OnClick plays a sound, and only when
 * unlocked stores the level as the current one, loads it and logs a play event.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LevelIcon :MonoBehaviour {
	public  ImageNumberFont levelText;
	public  Image lockimage;
	public Image[] stars;
	public Image star;
	public Sprite lightStar;
	public Sprite darkStar;
	public int level; 
	public int starCount;
	public bool islock;
    public bool hideDarkStar = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	[ContextMenu("SetLock")]
	public void  SetLock(){
		islock = true;
		lockimage.enabled = true;
		// Scaled to zero rather than deactivated, so SetUnLock restores it with scale one.
		star.transform.localScale = Vector3.zero;
		levelText.gameObject.SetActive(false);
	}

	[ContextMenu("SetUnLock")]
	public void  SetUnLock(){
		islock = false;
		lockimage.enabled = false;
		star.transform.localScale = Vector3.one;
		levelText.gameObject.SetActive(true);
		levelText.SetText(""+level);
		for(int i =0; i < stars.Length; i++){
			// With starCount 2 and three stars, the first two are lit and the third is dark, and
			// it is hidden when hideDarkStar is set.
			if(i < starCount){
				stars[i].sprite = lightStar;
			} else {
				stars[i].sprite = darkStar;
                if (hideDarkStar)
                {
                    stars[i].gameObject.SetActive(false);
                }
			}
		}
	}
	
	public void  OnClick(){
		MasterAudio.PlaySound ("Menu_Click01");
		if (!islock) {
			Main.Sington().GetUserData().nowlevel = level;
            CarParkGameRule.LoadCurrentLevel();
			GoogleAnalyticsV4.instance.LogEvent("PlayLevel","Level" + level," money:",0);
		}
	}
}
