using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing a player does, through the example's scenes, then the rules they rest on.</summary>
public class PlayTests
{
    readonly StringWriter log = new StringWriter();
    static BeginUI ui => Scenes.menu;

    public PlayTests()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
    }

    // A tap on a button, or with a value the Android activity's answer, as UnitySendMessage sends it.
    static void Tap(string method, string value = null) => ui.gameObject.SendMessage(method, value);
    static int[] Free() => Enumerable.Range(0, 44).Where(i => !ui.skinLockImages[i].activeSelf).ToArray();
    static int[] Range(params (int from, int to)[] spans) => spans.SelectMany(s => Enumerable.Range(s.from, s.to - s.from + 1)).ToArray();

    static void Play(string mode)
    {
        Scenes.Open();
        Tap(mode);
        Engine.Run(1);
    }

    [Fact]
    public void MenuStartSeedsAFirstVisit()
    {
        PlayerPrefs.SetString("GameMode", "mode3_sudu");
        Scenes.Open();
        Assert.Equal("mode1_jingdian", PlayerPrefs.GetString("GameMode"));
        Assert.Equal("高手留个名吧", PlayerPrefs.GetString("playName"));
        Assert.All(new[] { "carEatNum", "humanEatNum", "houseEatNum", "enemyEatNum", "maxLevelNum", "levelnum", "timedownnum" },
            key => Assert.Equal("0", PlayerPrefs.GetString(key)));
        Assert.Equal(new[] { "0/20", "0/50", "0/50", "0/100", "0/10" },
            new[] { ui.carEatText, ui.humanEatText, ui.houseEatText, ui.enemyEatText, ui.maxLevelText }.Select(t => t.text));
        Assert.Equal("level0", ui.levelTexture.sprite.name);
        Assert.Equal("04:59", ui.timeDownText.text);
        Assert.True(ui.qianDaoSys.activeSelf);
        Assert.Equal(Range((0, 6)), Free());
        Assert.Contains("banner ad", log.ToString());
    }

    [Fact]
    public void ModePanelSlidesTheCardsInAndOut()
    {
        Scenes.Open();
        Tap("GameModelOpen");
        Engine.Run(1);
        Assert.True((ui.models[0].anchoredPosition3D - new Vector3(-130, -100, 0)).magnitude < 10);
        Assert.False(ui.gameModelButton.activeSelf || ui.gameBeginButton.activeSelf || ui.nameInput.gameObject.activeSelf);
        Assert.True(ui.closeModelBtn.gameObject.activeSelf);
        Assert.Contains("native ad shown", log.ToString());

        Tap("GameModelClose");
        Tap("closeModel");
        Engine.Run(1);
        Assert.True((ui.models[0].anchoredPosition3D - new Vector3(-1020, -100, 0)).magnitude < 10);
        Assert.True(ui.gameModelButton.activeSelf && ui.nameInput.gameObject.activeSelf);
        Assert.False(ui.closeModelBtn.gameObject.activeSelf);
        Assert.Contains("native ad closed", log.ToString());
    }

    [Fact]
    public void ModeChoiceStartsTheGame()
    {
        Scenes.Open();
        ui.nameInput.text = "Tom";
        Tap("ModelChooseTwo");
        Engine.Run(1);
        Assert.Equal("mode2_qiusheng", PlayerPrefs.GetString("GameMode"));
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal("Tom", PlayerPrefs.GetString("playName"));
    }

    [Fact]
    public void NameIsSavedOnConfirmUnlessEmpty()
    {
        PlayerPrefs.SetString("playName", "Ann");
        Scenes.Open();
        Assert.Equal("Ann", ui.nameInput.text);
        ui.nameInput.text = "";
        Tap("NameInputConfirm");
        Assert.Equal("Ann", PlayerPrefs.GetString("playName"));
        Assert.False(ui.inputConfirm.activeSelf);

        ui.nameInput.text = "Bob";
        Tap("NameInputConfirm");
        Assert.Equal("Bob", PlayerPrefs.GetString("playName"));
        Assert.True(ui.inputConfirm.activeSelf);
        Engine.Run(1.1f);
        Assert.False(ui.inputConfirm.activeSelf);
    }

    [Fact]
    public void CentredSkinIsChosenOnlyWhenOwned()
    {
        PlayerPrefs.SetInt("fiveStarGet", 1);
        Scenes.Open();
        Tap("SkinSystemOpen");
        ui.skinScroll.scrollRect.horizontalNormalizedPosition = 36 / 43f;
        Engine.Run(1);
        Tap("SkinChoose");
        Assert.Equal(36, PlayerPrefs.GetInt("SkinChooseNum"));
        Assert.Equal("skin36", ui.skinIntroduce.sprite.name);
        Assert.False(ui.skinSystem.activeSelf);

        Tap("SkinSystemOpen");
        Assert.Equal(new Color(1, 1, 1), ui.skinImages[36].color);
        Assert.Equal(0.3f, ui.skinImages[0].color.a);
        ui.skinScroll.scrollRect.horizontalNormalizedPosition = 20 / 43f;
        Engine.Run(1);
        Tap("SkinChoose");
        Assert.Equal(36, PlayerPrefs.GetInt("SkinChooseNum"));
        Assert.Equal("skin36", ui.skinIntroduce.sprite.name);
        Assert.Contains("interstitial", log.ToString());
    }

    [Fact]
    public void ProgressUnlocksSkins()
    {
        foreach (var (key, value) in new[] { ("carEatNum", 25), ("humanEatNum", 50), ("houseEatNum", 49), ("maxLevelNum", 5),
            ("levelnum", 300), ("rangeNum", 3), ("fiveStarGet", 1), ("timedowngetnum", 2) })
            PlayerPrefs.SetInt(key, value);
        Scenes.Open();
        Assert.Equal(new[] { "20/20", "50/50", "49/50", "5/10" },
            new[] { ui.carEatText, ui.humanEatText, ui.houseEatText, ui.maxLevelText }.Select(t => t.text));
        Assert.Equal(Range((0, 6), (14, 15), (18, 19), (21, 22), (27, 29), (36, 38)), Free());
    }

    [Fact]
    public void BoughtSkinStaysUnlocked()
    {
        Scenes.Open();
        Tap("Num25OneUnlock", "");
        Assert.Contains(24, Free());
        Assert.False(ui.twoFiveButton.activeSelf);
        Scenes.Open();
        Assert.Equal(Range((0, 6), (24, 24)), Free());
        Assert.False(ui.twoFiveButton.activeSelf);
        Assert.True(ui.twoSixButton.activeSelf);
    }

    [Fact]
    public void SignInShowsOnANewDayAndClaimUnlocksTheDaysSkin()
    {
        string yesterday = DateTime.Now.AddDays(-1).ToShortDateString();
        PlayerPrefs.SetInt("qiandaonum", 2);
        PlayerPrefs.SetString("qiandaotime", yesterday);
        Scenes.Open();
        Assert.True(ui.qianDaoSys.activeSelf);
        Assert.Equal(new[] { true, true, true, false }, ui.unLockImages.Take(4).Select(m => m.activeSelf));
        Assert.Equal("day3", ui.todayImage.sprite.name);
        Tap("QianDaoQuit");
        Assert.False(ui.qianDaoSys.activeSelf);

        Tap("QianDaoQueren", "");
        Assert.Equal(3, PlayerPrefs.GetInt("qiandaonum"));
        Assert.Equal(Range((0, 10)), Free());

        Scenes.Open();
        Assert.False(ui.qianDaoSys.activeSelf);
        PlayerPrefs.SetInt("qiandaonum", 6);
        PlayerPrefs.SetString("qiandaotime", yesterday);
        Scenes.Open();
        Assert.False(ui.qianDaoSys.activeSelf);
    }

    [Fact]
    public void LevelShowsProgressToTheNextThreshold()
    {
        PlayerPrefs.SetInt("levelnum", 95);
        Scenes.Open();
        Assert.Equal("level3", ui.levelTexture.sprite.name);
        Assert.Equal("95/140", ui.levelText.text);
        Assert.Equal(95 / 140f, ui.levelSlider.value);

        PlayerPrefs.SetInt("levelnum", 800);
        Scenes.Open();
        Assert.Equal("level11", ui.levelTexture.sprite.name);
        Assert.Equal("最高级！", ui.levelText.text);
    }

    [Fact]
    public void TimedGiftCountsDownAcrossVisitsAndScenes()
    {
        Scenes.Open();
        Tap("TimeGiftOpen");
        Assert.True(ui.timeGift.activeSelf);
        Tap("TimeGiftClose");
        Engine.Run(300);
        Assert.Equal(1, PlayerPrefs.GetInt("timedownnum"));
        Assert.Equal(0, PlayerPrefs.GetFloat("remaintime"));
        Assert.Equal(new Color(1, 1, 1), ui.timeGiftButton.GetComponent<Image>().color);

        Scenes.Open();
        Assert.True(ui.timeGiftButton.GetComponent<Button>().enabled);
        Assert.Equal("gift0", ui.timeDownImage.sprite.name);
        Tap("TimeDownGiftGet", "");
        Assert.Equal(Range((0, 6), (37, 37)), Free());
        Assert.Equal("gift1", ui.timeDownImage.sprite.name);
        Assert.False(ui.timeGiftButton.GetComponent<Button>().enabled);

        // The countdown goes on during a game and in the menu loaded again.
        TimeDown timeDown = TimeDown.Instance;
        Tap("ModelChooseOne");
        Engine.Run(100);
        SceneManager.LoadScene("menu");
        Engine.Run(1);
        Assert.Same(timeDown, TimeDown.Instance);
        Assert.InRange(timeDown.time, 198.5, 199.5);

        Scenes.Open();
        Assert.InRange(TimeDown.Instance.time, 197.5, 198.5);
        PlayerPrefs.SetInt("timedownnum", 8);
        Scenes.Open();
        Assert.False(ui.timeDowns.activeSelf);

        // The seventh gift claimed: the menu loaded again keeps the widget hidden and starts no round.
        PlayerPrefs.SetInt("timedownnum", 7);
        PlayerPrefs.SetFloat("remaintime", 0);
        Tap("TimeDownGiftGet", "");
        Scenes.Open();
        Assert.False(ui.timeDowns.activeSelf);
        Assert.False(TimeDown.Instance.canBegin);
    }

    [Fact]
    public void RandomRewardIsOfferedOnceWhenSwitchedOn()
    {
        PlayerPrefs.SetInt("rangWardOn", 1);
        Scenes.Open();
        Assert.Equal(0, PlayerPrefs.GetInt("rangeNum"));
        Assert.False(ui.rangeWard.activeSelf);

        PlayerPrefs.SetInt("rangeNum", 2);
        PlayerPrefs.SetInt("rangWardOn", 1);
        Scenes.Open();
        Assert.True(ui.rangeWard.activeSelf);
        Assert.Equal("skin29", ui.rangeWardImage.sprite.name);
        Assert.Contains("interstitial", log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("rangWardOn"));
        Tap("RangeWardQuit");
        Assert.False(ui.rangeWard.activeSelf);
        Tap("RangeWardGet", "");
        Assert.Equal(3, PlayerPrefs.GetInt("rangeNum"));

        PlayerPrefs.SetInt("rangWardOn", 1);
        PlayerPrefs.SetInt("ADOnOff", 1);
        Scenes.Open();
        Assert.False(ui.rangeWard.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("rangWardOn"));
    }

    [Fact]
    public void SkinPreviewSpins()
    {
        Scenes.Open();
        float before = ui.skinIntroduce.transform.eulerAngles.z;
        Engine.Run(1);
        Assert.InRange(ui.skinIntroduce.transform.eulerAngles.z - before, 99, 101);
    }

    [Fact]
    public void FallenBuildingComesBackExceptInSpeedMode()
    {
        Play("ModelChooseOne");
        Transform building = Scenes.buildings[1].transform;
        Vector3 position = building.position, scale = building.localScale, angles = building.eulerAngles;
        building.position = new Vector3(0, -5, 15);
        building.localScale = new Vector3(1, 1, 1);
        building.rotation = Quaternion.Euler(90, 0, 0);
        Engine.Run(39);
        Assert.True(building.position.y < 0);
        Engine.Run(21);
        Assert.True(building.position == position && building.localScale == scale && building.eulerAngles == angles);

        Play("ModelChooseThree");
        building = Scenes.buildings[1].transform;
        building.position = new Vector3(0, -5, 15);
        building.rotation = Quaternion.Euler(90, 0, 0);
        building.gameObject.SendMessage("OnTriggerExit", new GameObject("rock").AddComponent<Collider>());
        Assert.False(building.eulerAngles == angles);
        building.gameObject.SendMessage("OnTriggerExit", Scenes.player.GetComponent<Collider>());
        Engine.Run(60);
        Assert.Equal(-5, building.position.y);
        Assert.True(building.eulerAngles == angles);
    }

    [Fact]
    public void CameraFollowsThePlayerAndPullsBackAsItGrows()
    {
        Play("ModelChooseOne");
        Transform cam = Scenes.laid.First(g => g != null && g.GetComponent<Camera>() != null).transform;
        Vector3 angles = cam.eulerAngles, offset = cam.position - Scenes.player.transform.position;
        Scenes.player.transform.position = new Vector3(5, 0, 5);
        Scenes.player.GetComponent<PlayControl>().scalelevel = 2;
        Engine.Run(3);
        Assert.True((cam.position - (offset.normalized * (offset.magnitude + 12) + new Vector3(5, 0, 5))).magnitude < 0.01f);
        Assert.True(cam.eulerAngles == angles);
    }

    [Fact]
    public void ActivityRequestsAnswerUnpaid()
    {
        Scenes.Open();
        Tap("QiandaoAD");
        Tap("TimeDownAD");
        Tap("RangeWardADGet");
        foreach (int code in new[] { 9, 10, 14 })
            Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.buy(" + code + "): unpaid", log.ToString());
        Engine.Run(1);
        Assert.False(PlayerPrefs.HasKey("qiandaonum") || PlayerPrefs.HasKey("timedowngetnum") || PlayerPrefs.HasKey("rangeNum"));
        Assert.Equal(Range((0, 6)), Free());
    }
}
