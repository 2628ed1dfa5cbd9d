/*
 * Runs the start menu. Start reads saved progress from PlayerPrefs and sets up the player name,
 * daily check-in, skin locks, level bar, timed gift and random reward. Update then slides the mode
 * panels and ticks the timer label. A skin counts as unlocked when its entry in skinLockImages is
 * inactive, and SkinChoose relies on exactly that. Because progress lives only in PlayerPrefs
 * keys, SkinTest2 re-applies unlocks from those keys on every Start. Choosing a mode stores
 * "GameMode" and loads the "main" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BeginUI : MonoBehaviour
{
	public RectTransform gameModel;
    public GameObject gameModelButton;
    public GameObject gameBeginButton;
    public GameObject skinButton;
	/// <summary>
	/// Update reads this every frame to pick the slide targets of the mode panels; only
	/// GameModelOpen and GameModelClose change it.
	/// </summary>
	bool modelIsOpen;

    [Header("模式选择")]
    public RectTransform[] models;
    public Image[] modelTextures;
    /// <summary>
    /// Holds a normal and a highlighted sprite for each mode, in the order the ModelChoose methods
    /// use them: 0 and 1 for the first, 2 and 3 for the second, 4 and 5 for the third.
    /// </summary>
    public Sprite[] modelSprites;
    public Button closeModelBtn;

    [Header("名字输入")]
    public InputField nameInput;
    public GameObject inputConfirm;

    [Header("皮肤系统")]
    public SkinScroll skinScroll;
    public GameObject skinSystem;
    public SpriteRenderer skinIntroduce;
    public Sprite[] skins;
    public Image[] skinImages;
    /// <summary>
    /// One lock overlay per skin index, parallel to skins and skinImages; an inactive overlay means
    /// the skin can be chosen. Ranges in use: 0-6 free, 7-13 check-in, 14-17 counters, 18-20 max
    /// level, 21-23 player level, 24-26 purchase flags, 27-35 random reward, 36 rating, 37-43 timed
    /// gifts.
    /// </summary>
    public GameObject[] skinLockImages;
    public Button closeSkinBtn;

    [Header("繁杂的皮肤系统")]
    public Text carEatText;
    public Text humanEatText;
    public Text houseEatText;
    public Text enemyEatText;
    public Text maxLevelText;
    public GameObject twoFiveButton;
    public GameObject twoSixButton;
    public GameObject twoSevenButton;

    [Header("签到系统")]
    public GameObject qianDaoSys;
    /// <summary>
    /// Check-in day marks, indexed by the check-in count.
    /// </summary>
    public GameObject[] unLockImages;
    public Image todayImage;
    public Sprite[] dayImages;

    [Header("等级系统")]
    public Image levelTexture;
    public Sprite[] levelImages;
    public Slider levelSlider;
    public Text levelText;
    /// <summary>
    /// Cumulative thresholds per level; index i is reached once "levelnum" &gt;= levelThresholds[i].
    /// Example: 95 is past 90 (index 3) but below 140, so level index 3 shows 95/140.
    /// </summary>
    int[] levelThresholds = { 0, 20, 50, 90, 140, 200, 270, 350, 440, 540, 650, 770 };

    [Header("计时系统")]
    public GameObject timeGift;
    public GameObject timeDowns;
    public GameObject timeGiftButton;
    public Text timeDownText;
    public TimeDown timeDown;
    public Image timeDownImage;
    /// <summary>
    /// Indexed by the number of timed gifts already claimed.
    /// </summary>
    public Sprite[] timeDownTextures;

    [Header("广告")]
    public MoneyAD moneyAD;

    [Header("随机奖励")]
    public GameObject rangeWard;
    public Image rangeWardImage;
    public GameObject rangeQuitButton;

    private void Start()
    {
        // Replaces any inspector value with the shared instance, because Update and
        // TimeDownBeginTest both read timeDown.
        timeDown = TimeDown.Instance;
        // Resets the mode on every menu load, so the next scene reads "mode1_jingdian" unless a
        // ModelChoose method overwrites it first.
        PlayerPrefs.SetString("GameMode", "mode1_jingdian");
        // Restores normal time so that the scaled WaitForSeconds coroutines and the
        // deltaTime-based sliding in Update actually advance.
        Time.timeScale = 1;
        NameInputTest();
        QiandaoDay();
        SkinTest();
        LevelSystemTest();
        TimeDownBeginTest();
        RangeWardTestADOnOff();//控制随机奖励
        moneyAD.BannerAD();
        
    }

    private void Update()
    {
        // A Lerp factor of 5 * deltaTime moves each panel a fixed share of its remaining distance
        // each frame, about 8% at 60 fps, so the motion eases out. Closed targets lie about 1000
        // units to the sides and open targets at ±130.
        if (!modelIsOpen)
        {
            models[3].anchoredPosition3D = Vector3.Lerp(models[3].anchoredPosition3D, new Vector3(-1000, -678, 0), 5.0f * Time.deltaTime);
            models[0].anchoredPosition3D = Vector3.Lerp(models[0].anchoredPosition3D, new Vector3(-1020, -100, 0), 5.0f * Time.deltaTime);
            models[1].anchoredPosition3D = Vector3.Lerp(models[1].anchoredPosition3D, new Vector3(1000, 200, 0), 5.0f * Time.deltaTime);
            models[2].anchoredPosition3D = Vector3.Lerp(models[2].anchoredPosition3D, new Vector3(1000, -400, 0), 5.0f * Time.deltaTime);
        }
        else if (modelIsOpen)
        {
            models[3].anchoredPosition3D = Vector3.Lerp(models[3].anchoredPosition3D, new Vector3(-130, -678, 0), 5.0f * Time.deltaTime);
            models[0].anchoredPosition3D = Vector3.Lerp(models[0].anchoredPosition3D, new Vector3(-130, -100, 0), 5.0f * Time.deltaTime);
            models[1].anchoredPosition3D = Vector3.Lerp(models[1].anchoredPosition3D, new Vector3(130, 200, 0), 5.0f * Time.deltaTime);
            models[2].anchoredPosition3D = Vector3.Lerp(models[2].anchoredPosition3D, new Vector3(130, -400, 0), 5.0f * Time.deltaTime);
        }

        if (timeDown.canBegin)
        {
            // The cast applies to time before the division, so 125.7 seconds becomes 2 and 5 and
            // shows "02:05".
            timeDownText.text = string.Format("{0:d2}:{1:d2}", (int)timeDown.time / 60, (int)timeDown.time % 60);
            // The timer counts as finished once it drops below 0.45 s; the gift button is
            // re-enabled here after TimeDownGiftGet greyed it out.
            if (timeDown.time < 0.45f)
            {
                timeGiftButton.GetComponent<Image>().color = new Color(1, 1, 1);
                timeGiftButton.GetComponent<Button>().enabled = true;
            }
        }

        // Turns 2 degrees per frame, so the spin speed depends on the frame rate.
        skinIntroduce.transform.Rotate(Vector3.forward * 2);
    }

	/// <summary>
	/// Hides the main menu buttons while the mode panels slide in, and shows the native ad together
	/// with its close button.
	/// </summary>
	public void GameModelOpen()
	{
		modelIsOpen = true;
        gameModelButton.SetActive(false);
        nameInput.gameObject.SetActive(false);
        gameBeginButton.SetActive(false);
        skinButton.SetActive(false);
        moneyAD.NativeShowAD();
        setCloseModelBtn(true);
    }

	public void GameModelClose()
	{
		modelIsOpen = false;
        gameModelButton.SetActive(true);
        nameInput.gameObject.SetActive(true);
        gameBeginButton.SetActive(true);
        skinButton.SetActive(true);
        moneyAD.NativeCloseAD();
    }

    public void ModelChooseOne() {
        // The chosen mode is scaled to 1.2 with its highlighted sprite, and the other two go back
        // to scale 1 with their normal sprites.
        models[0].localScale = new Vector3(1.2f,1.2f,1.2f);
        modelTextures[0].sprite = modelSprites[1];
        models[1].localScale = new Vector3(1, 1, 1);
        modelTextures[1].sprite = modelSprites[2];
        models[2].localScale = new Vector3(1, 1, 1);
        modelTextures[2].sprite = modelSprites[4];
        // Must be stored before GameBegin so that the loaded scene reads this mode.
        PlayerPrefs.SetString("GameMode","mode1_jingdian");
        if(models[0].localScale == new Vector3(1.2f, 1.2f, 1.2f))
        {
            GameBegin();
        }
    }

    public void ModelChooseTwo() {
        models[1].localScale = new Vector3(1.2f, 1.2f, 1.2f);
        modelTextures[1].sprite = modelSprites[3];
        models[0].localScale = new Vector3(1,1,1);
        modelTextures[0].sprite = modelSprites[0];
        models[2].localScale = new Vector3(1,1,1);
        modelTextures[2].sprite = modelSprites[4];
        PlayerPrefs.SetString("GameMode","mode2_qiusheng");
        if(models[1].localScale == new Vector3(1.2f, 1.2f, 1.2f))
        {
            GameBegin();
        }
    }

    public void ModelChooseThree() {
        models[2].localScale = new Vector3(1.2f, 1.2f, 1.2f);
        modelTextures[2].sprite = modelSprites[5];
        models[0].localScale = new Vector3(1, 1, 1);
        modelTextures[0].sprite = modelSprites[0];
        models[1].localScale = new Vector3(1, 1, 1);
        modelTextures[1].sprite = modelSprites[2];
        PlayerPrefs.SetString("GameMode","mode3_sudu");
        if(models[2].localScale == new Vector3(1.2f, 1.2f, 1.2f))
        {
            GameBegin();
        }
    }

    /// <summary>
    /// SceneManager.LoadScene only completes the switch after the current frame, so the following
    /// lines still run here and save the typed name.
    /// </summary>
    public void GameBegin()
    {
        SceneManager.LoadScene("main");
        NameInputConfirm();//游戏名字确认
        Time.timeScale = 1;
        moneyAD.NativeCloseAD();
    }

    /// <summary>
    /// A saved name fills the field; otherwise only the default string goes into PlayerPrefs, and
    /// the field keeps its scene value.
    /// </summary>
    public void NameInputTest()
    {
        if (PlayerPrefs.HasKey("playName"))
        {
            nameInput.text = PlayerPrefs.GetString("playName");
        }
        else
        {
            PlayerPrefs.SetString("playName", "高手留个名吧");
        }
        
    }

    public void NameInputConfirm()
    {
        string nameResult = nameInput.text;
        // Empty input is ignored, so the previously saved name stays.
        if(nameResult.Length > 0)
        {
            PlayerPrefs.SetString("playName", nameResult);
            inputConfirm.SetActive(true);
            StartCoroutine(InputConfirmCancel());
        }
    }

    IEnumerator InputConfirmCancel()
    {
        yield return new WaitForSeconds(1);
        inputConfirm.SetActive(false);
    }

    public void SkinTest()
    {
        // Skins 0 to 6 are always available.
        for(int i =0; i<7; i++)
        {
            skinLockImages[i].SetActive(false);
        }
        //签到解锁
        if (PlayerPrefs.HasKey("qiandaonum"))
        {
            int qiandaonum = PlayerPrefs.GetInt("qiandaonum");
            // A check-in count n frees skins 7 through n+7: a stored 0 (the first claim) frees 7,
            // and a stored 2 frees 7, 8 and 9.
            qiandaonum = qiandaonum + 7;
            for (int i = 7; i <= qiandaonum; i++)
            {
                skinLockImages[i].SetActive(false);
            }
        }
        //显示选择的
        if (PlayerPrefs.HasKey("SkinChooseNum"))
        {
            // Restores the preview of the previously chosen skin.
            skinIntroduce.sprite = skins[PlayerPrefs.GetInt("SkinChooseNum")];
        }
        SkinTest2();//繁杂的解锁系统
    }

    //繁杂的解锁系统
    public void SkinTest2()
    {
        //吃汽车解锁
        if (!PlayerPrefs.HasKey("carEatNum"))
        {
            // Each counter follows the same pattern. A missing key is created as 0 and shown as
            // 0/target. At or past the target, the label is capped and a lock is removed: 14 for
            // carEatNum at 20, 15 for humanEatNum at 50, 16 for houseEatNum at 50, 17 for
            // enemyEatNum at 100.
            PlayerPrefs.SetInt("carEatNum", 0);
            carEatText.text = 0 + "/20";
        }
        else if (PlayerPrefs.HasKey("carEatNum"))
        {
            int carEatNum = PlayerPrefs.GetInt("carEatNum");
            if (carEatNum < 20)
            {
                carEatText.text = carEatNum + "/20";
            }else if(carEatNum >= 20)
            {
                carEatText.text = "20/20";
                skinLockImages[14].SetActive(false);
            }
        }
        //吃路人解锁
        if (!PlayerPrefs.HasKey("humanEatNum"))
        {
            PlayerPrefs.SetInt("humanEatNum", 0);
            humanEatText.text = 0 + "/50";
        }
        else if (PlayerPrefs.HasKey("humanEatNum"))
        {
            int humanEatNum = PlayerPrefs.GetInt("humanEatNum");
            if (humanEatNum < 50)
            {
                humanEatText.text = humanEatNum + "/50";
            }
            else if (humanEatNum >= 50)
            {
                humanEatText.text = "50/50";
                skinLockImages[15].SetActive(false);
            }
        }
        //吃房子解锁
        if (!PlayerPrefs.HasKey("houseEatNum"))
        {
            PlayerPrefs.SetInt("houseEatNum", 0);
            houseEatText.text = 0 + "/50";
        }
        else if (PlayerPrefs.HasKey("houseEatNum"))
        {
            int houseEatNum = PlayerPrefs.GetInt("houseEatNum");
            if (houseEatNum < 50)
            {
                houseEatText.text = houseEatNum + "/50";
            }
            else if (houseEatNum >= 50)
            {
                houseEatText.text = "50/50";
                skinLockImages[16].SetActive(false);
            }
        }
        //吃敌人解锁
        if (!PlayerPrefs.HasKey("enemyEatNum"))
        {
            PlayerPrefs.SetInt("enemyEatNum", 0);
            enemyEatText.text = 0 + "/100";
        }
        else if (PlayerPrefs.HasKey("enemyEatNum"))
        {
            int enemyEatNum = PlayerPrefs.GetInt("enemyEatNum");
            if (enemyEatNum < 100)
            {
                enemyEatText.text = enemyEatNum + "/100";
            }
            else if (enemyEatNum >= 100)
            {
                enemyEatText.text = "100/100";
                skinLockImages[17].SetActive(false);
            }
        }
        //最高等级解锁
        if (!PlayerPrefs.HasKey("maxLevelNum"))
        {
            PlayerPrefs.SetInt("maxLevelNum", 0);
            maxLevelText.text = 0 + "/10";
        }
        else if (PlayerPrefs.HasKey("maxLevelNum"))
        {
            int maxLevelNum = PlayerPrefs.GetInt("maxLevelNum");
            // A value of 1-4 frees skin 18, 5-9 also frees 19, and 10 or more also frees 20 and
            // caps the label. A stored 0 or less sets no label text here.
            if (maxLevelNum > 0 && maxLevelNum <= 4)
            {
                skinLockImages[18].SetActive(false);
                maxLevelText.text = maxLevelNum + "/10";
            }
            else if (maxLevelNum > 4 && maxLevelNum <= 9)
            {
                skinLockImages[18].SetActive(false);
                skinLockImages[19].SetActive(false);
                maxLevelText.text = maxLevelNum + "/10";
            }
            else if (maxLevelNum > 9)
            {
                skinLockImages[18].SetActive(false);
                skinLockImages[19].SetActive(false);
                skinLockImages[20].SetActive(false);
                maxLevelText.text = 10 + "/10";
            }
        }
        //玩家等级提升
        if (PlayerPrefs.HasKey("levelnum"))
        {
            int levelnum = PlayerPrefs.GetInt("levelnum");
            // Same values as levelThresholds 90, 270 and 540; being strictly above frees skins
            // 21, 22 and 23 cumulatively.
            if(levelnum > 540)
            {
                skinLockImages[21].SetActive(false);
                skinLockImages[22].SetActive(false);
                skinLockImages[23].SetActive(false);
            }else if(levelnum > 270)
            {
                skinLockImages[21].SetActive(false);
                skinLockImages[22].SetActive(false);
            }else if(levelnum > 90)
            {
                skinLockImages[21].SetActive(false);
            }
        }
        // The keys "25", "26" and "27" are set to 1 by Num25OneUnlock, Num26OneUnlock and
        // Num27OneUnlock. They free skins 24 to 26 and hide the matching unlock buttons.
        if (PlayerPrefs.HasKey("25"))
        {
            int playnum = PlayerPrefs.GetInt("25");
            if(playnum == 1)
            {
                skinLockImages[24].SetActive(false);
                twoFiveButton.SetActive(false);
            }
        }
        if (PlayerPrefs.HasKey("26"))
        {
            int playnum = PlayerPrefs.GetInt("26");
            if (playnum == 1)
            {
                skinLockImages[25].SetActive(false);
                twoSixButton.SetActive(false);
            }
        }
        if (PlayerPrefs.HasKey("27"))
        {
            int playnum = PlayerPrefs.GetInt("27");
            if (playnum == 1)
            {
                skinLockImages[26].SetActive(false);
                twoSevenButton.SetActive(false);
            }
        }
        //随机奖励
        if (PlayerPrefs.HasKey("rangeNum"))
        {
            int rangenum = PlayerPrefs.GetInt("rangeNum");
            if (rangenum > 0)
            {
                // For example, rangeNum 3 becomes 29, which frees 27, 28 and 29; the clamp keeps
                // the top at 35.
                rangenum = Mathf.Clamp(rangenum, 0, 9);
                rangenum += 26;
                for (int i = 27; i <= rangenum; i++)
                {
                    skinLockImages[i].SetActive(false);
                }
            }
        }
        //五星好评
        if (PlayerPrefs.HasKey("fiveStarGet"))
        {
            // Only the key's presence matters; its value is never read.
            skinLockImages[36].SetActive(false);
        }
        //计时礼物
        if (PlayerPrefs.HasKey("timedowngetnum"))
        {
            int timenum = PlayerPrefs.GetInt("timedowngetnum");
            // For example, 2 claimed gifts become 38 and free 37 and 38; 7 or more free 37 to 43,
            // and 0 frees none.
            timenum = Mathf.Clamp(timenum, 0, 7);
            timenum += 36;
            for (int i = 37; i <= timenum; i++)
            {
                skinLockImages[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Persisting the flag lets SkinTest2 re-apply this unlock on later starts; the string argument
    /// is not read.
    /// </summary>
    public void Num25OneUnlock(string i)
    {
        PlayerPrefs.SetInt("25",1);
        skinLockImages[24].SetActive(false);
        twoFiveButton.SetActive(false);
    }

    public void Num26OneUnlock(string i)
    {
        PlayerPrefs.SetInt("26",1);
        skinLockImages[25].SetActive(false);
        twoSixButton.SetActive(false);
    }

    public void Num27OneUnlock(string i)
    {
        PlayerPrefs.SetInt("27",1);
        skinLockImages[26].SetActive(false);
        twoSevenButton.SetActive(false);
    }

    public void TimeDownBeginTest()
    {
        if (!PlayerPrefs.HasKey("timedownnum"))
        {
            // First launch: start the countdown and record zero completed cycles.
            timeDown.TimeDownBegin();
            PlayerPrefs.SetInt("timedownnum", 0);//第一次开启，计时为0
            timeDownImage.sprite = timeDownTextures[0];
        }
        else
        {
            int timenum = PlayerPrefs.GetInt("timedownnum");
            // GetFloat returns 0 for a missing key, so a missing remaining time is treated the
            // same as a finished timer.
            float remaintime = PlayerPrefs.GetFloat("remaintime");
            // Once the seventh gift is claimed the gift widget is hidden for good.
            if (timenum > 7 || PlayerPrefs.GetInt("timedowngetnum") >= 7)
            {
                timeDowns.SetActive(false);
            }else if(!PlayerPrefs.HasKey("timedowngetnum") && remaintime > 0)
            {
                timeDownImage.sprite = timeDownTextures[0];
                timeDown.TimeDownBegin();
            }else if(!PlayerPrefs.HasKey("timedowngetnum") && remaintime == 0)
            {
                timeGiftButton.GetComponent<Image>().color = new Color(1, 1, 1);
                timeGiftButton.GetComponent<Button>().enabled = true;
                timeDownImage.sprite = timeDownTextures[0];
            }else if (PlayerPrefs.HasKey("timedowngetnum"))
            {
                int timedowngetnum = PlayerPrefs.GetInt("timedowngetnum");
                // A claimed count that differs from timenum, with no time left, means a gift is
                // waiting; otherwise the next countdown starts.
                if(timedowngetnum != timenum && remaintime == 0)
                {
                    timeGiftButton.GetComponent<Image>().color = new Color(1, 1, 1);
                    timeGiftButton.GetComponent<Button>().enabled = true;
                    timeDownImage.sprite = timeDownTextures[timenum - 1];
                }
                else
                {
                    timeDown.TimeDownBegin();
                    timeDownImage.sprite = timeDownTextures[timenum];
                }
            }
        }
    }

    /// <summary>
    /// Calls a Java method named "buy" on the current Android activity with code 10. QiandaoAD and
    /// RangeWardADGet do the same with 9 and 14, and the returned string is discarded.
    /// </summary>
    public void TimeDownAD()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("buy", new object[] { 10 });
    }

    /// <summary>
    /// Records the current cycle count as the number claimed, then frees skins up to 36 plus that
    /// count.
    /// </summary>
    public void TimeDownGiftGet(string i)
    {
        int timenum = PlayerPrefs.GetInt("timedownnum");
        PlayerPrefs.SetInt("timedowngetnum", timenum);//领取的数量
        timenum = Mathf.Clamp(timenum, 0, 7);
        timenum += 36;
        for (int j = 37; j <= timenum; j++)
        {
            skinLockImages[j].SetActive(false);
        }
        // Greyed out and disabled until Update sees the timer below 0.45 again.
        timeGiftButton.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        timeGiftButton.GetComponent<Button>().enabled = false;
        // For example, timedownnum 3 gives 39: skins 37 to 39 are freed, texture 3 is shown and a
        // new countdown starts. At 7 the value is 43 and the widget is hidden.
        if(timenum < 43)
        {
            timeDownImage.sprite = timeDownTextures[timenum-36];
            timeDown.TimeDownBegin();
        }
        else
        {
            timeDowns.SetActive(false);
        }
    }

    public void SkinSystemOpen()
	{
        skinSystem.SetActive(true);
        gameModelButton.SetActive(false);
        skinButton.SetActive(false);
        gameBeginButton.SetActive(false);
        nameInput.gameObject.SetActive(false);

        moneyAD.NativeShowAD();
        setCloseSkinBtn(true);

        //展示
        foreach (var item in skinImages)
        {
            item.color = new Color(1,1,1,0.3f);
        }
        if (PlayerPrefs.HasKey("SkinChooseNum"))
        {
            skinImages[PlayerPrefs.GetInt("SkinChooseNum")].color = new Color(1, 1, 1, 1.0f);
        }
        else
        {
            skinImages[0].color = new Color(1, 1, 1, 1.0f);
        }

    }

	public void SkinSystemClose()
	{
		skinButton.SetActive(true);
		nameInput.gameObject.SetActive(true);
		skinSystem.SetActive(false);
		gameModelButton.SetActive(true);
		gameBeginButton.SetActive(true);
        moneyAD.NativeCloseAD();
	}

	/// <summary>
	/// SkinScroll.chooseNum selects the skin. A locked choice only shows an interstitial ad and
	/// keeps the old selection, and the panel closes in both cases.
	/// </summary>
	public void SkinChoose()
	{
        if (skinLockImages[skinScroll.chooseNum].activeSelf == false)
        {
            foreach (var item in skinImages)
            {
                item.color = new Color(1, 1, 1, 0.3f);
            }
            skinImages[skinScroll.chooseNum].color = new Color(1, 1, 1, 1.0f);
            PlayerPrefs.SetInt("SkinChooseNum", skinScroll.chooseNum);
            skinIntroduce.sprite = skins[skinScroll.chooseNum];
        }
        else
        {
            moneyAD.InsertAD();
        }
        SkinSystemClose();
    }

    //签到天数的判定
    public void QiandaoDay()
    {
        int qiandaonum = 0;
        if (!PlayerPrefs.HasKey("qiandaonum"))
        {
            // First launch shows the panel and stamps today's date; the count itself is stored
            // only when QianDaoQueren runs.
            PlayerPrefs.SetString("qiandaotime", System.DateTime.Now.ToShortDateString());
            qianDaoSys.SetActive(true);
        }
        else if (PlayerPrefs.HasKey("qiandaotime") && PlayerPrefs.HasKey("qiandaonum"))
        {
            qiandaonum = PlayerPrefs.GetInt("qiandaonum");
            // No check-in is offered once the stored count reaches 6, so skins 7 to 13 are the
            // whole check-in range.
            if(qiandaonum < 6)
            {
                // The short date string parses back as midnight, so any time on the next calendar
                // day gives at least one whole day: stored yesterday and now 08:00 today is 1 day
                // 8 hours, so Days is 1.
                System.DateTime lastDay = System.Convert.ToDateTime(PlayerPrefs.GetString("qiandaotime"));
                System.DateTime today = System.DateTime.Now;
                int spanday = today.Subtract(lastDay).Days;
                if (spanday >= 1)
                {
                    qianDaoSys.SetActive(true);
                    // This increment is local and only picks which marks and day image to show;
                    // the stored date is updated even if the player never confirms.
                    qiandaonum++;
                    for(int i = 0; i < qiandaonum; i++)
                    {
                        unLockImages[i].SetActive(true);
                    }
                    PlayerPrefs.SetString("qiandaotime", today.ToShortDateString());
                    todayImage.sprite = dayImages[qiandaonum];
                }

            }
        }
    }

    public void QiandaoAD()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("buy", new object[] { 9 });
    }

    public void QianDaoQueren(string i)
    {
        int qiandaonum = 0;
        // The first claim ever stores 0 rather than 1, so the stored value is one less than the
        // number of claims. The second claim stores 1 and frees skins 7 and 8.
        if (!PlayerPrefs.HasKey("qiandaonum"))
        {
            
        }
        else
        {
            qiandaonum = PlayerPrefs.GetInt("qiandaonum");
            qiandaonum++;
        }
        PlayerPrefs.SetInt("qiandaonum", qiandaonum);
        unLockImages[qiandaonum].SetActive(true);
        StartCoroutine(QianDaoConfirm());

        qiandaonum = qiandaonum + 7;
        for(int j = 7; j <= qiandaonum; j++)
        {
            skinLockImages[j].SetActive(false);
        }
    }

    public void QianDaoQuit()
    {
        qianDaoSys.SetActive(false);
    }

    IEnumerator QianDaoConfirm()
    {
        yield return new WaitForSeconds(1);
        qianDaoSys.SetActive(false);
    }

    public void LevelSystemTest()
    {
        // On first run only the sprite is set; the slider and text keep their scene values.
        if (!PlayerPrefs.HasKey("levelnum"))
        {
            levelTexture.sprite = levelImages[0];
            PlayerPrefs.SetInt("levelnum",0);
        }else if (PlayerPrefs.HasKey("levelnum"))
        {
            int levelnum = PlayerPrefs.GetInt("levelnum");
            int levelIndex = 0;
            // The thresholds ascend, so the last match is the highest level reached, and any value
            // below 0 stays at index 0.
            for(int i = 0; i < levelThresholds.Length; i++)
            {
                if (levelnum >= levelThresholds[i])
                {
                    levelIndex = i;
                }
            }
            // Index 11 means 770 or more; below that, levelIndex + 1 is a valid next threshold.
            if (levelIndex < 11)
            {
                levelTexture.sprite = levelImages[levelIndex];
                int nextThreshold = levelThresholds[levelIndex + 1];
                // The ratio uses the total against the next threshold rather than progress within
                // the level: 95 gives 95/140, about 0.68.
                levelSlider.value = (float)levelnum / nextThreshold;
                levelText.text = levelnum + "/" + nextThreshold;
            }
            else
            {
                levelTexture.sprite = levelImages[11];
                levelSlider.value = 1;
                levelText.text = "最高级！";
            }
        }
    }

    public void TimeGiftOpen()
    {
        timeGift.SetActive(true);
    }

    public void TimeGiftClose()
    {
        timeGift.SetActive(false);
    }

    //检测广告开关，不为1时检测随机奖励
    void RangeWardTestADOnOff()
    {
        if (PlayerPrefs.HasKey("ADOnOff"))
        {
            if (PlayerPrefs.GetInt("ADOnOff") != 1)
            {
                RangeWardTest();
            }
        }
        else
        {
            RangeWardTest();
        }
    }

    //随机奖励系统
    void RangeWardTest()
    {
        // Acts only when "rangWardOn" is exactly 1, and the flag is reset to 0 at the end of every
        // call, so each setting of the flag yields at most one showing.
        if (PlayerPrefs.HasKey("rangWardOn"))
        {
            if (PlayerPrefs.GetInt("rangWardOn") == 1)
            {
                if (!PlayerPrefs.HasKey("rangeNum"))
                {
                    // The first time, the counter is only created and no reward is shown.
                    PlayerPrefs.SetInt("rangeNum", 0);
                }
                else
                {
                    int rangenum = PlayerPrefs.GetInt("rangeNum");
                    if (rangenum < 9)
                    {
                        rangeWard.SetActive(true);
                        // This is the skin SkinTest2 frees once rangeNum reaches rangenum + 1; for
                        // example, rangenum 0 offers skin 27.
                        rangeWardImage.sprite = skins[rangenum + 27];
                    }
                }
                // The interstitial ad shows whenever the flag was 1, even if no reward panel
                // appeared.
                moneyAD.InsertAD();
            }
        }
        PlayerPrefs.SetInt("rangWardOn", 0);
    }

    //免费领取
    public void RangeWardGet(string i)
    {
        // Only the counter changes here; the lock images are updated by SkinTest2 on the next
        // Start.
        int rangenum = PlayerPrefs.GetInt("rangeNum");
        rangenum++;
        PlayerPrefs.SetInt("rangeNum", rangenum);
        rangeWard.SetActive(false);
        rangeQuitButton.SetActive(false);
    }

    //看广告领取
    public void RangeWardADGet()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call<string>("buy", new object[] { 14 });
    }

    //退出界面
    public void RangeWardQuit()
    {
        rangeWard.SetActive(false);
        rangeQuitButton.SetActive(false);
    }

    /// <summary>
    /// Only hides the close button and the native ad; modelIsOpen is untouched, so the panels stay
    /// in place until GameModelClose.
    /// </summary>
    public void closeModel()
    {
        setCloseModelBtn(false);
        moneyAD.NativeCloseAD();
    }

    public void setCloseModelBtn(bool active)
    {
        closeModelBtn.gameObject.SetActive(active);
    }

    public void closeSkin()
    {
        setCloseSkinBtn(false);
        moneyAD.NativeCloseAD();
    }

    public void setCloseSkinBtn(bool active)
    {
        closeSkinBtn.gameObject.SetActive(active);
    }
}
