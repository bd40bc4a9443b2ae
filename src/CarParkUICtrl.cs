/*
 * Drives the level's HUD and result panels for CarParkGameRule: each frame it shows the game
 * rule's remaining time and the bus speed. It opens and closes the pause, fail and win panels
 * through named tweens and fills the win panel's bonus breakdown.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CarParkUICtrl : MonoBehaviour
{

    public CarParkGameRule gameRule;


    public Text gameTimeText;
    public Text infoText;

    public Text speedText;

    public GameObject pause;
    public GameObject win;
    public GameObject fail;

    public Text goodText;

    public Text starCountText;
    public Text starRatioText;
    public Text starBonusText;

    public Text timeCountText;
    public Text timeRatioText;
    public Text timeBonusText;

    public Text goodCountText;
    public Text goodRatioText;
    public Text goodBonusText;

    public Text totalBonus;

    //SKipButton
    public Button skipButton;
    public Transform controlButtonsRoot;
    public GameObject blackmask;

    public float speedScale = 1;
    void Start()
    {
        // The black mask is destroyed 0.5 s after start, and the control layout saved in
        // preferences is shown.
        Destroy(blackmask, 0.5f);
        FreashCtrl();
    }

    public void OpenPause()
    {

        pause.SetActive(true);

        UITween.ShowTween("Pause");

        // Kills a pending ClosePause deactivation, so reopening within its 1 s delay does not hide
        // the new pause panel.
        DOTween.Kill("ClosePause");
    }

    public void ClosePause()
    {
        FreashCtrl();

        UITween.HideTween("Pause");

        DOVirtual.DelayedCall(1f, () =>
         {
             pause.SetActive(false);
         }).SetId("ClosePause");
    }

    public bool isShowFail = false;
    public void OpenFail()
    {
        // The panel and sound run only while isShowFail is false.
        if (!isShowFail)
        {
            MasterAudio.PlaySound("Fail");
            fail.SetActive(true);
            UITween.ShowTween("Fail");
        }


    }

    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public GameObject[] ctrls;
    public void FreashCtrl()
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(false);
        }

        // Shows only the layout stored under "CtrlType", which defaults to index 0 when the key is
        // missing.
        ctrls[PlayerPrefs.GetInt("CtrlType")].SetActive(true);

    }

    public void SetWinInfo(string starCount,string starsRatio,int starsTotalBouns, string timeCount, string timeRatio, int timeTotalBouns, string goodsCount, string goodsRatio, int goodsTotalBouns)
    {
        starCountText.text = starCount;
        starRatioText.text = starsRatio;
        starBonusText.text = "" + starsTotalBouns;

        timeCountText.text = timeCount;
        timeRatioText.text = timeRatio;
        timeBonusText.text = "" + timeTotalBouns;

        goodCountText.text = goodsCount;
        goodRatioText.text = goodsRatio;
        goodBonusText.text ="" + goodsTotalBouns;

        // The total shown is the sum of the three bonuses, matching the money CarParkGameRule
        // adds.
        totalBonus.text = "" + (starsTotalBouns + timeTotalBouns + goodsTotalBouns);
    }

    void Update()
    {
        FreashTime();
        FreshSpeed();
    }

    public Text bestTime;
    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }

    public string GetTimeString(float mtime)
    {
        // Formats seconds as mm:ss, truncating fractions, e.g. 125.7 gives "02:05".
        int min = (int)(mtime / 60);
        int sec = (int)(mtime - min * 60);

        return min.ToString("00") + ":" + sec.ToString("00");
    }

    void FreashTime()
    {
        int min = (int)(gameRule.time / 60);
        int sec = (int)(gameRule.time - min * 60);

        gameTimeText.text = min.ToString("00") + ":" + sec.ToString("00");
    }



    public void FreshSpeed()
    {
        // Velocity in metres per second times 3.6 gives km/h, then speedScale scales it and it is
        // shown with no decimals.
        speedText.text = (gameRule.userCar.Rigidbody.velocity.magnitude * 3.6f*speedScale).ToString("f0");
    }

    public void SetGoodInfo(int current,int total)
    {
        goodText.text = current.ToString()+"/"+total.ToString();
    }

    public bool ToggleSkipButton(bool targetFlg) {
        bool result = false;
        if (skipButton != null)
        {
            skipButton.gameObject.SetActive(targetFlg);
            if (controlButtonsRoot != null)
            {
                // Driving controls are hidden by scaling them to zero while skip is offered.
                // Returns false when there is no skip button.
                controlButtonsRoot.localScale = targetFlg ? Vector3.zero : Vector3.one;
            }
            result = true;
        }
        return result;
    }
}
