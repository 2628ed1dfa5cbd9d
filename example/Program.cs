using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: sets the saved game from KEY=VALUE, loads the menu, runs a second of frames
/// after each step, and prints what a player would see.
/// </summary>
public static class Program
{
    // Only the Android activity's paid answer writes these, and it answers unpaid here.
    static readonly string[] paidKeys = { "25", "26", "27", "qiandaonum", "timedowngetnum" };
    static readonly string[] paidAnswers = { "QianDaoQueren", "TimeDownGiftGet", "Num25OneUnlock", "Num26OneUnlock", "Num27OneUnlock" };
    // Every key the game reads or writes.
    static readonly string[] keys = { "GameMode", "playName", "SkinChooseNum", "carEatNum", "humanEatNum", "houseEatNum",
        "enemyEatNum", "maxLevelNum", "levelnum", "25", "26", "27", "rangeNum", "rangWardOn", "ADOnOff", "fiveStarGet",
        "qiandaonum", "qiandaotime", "timedownnum", "timedowngetnum", "remaintime" };

    public static void Main(string[] args)
    {
        foreach (var pair in args.TakeWhile(a => a.Contains('=')).Select(a => a.Split('=', 2)))
        {
            if (paidKeys.Contains(pair[0])) Console.WriteLine(pair[0] + ": refused, only a paid answer writes it");
            else if (int.TryParse(pair[1], out int i)) PlayerPrefs.SetInt(pair[0], i);
            else if (float.TryParse(pair[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) PlayerPrefs.SetFloat(pair[0], f);
            else PlayerPrefs.SetString(pair[0], pair[1]);
        }
        Scenes.Open();
        foreach (string step in args.SkipWhile(a => a.Contains('=')))
        {
            string[] parts = step.Split(':', 2);
            Step(parts[0], parts.Length > 1 ? parts[1] : "");
            Engine.Run(1);
        }
        Print();
    }

    static void Step(string word, string arg)
    {
        bool inMain = SceneManager.GetActiveScene().name == "main";
        float[] n = arg.Split(',').Select(a => float.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0).ToArray();
        Transform fallen = inMain ? Scenes.buildings[0].transform : null;
        if (word == "wait") Engine.Run(n[0]);
        else if (word == "type") Scenes.menu.nameInput.text = arg;
        else if (word == "skin") Scenes.menu.skinScroll.scrollRect.horizontalNormalizedPosition = n[0] / (Scenes.menu.skinScroll.count - 1);
        else if (inMain && word == "move") Scenes.player.transform.position = new Vector3(n[0], 0, n[1]);
        else if (inMain && word == "grow") Scenes.player.GetComponent<PlayControl>().scalelevel = (int)n[0];
        else if (inMain && word == "sink")
        {
            // What the physics does when the player swallows a building: it tips over and falls.
            fallen.position = new Vector3(fallen.position.x, -5, fallen.position.z);
            fallen.rotation = Quaternion.Euler(90, 0, 0);
        }
        else if (inMain && word == "leave") fallen.gameObject.SendMessage("OnTriggerExit", Scenes.player.GetComponent<Collider>());
        else if (paidAnswers.Contains(word)) Console.WriteLine(word + ": refused, only the Android activity's paid answer sends it");
        else if (inMain) Console.WriteLine(word + ": no such button in main");
        // A tap on the button wired to that method.
        else Scenes.menu.gameObject.SendMessage(word, word == "RangeWardGet" ? "" : null);
    }

    static void Print()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (var g in Scenes.laid.Where(g => g != null && g.activeSelf && !g.name.StartsWith("lock")
            && (Scenes.menu.skinSystem.activeSelf || !g.name.StartsWith("skinImage"))))
        {
            var image = g.GetComponent<Image>();
            string shown = g.GetComponent<Build>() != null || g.GetComponent<Camera>() != null
                ? " at " + g.transform.position + " turned " + g.transform.eulerAngles : "";
            shown += g.GetComponent<Text>() is Text t ? " \"" + t.text + "\"" : "";
            shown += g.GetComponent<InputField>() is InputField f ? " \"" + f.text + "\"" : "";
            shown += g.GetComponent<Slider>() is Slider s ? " " + s.value.ToString("0.00", CultureInfo.InvariantCulture) : "";
            shown += image != null ? (image.sprite != null ? " " + image.sprite.name : "") + (image.color.a < 1 ? " faded" : "") + (image.color.r < 1 ? " grey" : "") : "";
            shown += g.GetComponent<SpriteRenderer>() is SpriteRenderer r ? " " + r.sprite.name : "";
            Console.WriteLine(g.name + shown);
        }
        if (Scenes.menu != null)
            Console.WriteLine("locked skins: " + string.Join(" ", Enumerable.Range(0, 44).Where(i => Scenes.menu.skinLockImages[i].activeSelf)));
        foreach (string key in keys.Where(PlayerPrefs.HasKey)) Console.WriteLine(key + " = " + PlayerPrefs.GetString(key));
    }
}
