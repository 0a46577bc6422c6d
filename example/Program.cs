// The start: does the engine's part (the first scene, frames, taps and keys) and prints what the
// screen shows: the open panels, their texts and their buttons.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class FirstScene
{
    // Companions that the game's prefabs carry beside their panel (the button routers).
    static readonly (string prefab, Type companion)[] companions =
    {
        ("PanelMain", typeof(BtnControlMain)),
        ("PanelSelectAoteman", typeof(BtnControlSelectAoteman)),
        ("PanelSelectPet", typeof(BtnControlSelectPet)),
        ("PanelSelectChapter", typeof(BtnControlSelectChapter)),
        ("PanelChapterGoal", typeof(BtnControlChapterGoal)),
        ("PanelParadiseLost", typeof(BtnControlParadiseLost)),
        ("PanelChapterGoal/player_0/model", typeof(Animator)), ("PanelChapterGoal/player_0/model/effect", typeof(ParticleSystem)),
        ("PanelChapterGoal/player_1/model", typeof(Animator)), ("PanelChapterGoal/player_1/model/effect", typeof(ParticleSystem)),
        ("PanelChapterGoal/player_2/model", typeof(Animator)), ("PanelChapterGoal/player_2/model/effect", typeof(ParticleSystem)),
        ("PanelChapterGoal/player_3/model", typeof(Animator)), ("PanelChapterGoal/player_3/model/effect", typeof(ParticleSystem)),
        ("PanelChapterGoal/player_4/model", typeof(Animator)), ("PanelChapterGoal/player_4/model/effect", typeof(ParticleSystem)),
        ("PanelChapterGoal/star_0/star0/on", typeof(Image)), ("PanelChapterGoal/star_0/star0/off", typeof(Image)), ("PanelChapterGoal/star_0/star1/on", typeof(Image)), ("PanelChapterGoal/star_0/star1/off", typeof(Image)), ("PanelChapterGoal/star_0/star2/on", typeof(Image)), ("PanelChapterGoal/star_0/star2/off", typeof(Image)),
        ("PanelChapterGoal/star_1/star0/on", typeof(Image)), ("PanelChapterGoal/star_1/star0/off", typeof(Image)), ("PanelChapterGoal/star_1/star1/on", typeof(Image)), ("PanelChapterGoal/star_1/star1/off", typeof(Image)), ("PanelChapterGoal/star_1/star2/on", typeof(Image)), ("PanelChapterGoal/star_1/star2/off", typeof(Image)),
        ("PanelChapterGoal/star_2/star0/on", typeof(Image)), ("PanelChapterGoal/star_2/star0/off", typeof(Image)), ("PanelChapterGoal/star_2/star1/on", typeof(Image)), ("PanelChapterGoal/star_2/star1/off", typeof(Image)), ("PanelChapterGoal/star_2/star2/on", typeof(Image)), ("PanelChapterGoal/star_2/star2/off", typeof(Image)),
        ("PanelChapterGoal/star_3/star0/on", typeof(Image)), ("PanelChapterGoal/star_3/star0/off", typeof(Image)), ("PanelChapterGoal/star_3/star1/on", typeof(Image)), ("PanelChapterGoal/star_3/star1/off", typeof(Image)), ("PanelChapterGoal/star_3/star2/on", typeof(Image)), ("PanelChapterGoal/star_3/star2/off", typeof(Image)),
        ("PanelChapterGoal/star_4/star0/on", typeof(Image)), ("PanelChapterGoal/star_4/star0/off", typeof(Image)), ("PanelChapterGoal/star_4/star1/on", typeof(Image)), ("PanelChapterGoal/star_4/star1/off", typeof(Image)), ("PanelChapterGoal/star_4/star2/on", typeof(Image)), ("PanelChapterGoal/star_4/star2/off", typeof(Image)),
        ("PanelParadiseLost/imgBg_0", typeof(CanvasGroup)), ("PanelParadiseLost/imgBg_1", typeof(CanvasGroup)), ("PanelParadiseLost/imgBg_2", typeof(CanvasGroup)), ("PanelParadiseLost/imgBg_3", typeof(CanvasGroup)), ("PanelParadiseLost/imgBg_4", typeof(CanvasGroup)),
        ("PanelTanChu/gObjPopUp_0", typeof(PanelSweep)),
        ("PanelPetUpdate2", typeof(BtnControlPetUpdate2)),
        ("GamePanel", typeof(BtnControlGame)),
        ("PanelAotemanUpdate2", typeof(PanelOfUpdate)),
        ("PanelMain/obj_Others", typeof(Canvas)),
        ("DataManager/upTips", typeof(UiTips)),
        ("DataManager/showWordTips", typeof(ShowWordTips)),
        ("PanelTutorial", typeof(PanelTip)), ("PanelTutorial/bg", typeof(Image)),
        ("PanelDialog/player_0/model", typeof(Animator)), ("PanelDialog/player_1/model", typeof(Animator)), ("PanelDialog/player_2/model", typeof(Animator)),
        ("PanelDialog/player_3/model", typeof(Animator)), ("PanelDialog/player_4/model", typeof(Animator)),
        ("DataManager/tipObj", typeof(Text)),
        ("PanelSevenLogin", typeof(PanelSevenDayBack)),
        ("Top", typeof(TopCompent)),
        ("DataManager/showWordTips", typeof(CanvasGroup)),
        ("PanelSelectPet/points_0/off", typeof(Image)), ("PanelSelectPet/points_0/on", typeof(Image)),
        ("PanelSelectPet/points_1/off", typeof(Image)), ("PanelSelectPet/points_1/on", typeof(Image)),
        ("PanelSelectPet/points_2/off", typeof(Image)), ("PanelSelectPet/points_2/on", typeof(Image)),
        ("PanelSelectPet/points_3/off", typeof(Image)), ("PanelSelectPet/points_3/on", typeof(Image)),
        ("PanelSelectPet/points_4/off", typeof(Image)), ("PanelSelectPet/points_4/on", typeof(Image)),
        ("PanelSelectPet/points2_0/off", typeof(Image)), ("PanelSelectPet/points2_0/on", typeof(Image)),
        ("PanelSelectPet/points2_1/off", typeof(Image)), ("PanelSelectPet/points2_1/on", typeof(Image)),
        ("PanelSelectPet/points2_2/off", typeof(Image)), ("PanelSelectPet/points2_2/on", typeof(Image)),
        ("PanelSelectPet/points2_3/off", typeof(Image)), ("PanelSelectPet/points2_3/on", typeof(Image)),
        ("PanelSelectPet/points2_4/off", typeof(Image)), ("PanelSelectPet/points2_4/on", typeof(Image)),
    };

    // Builds the first scene's objects, each from its prefab; GameManager (left out when start is false) opens the first panels.
    public static void Build(bool start = true)
    {
        foreach (var c in companions)
        {
            Host.AddToPrefab(c.prefab, c.companion);
        }
        for (int i = 0; i < 5; i++)
        {
            Host.AddToPrefab("SelectManager/role_" + i, typeof(UIRole));
            Host.AddToPrefab("SelectManager/pet_" + i, typeof(UIRole));
        }
        Resources.Load<SoundManager>("SoundManager").beAllSoundPlay = true; // as the prefab holds it: the sound starts on
        foreach (var name in new[] { "DataManager", "UIStart", "SoundManager", "SelectManager", "GameManager" }.Take(start ? 5 : 4))
        {
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name)).name = name;
        }
    }

    // The open panels with their visible texts and tappable objects.
    public static string Screen()
    {
        var sb = new StringBuilder();
        GameObject root = Host.Find("UIRoot");
        if (root == null)
        {
            return "(no panel open)\n";
        }
        foreach (Transform panel in root.transform)
        {
            if (!panel.gameObject.activeInHierarchy)
            {
                continue;
            }
            sb.AppendLine("[" + panel.name.Replace("(Clone)", "").Trim() + "]");
            foreach (var text in panel.GetComponentsInChildren<Text>(false).Where(t => !string.IsNullOrEmpty(t.text)))
            {
                sb.AppendLine("  " + text.name + ": " + text.text);
            }
            var taps = panel.GetComponentsInChildren<EventTriggerListener>(false).Select(l => l.name).ToArray();
            if (taps.Length > 0)
            {
                sb.AppendLine("  buttons: " + string.Join(" ", taps));
            }
        }
        return sb.ToString();
    }
}

public static class Program
{
    public static void Main()
    {
        FirstScene.Build();
        Host.Seconds(5);
        Console.Write(FirstScene.Screen());
        string line;
        while (!Host.QuitRequested && (line = Prompt()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "quit":
                    return;
                case "tap":
                    GameObject target = Host.Find(arg);
                    if (target == null)
                    {
                        Console.WriteLine("no object named " + arg);
                        continue;
                    }
                    Host.SetInput(null, new[] { target });
                    Host.Seconds(2);
                    break;
                case "key":
                    Host.SetInput(new[] { (KeyCode)Enum.Parse(typeof(KeyCode), arg) }, null);
                    Host.Seconds(2);
                    break;
                case "frames":
                    Host.Frames(int.Parse(arg));
                    break;
                case "print":
                    break;
                default:
                    Console.WriteLine("commands: tap NAME, key KEY, frames N, print, quit");
                    continue;
            }
            Console.Write(FirstScene.Screen());
        }
        if (Host.QuitRequested)
        {
            Console.WriteLine("(the game quit)");
        }
    }

    static string Prompt()
    {
        Console.Write("> ");
        return Console.ReadLine();
    }
}
