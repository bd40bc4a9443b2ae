/*
 * Shows the user's money, refreshed every 0.5 s and optionally split into thousands, and disables
 * the shop button when already in the shop scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ExtensityMethodLibrary;

public class Coins : MonoBehaviour
{

    public Text text;
    public Button addButton;

    public Image addButtonImage;
    public Image bg;
    public Sprite normalSprite;
    public Sprite disableAddButtonSprite;

    public bool separatedNumber = true;//以数字分割

    public string disableAddButtonSceneName = "Shop";//当前场景是该场景时，禁用提示
    void Start()
    {
        if (addButton != null && Application.loadedLevelName == disableAddButtonSceneName)
        {
            addButton.enabled = false;
            bg.sprite = disableAddButtonSprite;
            if (addButtonImage != null)
            {
                addButtonImage.enabled = false;
            }
        }
        else
        {
            if (addButton != null)
            {
                addButton.enabled = true;
            }
            if (addButtonImage != null)
            {
                addButtonImage.enabled = true;
            }
            bg.sprite = normalSprite;

        }
        // Polling keeps the display current after money changes elsewhere, such as a purchase.
        InvokeRepeating("FreashCoins", 0.01f, 0.5f);
    }

    [ContextMenu("FreashCoins")]
    void FreashCoins()
    {
        text.text = ""+ Main.Sington().GetUserData().money;

        if (separatedNumber)
        {
            text.text = ToSeparatedNumber(text.text);
        }
    }

    public void OnShop()
    {
        ChangeScene.StartChange("Shop", 2);
    }

    /// <summary>
    /// 以分隔符间隔大数值
    /// </summary>
    /// <param name="targetString"></param>
    /// <param name="targetSeparatedCount">间隔的位置</param>
    /// <param name="targetSeparatedString">使用的分隔符</param>
    /// <returns></returns>
    public static string ToSeparatedNumber(string targetString,int targetSeparatedCount = 3,string targetSeparatedString = ",")
    {
        string result = targetString;
        int temp = 0;//位置计数器
        //小数点前
        int point = targetString.LastIndexOf(
            ".");
        if(point == -1)
        {//无小数
            point = targetString.Length;
        }
        // Walks the integer digits right to left and inserts a separator before every third one.
        // Because inserts happen at falling indexes, earlier positions stay valid, e.g. "1234567"
        // becomes "1234,567" at index 4, then "1,234,567" at index 1, while "123456" skips index
        // 0.
        for (int i = point - 1; i >= 0 ; i--)
        {
            temp++;//先加
            
                if ((temp % targetSeparatedCount) == 0 && temp != 0 && i != 0)
                {//且倒计时剩余值不为0（防止在整数位数10、100、1000 开头添加分隔符）
                    //插入间隔符
                    Debug.Log("temp : " + temp + " Index : " + i);
                    result = result.Insert(i, targetSeparatedString);
                }
            
        }
        Debug.Log("OldCount");
        return result;
    }
}
