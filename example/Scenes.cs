using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The menu and main scenes as the scene files would lay them out, at the start of a first visit.
/// Sprites are blank placeholders named for what they show.
/// </summary>
public static class Scenes
{
    public static readonly List<GameObject> laid = new List<GameObject>();
    public static BeginUI menu;
    public static GameObject player;
    public static Build[] buildings;

    /// <summary>Opens the app afresh and runs the menu's first second.</summary>
    public static void Open()
    {
        Engine.Reset();
        laid.Clear();
        Engine.scenes["menu"] = MenuScene;
        Engine.scenes["main"] = MainScene;
        SceneManager.LoadScene("menu");
        Engine.Run(1);
    }

    static GameObject Obj(string name, bool active = true)
    {
        var g = new GameObject(name);
        g.SetActive(active);
        laid.Add(g);
        return g;
    }

    static T Add<T>(string name, bool active = true) where T : Component, new() => Obj(name, active).AddComponent<T>();
    static T[] Many<T>(string name, int n, bool active = true) where T : Component, new() =>
        Enumerable.Range(0, n).Select(i => Add<T>(name + i, active)).ToArray();
    static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite(n)).ToArray();
    static Sprite[] Sprites(string name, int n) => Sprites(Enumerable.Range(0, n).Select(i => name + i).ToArray());

    static void MenuScene()
    {
        menu = Add<BeginUI>("BeginUI");
        menu.gameModel = Add<RectTransform>("gameModel");
        menu.gameModelButton = Obj("gameModelButton");
        menu.gameBeginButton = Obj("gameBeginButton");
        menu.skinButton = Obj("skinButton");
        // The mode cards wait at their off-screen places.
        menu.models = Many<RectTransform>("modeCard", 4);
        Vector3[] offScreen = { new Vector3(-1020, -100, 0), new Vector3(1000, 200, 0), new Vector3(1000, -400, 0), new Vector3(-1000, -678, 0) };
        for (int i = 0; i < 4; i++) menu.models[i].anchoredPosition3D = offScreen[i];
        menu.modelTextures = menu.models.Take(3).Select(m => m.gameObject.AddComponent<Image>()).ToArray();
        menu.modelSprites = Sprites("mode1", "mode1chosen", "mode2", "mode2chosen", "mode3", "mode3chosen");
        for (int i = 0; i < 3; i++) menu.modelTextures[i].sprite = menu.modelSprites[2 * i];
        menu.closeModelBtn = Add<Button>("closeModelBtn", false);

        menu.nameInput = Add<InputField>("nameInput");
        menu.inputConfirm = Obj("inputConfirm", false);

        menu.skinSystem = Obj("skinSystem", false);
        menu.skinScroll = menu.skinSystem.AddComponent<SkinScroll>();
        menu.skinScroll.scrollRect = menu.skinSystem.AddComponent<ScrollRect>();
        menu.skinScroll.count = 44;
        menu.skins = Sprites("skin", 44);
        menu.skinIntroduce = Add<SpriteRenderer>("skinIntroduce");
        menu.skinIntroduce.sprite = menu.skins[0];
        menu.skinImages = Many<Image>("skinImage", 44);
        for (int i = 0; i < 44; i++) menu.skinImages[i].sprite = menu.skins[i];
        menu.skinLockImages = Enumerable.Range(0, 44).Select(i => Obj("lock" + i)).ToArray();
        menu.closeSkinBtn = Add<Button>("closeSkinBtn", false);

        menu.carEatText = Add<Text>("carEatText");
        menu.humanEatText = Add<Text>("humanEatText");
        menu.houseEatText = Add<Text>("houseEatText");
        menu.enemyEatText = Add<Text>("enemyEatText");
        menu.maxLevelText = Add<Text>("maxLevelText");
        menu.twoFiveButton = Obj("buySkin25Button");
        menu.twoSixButton = Obj("buySkin26Button");
        menu.twoSevenButton = Obj("buySkin27Button");

        menu.qianDaoSys = Obj("signInPanel", false);
        menu.unLockImages = Enumerable.Range(0, 7).Select(i => Obj("signInMark" + i, false)).ToArray();
        menu.dayImages = Sprites("day", 7);
        menu.todayImage = menu.qianDaoSys.AddComponent<Image>();
        menu.todayImage.sprite = menu.dayImages[0];

        menu.levelImages = Sprites("level", 12);
        menu.levelTexture = Add<Image>("levelIcon");
        menu.levelSlider = Add<Slider>("levelSlider");
        menu.levelText = Add<Text>("levelText");

        menu.timeGift = Obj("timeGiftPanel", false);
        menu.timeDowns = Obj("timeDowns");
        menu.timeGiftButton = Obj("timeGiftButton");
        menu.timeGiftButton.AddComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        menu.timeGiftButton.AddComponent<Button>().enabled = false;
        menu.timeDownText = menu.timeDowns.AddComponent<Text>();
        menu.timeDown = Add<TimeDown>("TimeDown");
        menu.timeDownTextures = Sprites("gift", 7);
        menu.timeDownImage = Add<Image>("timeGiftIcon");

        menu.moneyAD = Add<MoneyAD>("MoneyAD");

        menu.rangeWard = Obj("rangeWard", false);
        menu.rangeWardImage = menu.rangeWard.AddComponent<Image>();
        menu.rangeQuitButton = Obj("rangeQuitButton", false);
    }

    static void MainScene()
    {
        var cam = Add<Camera>("Main Camera");
        cam.transform.position = new Vector3(0, 16.72f, -11.7f);
        cam.transform.rotation = Quaternion.Euler(55, 0, 0);
        player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        var follow = cam.gameObject.AddComponent<CameraFollow>();
        follow.cam = cam;
        follow.player = player;
        follow.playControl = player.AddComponent<PlayControl>();
        buildings = Many<Build>("building", 3);
        for (int i = 0; i < 3; i++)
        {
            buildings[i].transform.position = new Vector3(10 - 10 * i, 0, 10 + 5 * i);
            buildings[i].transform.localScale = new Vector3(2, 4 + i, 2);
            buildings[i].transform.rotation = Quaternion.Euler(0, 30 * i, 0);
        }
    }
}
