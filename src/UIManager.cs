using System;
using System.Collections.Generic;
using UnityEngine;

// Opens and closes the UI panels under one root kept across scenes, and holds the back-key stack.
public class UIManager : Singleton<UIManager>
{
    public static UIManager Instance
    {
        get { return mInstance; }
    }

    // Full screens: sub-panels opened in their place (PanelWeapon...) go back to the last of these.
    private static readonly List<EnumUIType> screens = new List<EnumUIType>
    {
        EnumUIType.PanelMain, EnumUIType.PanelSelectAoteman, EnumUIType.PanelSelectPet, EnumUIType.PanelSelectChapter, EnumUIType.GamePanel
    };

    public List<Action> PanelAction = new List<Action>();
    public string beforePanelName = "";
    public GamePanel panelGame;

    private readonly Dictionary<EnumUIType, GameObject> panels = new Dictionary<EnumUIType, GameObject>();
    private Transform root;
    private string lastPanelName = "";

    // The top bar (gold, diamonds, energy, the shop) opens with these screens, lies over the screen and stays
    // under what opens over it; the other screens (main menu, battle) close it.
    private static readonly List<EnumUIType> topScreens = new List<EnumUIType>
    {
        EnumUIType.PanelSelectAoteman, EnumUIType.PanelSelectPet, EnumUIType.PanelSelectChapter
    };

    public void OpenUI(EnumUIType type)
    {
        if (type != EnumUIType.Top)
        {
            beforePanelName = lastPanelName;
            lastPanelName = type.ToString();
        }
        if (screens.Contains(type))
        {
            Singleton<Version>.mInstance.curUIType = type;
            if (topScreens.Contains(type))
            {
                OpenUI(EnumUIType.Top);
            }
            else
            {
                CloseUI(EnumUIType.Top);
            }
        }
        GameObject go = GetUIObject(type);
        if (go == null)
        {
            if (root == null)
            {
                root = new GameObject("UIRoot").transform;
                UnityEngine.Object.DontDestroyOnLoad(root.gameObject);
            }
            go = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UIPrefab/" + type), root);
            go.name = type.ToString();
            panels[type] = go;
        }
        else
        {
            // Brought to the top when already open; one made new keeps its place, under the panels that it opened as it was made.
            go.transform.SetAsLastSibling();
        }
        if (topScreens.Contains(type))
        {
            Transform top = GetUIObject(EnumUIType.Top).transform;
            int i = go.transform.GetSiblingIndex();
            top.SetSiblingIndex(top.GetSiblingIndex() < i ? i : i + 1);
        }
    }

    public void CloseUI(EnumUIType type)
    {
        GameObject go = GetUIObject(type);
        if (go != null)
        {
            go.SetActive(false);
            UnityEngine.Object.Destroy(go);
        }
        panels.Remove(type);
    }

    // The open top bar rewrites its counts after the wallet or the energy changed.
    public void ShowTopData()
    {
        GameObject top = GetUIObject(EnumUIType.Top);
        if (top != null)
        {
            top.GetComponent<TopCompent>().showTopData();
        }
    }

    public GameObject GetUIObject(EnumUIType type)
    {
        GameObject go;
        return panels.TryGetValue(type, out go) && go != null ? go : null;
    }
}
