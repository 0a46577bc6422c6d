using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using LitJson;
using UnityEngine;

/// <summary>
/// The player's save (heroes, pets, hallows, progress, flags and the wallet, kept as JSON in
/// PlayerPrefs "SaveData"), the daily video counters, combat power, item grants, reward popups,
/// tutorial hints and the advert calls. Lives in the first scene and is kept across scenes.
/// </summary>
public class DataManager : MonoBehaviour
{
    public enum NowPage { Skill = 2 }
    public enum PanelGetNewSort { Pet = 2 }
    public enum PanelGiftSort { VIP = 6 }

    public static DataManager Instance;
    // Combat power of each hero with its weapon, skills and the current pet; GetPower fills it.
    public static int[] fighterPower = new int[5];

    // Scene references.
    public Pool UIPool;
    public GameObject upTips;
    public PanelShowTips panelShowTips;
    public RoleSkillSprite[] playerSkillSprite;
    public FingerTip fingerTip;
    public AudioClip[] hitAcs;

    // The save.
    public SavePlayer[] _savePlayers;
    public SavePet[] _savePets;
    public SaveHallow[] _saveHallows;
    public int savePassChapterI = -1;
    public int[] chapterStars = new int[30];
    public bool[] receiveBox = new bool[6];
    public int controlKind;
    public bool isPassStartCG, isBeBite, isBeSwallow, isTeachLevelUp, isOpenChapter4, isNoDead = true;
    public bool hasCharge, isVipby, isVipzz, isBuyOnePercent, isBuyQuanJueSeLiBao, isAllPetBuy;

    // The session.
    public int curPlayerI, curPetI, lastSelectRole, lastSelectPet;
    public int selectChapterI = -1, selectPlanetI, curSelectPlane;
    public bool hadPassChapter, isShowOnLine;

    // Daily video counters, kept in PlayerPrefs under their own names and reset each day.
    public int curJinBiTanChuangVideoShowCnt, curZuanShiTanChuangVideoShowCnt, curFragmentTanChuangVideoShowCnt;
    public int curShopJinBiVideoCnt, curShopZuanShiVideoCnt, curAppointPanelShowCnt;

    // Settings of this build.
    public int ChapterMaxNum = 29;
    public int JinBiTanChuangVideoShowCntConfig = 5, ZuanShiTanChuangVideoShowCntConfig = 5, FragmentTanChuangVideoShowCntConfig = 5;
    public int ShopVideoShowCntConfig = 3, appointVideoCntConfig = 3;
    public bool isShowSecondPopup = true, isShopShowOnePercent = true;
    public bool isTwoRoleChoose, isThreePetChoose, isCanChapterBuy, isCGGift, isHideMonth, isjsGiftShowNewImage;
    public bool ShowBtUI, IsSpecialUser, isStopEnterMobileBack;

    // Rewards of the paid packs: 0 silver VIP, 1 gold VIP, 2 all heroes, 3 all pets, 4 first charge,
    // 5 one-cent pack, 6 the hero-1 pack.
    public List<itemGet>[] giftDataConfig;

    public Action monthDel, monthDelForGold, monthDelForDiamond;

    private static readonly string[] SavedFields =
    {
        "_savePlayers", "_savePets", "_saveHallows", "savePassChapterI", "chapterStars", "receiveBox", "controlKind",
        "isPassStartCG", "isBeBite", "isBeSwallow", "isTeachLevelUp", "isOpenChapter4", "isNoDead",
        "hasCharge", "isVipby", "isVipzz", "isBuyOnePercent", "isBuyQuanJueSeLiBao", "isAllPetBuy",
    };
    private static readonly string[] VideoCounters =
    {
        "curJinBiTanChuangVideoShowCnt", "curZuanShiTanChuangVideoShowCnt", "curFragmentTanChuangVideoShowCnt",
        "curShopJinBiVideoCnt", "curShopZuanShiVideoCnt", "curAppointPanelShowCnt",
    };
    // Pets 1 and 2 unlock for diamonds after passing levels 5 and 10; the others are bought.
    private static readonly PetUnlockCondition[] petUnlocks =
    {
        null, new PetUnlockCondition { unlockLevel = 5, unlockDiamondNum = 500 },
        new PetUnlockCondition { unlockLevel = 10, unlockDiamondNum = 800 }, null, null,
    };

