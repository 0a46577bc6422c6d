// The tests' one shared helper: a fresh first scene, panels opened through UIManager, taps, keys
// and frames through the engine stand-in's loop.
using System;
using System.Reflection;
using LSDK;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    // A fresh engine and the first scene; with start, GameManager too, which opens the main menu.
    public static void NewScene(bool start = false)
    {
        Host.Reset();
        PlayerManager.Instance = null; // kept by the last level's "Data" scene, which Reset destroyed
        ShowGiftBox.self = new ShowGiftBox(); // a new session offers the bundles again
        LPayCenter.SetAnswerForTest(PayResultCode.Failed);
        foreach (Type t in new[] { typeof(Singleton<UIManager>), typeof(Singleton<Version>) })
        {
            t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        FirstScene.Build(start);
        Host.Frame();
    }

    public static DataManager Data => DataManager.Instance;

    public static T Open<T>(EnumUIType type, int frames = 1) where T : Component
    {
        UIManager.Instance.OpenUI(type);
        Host.Frames(frames);
        return Panel<T>(type);
    }

    public static T Panel<T>(EnumUIType type) where T : Component
    {
        GameObject go = UIManager.Instance.GetUIObject(type);
        return go == null ? null : go.GetComponent<T>();
    }

    public static bool IsOpen(EnumUIType type) => UIManager.Instance.GetUIObject(type) != null;

    public static void Tap(Component c, int frames = 1) => Tap(c.gameObject, frames);

    public static void Tap(GameObject go, int frames = 1)
    {
        Host.SetInput(null, new[] { go });
        Host.Frames(frames);
    }

    public static void Key(KeyCode key)
    {
        Host.SetInput(new[] { key }, null);
        Host.Frame();
    }

    public static int Count(ItemIdEnum id) => Payment.Instance.GetItem(id).Count;

    public static void Set(ItemIdEnum id, int count) => Payment.Instance.AddItem(id, count - Count(id));
}