    private FingerTip curFinger;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        NewSave();
        LoadSaveData();
        bool newDay = PlayerPrefs.GetInt("VideoCntDay") != DateTime.Now.DayOfYear;
        PlayerPrefs.SetInt("VideoCntDay", DateTime.Now.DayOfYear);
        foreach (string key in VideoCounters)
        {
            if (newDay)
            {
                PlayerPrefs.SetInt(key, 0);
            }
            GetType().GetField(key).SetValue(this, PlayerPrefs.GetInt(key));
        }
        giftDataConfig = new List<itemGet>[]
        {
            Gift(ItemIdEnum.ZuanShi, 300, ItemIdEnum.JinBi, 20000),
            Gift(ItemIdEnum.ZuanShi, 1000, ItemIdEnum.JinBi, 60000, ItemIdEnum.AoTeShuiJing, 20),
            Gift(ItemIdEnum.JueSe0, 1, ItemIdEnum.JueSe2, 1, ItemIdEnum.JueSe3, 1, ItemIdEnum.JueSe4, 1),
            Gift(ItemIdEnum.ChongWu0, 1, ItemIdEnum.ChongWu1, 1, ItemIdEnum.ChongWu2, 1, ItemIdEnum.ChongWu3, 1, ItemIdEnum.ChongWu4, 1),
            Gift(ItemIdEnum.ZuanShi, 100, ItemIdEnum.JinBi, 10000, ItemIdEnum.XingZhiChen, 10),
            Gift(ItemIdEnum.ZuanShi, 50, ItemIdEnum.JinBi, 5000),
            Gift(ItemIdEnum.JueSe1, 1, ItemIdEnum.ShenQi4, 1, ItemIdEnum.WuQi11, 1),
        };
    }

    private static List<itemGet> Gift(params object[] pairs)
    {
        List<itemGet> list = new List<itemGet>();
        for (int i = 0; i < pairs.Length; i += 2)
        {
            list.Add(new itemGet { itemEnum = (ItemIdEnum)pairs[i], cnt = (int)pairs[i + 1] });
        }
        return list;
    }

    /// <summary>
    /// A new player: hero 0 with its first weapon, everything at level 1, no pet yet (pet 0 comes
    /// with the first chapters), no level passed, and some gold and diamonds.
    /// </summary>
    private void NewSave()
    {
        _savePlayers = new SavePlayer[5];
        for (int i = 0; i < 5; i++)
        {
            SavePlayer player = new SavePlayer { isHave = i == 0, level = 1, stageI = 1 };
            player.saveWeapons = new SaveWeapon[3];
            player.saveSkills = new SaveSkill[3];
            for (int j = 0; j < 3; j++)
            {
                player.saveWeapons[j] = new SaveWeapon { isHave = j == 0, weaponStageI = 1, weaponLevel = 1 };
                player.saveSkills[j] = new SaveSkill { skillLevel = 1 };
            }
            _savePlayers[i] = player;
        }
        _savePets = new SavePet[5];
        _saveHallows = new SaveHallow[5];
        for (int i = 0; i < 5; i++)
        {
            _savePets[i] = new SavePet { petStageI = 1 };
            _saveHallows[i] = new SaveHallow();
        }
        // Not through AddItem, which saves: these defaults must not overwrite a stored save before it loads.
        Payment.Instance.wallet = new Dictionary<string, int> { { ItemIdEnum.JinBi.ToString(), 1000 }, { ItemIdEnum.ZuanShi.ToString(), 50 } };
    }

    private void LoadSaveData()
    {
        string json = PlayerPrefs.GetString("SaveData");
        if (string.IsNullOrEmpty(json))
        {
            return;
        }
        JsonData data = JsonMapper.ToObject(json);
        foreach (string fieldName in SavedFields)
        {
            if (data.ContainsKey(fieldName))
            {
                // LitJson writes a lone bool as "False", so single values are read directly.
                JsonData value = data[fieldName];
                FieldInfo field = GetType().GetField(fieldName);
                field.SetValue(this, value.IsBoolean ? (bool)value : value.IsInt ? (int)value : JsonMapper.ToObject(value.ToJson(), field.FieldType));
            }
        }
        Payment.Instance.wallet = JsonMapper.ToObject<Dictionary<string, int>>(data["wallet"].ToJson());
    }

    public void SetSaveData()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        foreach (string fieldName in SavedFields)
        {
            data[fieldName] = GetType().GetField(fieldName).GetValue(this);
        }
        data["wallet"] = Payment.Instance.wallet;
        PlayerPrefs.SetString("SaveData", JsonMapper.ToJson(data));
    }

    /// <summary>
    /// Power of every hero: level and stage, the equipped weapon's bonuses, skill levels, and the
    /// current pet's level and stage when it is owned.
    /// </summary>
    public void GetPower()
    {
        SavePet pet = _savePets[curPetI];
        for (int i = 0; i < fighterPower.Length; i++)
        {
            SavePlayer player = _savePlayers[i];
            SaveWeapon weapon = player.saveWeapons[player.weaponI];
            Equip_Data equip = ConfigData.Instance().equipConfigData[i * 3 + player.weaponI][weapon.weaponStageI][weapon.weaponLevel];
            int power = player.level * 100 + player.stageI * 200 + equip.lifeAdd / 5 + equip.atkAdd * 2;
            foreach (SaveSkill skill in player.saveSkills)
            {
                power += skill.skillLevel * 50;
            }
            if (pet.isHave)
            {
                power += pet.petLevel * 80 + pet.petStageI * 150;
            }
            fighterPower[i] = power;
        }
    }

    /// <summary>
    /// Grants an item: a hero, pet, hallow or weapon becomes owned; anything else goes to the wallet.
    /// </summary>
    public void AddGameItem(ItemIdEnum id, int cnt)
    {
        int i = (int)id;
        if (i >= (int)ItemIdEnum.WuQi00)
        {
            i -= (int)ItemIdEnum.WuQi00;
            _savePlayers[i / 3].saveWeapons[i % 3].isHave = true;
        }
        else if (i >= (int)ItemIdEnum.ShenQi0)
        {
            _saveHallows[i - (int)ItemIdEnum.ShenQi0].isHave = true;
        }
        else if (i >= (int)ItemIdEnum.ChongWu0)
        {
            SavePet pet = _savePets[i - (int)ItemIdEnum.ChongWu0];
            pet.isHave = true;
            pet.petLevel = Math.Max(pet.petLevel, 1);
        }
        else if (i >= (int)ItemIdEnum.JueSe0)
        {
            _savePlayers[i - (int)ItemIdEnum.JueSe0].isHave = true;
        }
        else
        {
            Payment.Instance.AddItem(id, cnt);
        }
    }

    public void AwardGetShow(List<itemGet> items)
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
        UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(items.ToArray());
    }

    public ItemIdEnum GetPlayerItemId(int playerI)
    {
        return ItemIdEnum.JueSe0 + playerI;
    }

    public ItemIdEnum GetPetItemId(int petI)
    {
        return ItemIdEnum.ChongWu0 + petI;
    }

    public ItemIdEnum GetWeaponItemId(int playerI, int weaponI)
    {
        return ItemIdEnum.WuQi00 + playerI * 3 + weaponI;
    }

    public ItemIdEnum GetFragmentId(int petI)
    {
        return ItemIdEnum.DianZiGeMoLaSuiPian + petI;
    }

    public int GetSkillDamageId(int playerI, int skillI)
    {
        return playerI * 3 + skillI;
    }

    public PetUnlockCondition GetPetConditionUnlock(int petI)
    {
        return petUnlocks[petI];
    }

    public bool isBuyAllPet()
    {
        foreach (SavePet pet in _savePets)
        {
            if (!pet.isHave)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Starts a tutorial step: the tutorial mask (PanelTip) opens over the screen with the step's light and tip and passes
    /// taps to the control beneath; a step that hides by itself closes the mask after its hideTime.
    /// </summary>
    public void SetStartTeach(TeachStep step)
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelTutorial);
        PanelTip mask = UIManager.Instance.GetUIObject(EnumUIType.PanelTutorial).GetComponent<PanelTip>();
        mask.Init(step.isShowLight, step.lightPos, step.isShowTip, step.tip, step.tipPos, step.isHideAuto, step.hideTime);
        mask.SetBGAlpha(step.isTransparent);
        if (step.isHideAuto)
        {
            mask.StartCoroutine(HideTeach(step.hideTime));
        }
    }

    IEnumerator HideTeach(float hideTime)
    {
        yield return GameDelayTime(hideTime);
        UIManager.Instance.CloseUI(EnumUIType.PanelTutorial);
    }

    /// <summary>
    /// Ends the tutorial step on screen, closing its mask and taking its finger hint away.
    /// </summary>
    public void SetEndTeach()
    {
        HideFinger();
        UIManager.Instance.CloseUI(EnumUIType.PanelTutorial);
    }

    /// <summary>
    /// Puts the finger hint under tipInfo.FingerParent, in place of the one shown before.
    /// </summary>
    public void ShowFinger(TipInfo tipInfo)
    {
        HideFinger();
        GameObject go = Instantiate(fingerTip.gameObject, Vector3.zero, Quaternion.identity);
        go.transform.SetParent(tipInfo.FingerParent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        curFinger = go.GetComponent<FingerTip>();
        curFinger.SetFinger(tipInfo);
    }

    /// <summary>
    /// Disabling the finger makes it remove its tip and itself.
    /// </summary>
    public void HideFinger()
    {
        if (curFinger)
        {
            curFinger.gameObject.SetActive(false);
        }
        curFinger = null;
    }

    /// <summary>
    /// Plays a rewarded video; onSuccess runs when it was watched to the end, onFail otherwise.
    /// </summary>
    public void OnVideoGiftPackgeClick(int kind, Transform parent, Action onSuccess, Action onFail = null)
    {
        LAdvert.ShowRewardedVideo(watched =>
        {
            if (watched)
            {
                onSuccess();
            }
            else if (onFail != null)
            {
                onFail();
            }
        });
    }

    /// <summary>
    /// Reward of the daily appoint video: 15 diamonds.
    /// </summary>
    public void AppointVideoGetAward()
    {
        curAppointPanelShowCnt++;
        PlayerPrefs.SetInt("curAppointPanelShowCnt", curAppointPanelShowCnt);
        List<itemGet> award = Gift(ItemIdEnum.ZuanShi, 15);
        AddGameItem(ItemIdEnum.ZuanShi, 15);
        SetSaveData();
        AwardGetShow(award);
    }

    public void OpenScreenAdvertisement(int place)
    {
        LAdvert.ShowScreenAd(place);
    }

    public AudioClip GetHitAc(int hitACType)
    {
        return hitAcs[hitACType];
    }

    /// <summary>
    /// Waits that long in real time, so it also runs while the game is paused.
    /// </summary>
    public IEnumerator GameDelayTime(float time)
    {
        float end = Time.unscaledTime + time;
        while (Time.unscaledTime < end)
        {
            yield return null;
        }
    }
}
