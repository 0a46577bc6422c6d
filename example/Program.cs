// The start: does the engine's part (the first scene, frames, taps and keys) and prints what the
// screen shows: the open panels, their texts and their buttons.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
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

    // Parts that the prefabs keep hidden until the code shows them: the hero and pet screens' upgrade views,
    // the chapter screens' tips, the chapter goal's power warning, the tutorial's light and tip, the battle panel's hints (one per TriggerTeachEnum value).
    static readonly string[] hidden =
    {
        "PanelSelectAoteman/panelAotemanUpdate", "PanelSelectPet/panelPetUpdate", "PanelChapterGoal/levelMaxTf", "PanelSelectChapter/tips", "PanelChapterGoal/gObjTips",
        "PanelTutorial/lightTf", "PanelTutorial/tipTF", "GamePanel/objTeach_0", "GamePanel/objTeach_1", "GamePanel/objTeach_2", "GamePanel/objTeach_3",
    };

    // Parts that sit inside a group of their prefab ("Prefab/group/part"), so that hiding the group hides them: the hero and pet
    // screens' and PanelPetUpdate2's buy, level-up and max buttons in the groups shown by ownership and level; their price labels
    // in the groups shown by the kind of price (the hero screen's in its buy group); their and the upgrade views' cost labels in
    // the groups shown by the currency, those groups and the level-up label in the level-up button or group, the buy labels and
    // price groups in the buy button or group; the weapon screen's prices in its buy button; the upgrade views' own buttons and
    // tabs in their views; the chapter goal's buttons, texts and reward items in its star box, power warning and tip, its pet's
    // diamond price in its icon, and the chapter screen's tip text in its tip; the pop-up's sweep result and buy texts in their
    // pages; the gift pages' button labels in their pages; the shop's grids in their tabs;
    // the battle panel's pause, exit and revive buttons in its pause, exit and death views. A label comes before its group, since
    // a part is looked for beside its group.
    static readonly string[] nested =
    {
        "PanelSelectAoteman/buyContent/btnBuy", "PanelSelectAoteman/buyContent/btnBuy2", "PanelSelectAoteman/upGradeContent/btnLevelUp",
        "PanelSelectAoteman/upGradeContent/btnLevel_Max", "PanelSelectAoteman/maxContent/btnIsMax",
        "PanelSelectAoteman/panelAotemanUpdate/btnLevelUp2", "PanelSelectAoteman/panelAotemanUpdate/btnLevelMax", "PanelSelectAoteman/panelAotemanUpdate/btnBefore2",
        "PanelSelectAoteman/panelAotemanUpdate/btnNext2", "PanelSelectAoteman/panelAotemanUpdate/togProseprity", "PanelSelectAoteman/panelAotemanUpdate/togTeam",
        "PanelSelectPet/panelPetUpdate/btnBefore2", "PanelSelectPet/panelPetUpdate/btnNext2",
        "PanelChapterGoal/panelBox/btnBoxReceive", "PanelChapterGoal/panelBox/btnBoxBack", "PanelChapterGoal/panelBox/textStarCount",
        "PanelChapterGoal/levelMaxTf/btnGoGoGo", "PanelChapterGoal/levelMaxTf/btnlevelMax", "PanelChapterGoal/levelMaxTf/btnExit",
        "PanelChapterGoal/gObjTips/textTips", "PanelSelectChapter/tips/textTips",
        "PanelSelectPet/panelPetUpdate/gObjNotMax/btnLevelUp2", "PanelSelectPet/panelPetUpdate/gObjNotMax/btnLevelMax",
        "PanelSelectPet/panelPetUpdate/gObjNotBuy/btnBuy2", "PanelSelectPet/panelPetUpdate/gObjNotBuy/btnPieceCompose2",
        "PanelPetUpdate2/gObjNotMax/btnLevelUp", "PanelPetUpdate2/gObjNotMax/btnLevelMax", "PanelPetUpdate2/gObjNotBuy/btnBuy", "PanelPetUpdate2/gObjNotBuy/btnCompuse",
        "PanelShop/SellKind_0/rectGrid_0", "PanelShop/SellKind_1/rectGrid_1", "PanelShop/SellKind_2/rectGrid_2",
        "GamePanel/objPause/btnPauseContinue", "GamePanel/objPause/btnPauseExit", "GamePanel/objPause/btnPauseClose", "GamePanel/objExit/btnExitSure",
        "PanelSelectAoteman/buyContent/obj_RMBBuy_0", "PanelSelectAoteman/buyContent/obj_RMBBuy_1",
        "PanelSelectAoteman/buyContent/obj_DiamondBuy_0", "PanelSelectAoteman/buyContent/obj_DiamondBuy_1",
        "PanelSelectAoteman/obj_RMBBuy_0/textRMBBuy_0", "PanelSelectAoteman/obj_RMBBuy_1/textRMBBuy_1",
        "PanelSelectAoteman/obj_DiamondBuy_0/textDiamondBuy_0", "PanelSelectAoteman/obj_DiamondBuy_1/textDiamondBuy_1",
        "PanelSelectPet/rmbBuyTf/textRmb", "PanelSelectPet/diamondBuyTf/textDiamondBuy", "PanelSelectPet/ksObj/ksRMBText",
        "PanelSelectPet/panelPetUpdate/rmbBuyTf/textRMB", "PanelSelectPet/panelPetUpdate/diamondBuyTf/textDiamondBuy", "PanelSelectPet/panelPetUpdate/ksObj/ksRMBText",
        "PanelPetUpdate2/rmbBuyTf/textRMB", "PanelPetUpdate2/diamondBuyTf/textDiamondBuy",
        "GamePanel/tfRevive/btnRevive", "GamePanel/tfRevive/btnReviveVideo", "GamePanel/tfRevive/btnUpgrade", "GamePanel/tfRevive/btnExitGiveUp",
        "PanelSelectAoteman/gObjCoin/textCoin", "PanelSelectAoteman/gObjCrystal/textCryStal", "PanelSelectAoteman/gObjDiamond/textDiamond",
        "PanelSelectAoteman/upGradeContent/gObjCoin", "PanelSelectAoteman/upGradeContent/gObjCrystal", "PanelSelectAoteman/upGradeContent/gObjDiamond",
        "PanelSelectAoteman/upGradeContent/textLevelUp",
        "PanelSelectAoteman/panelAotemanUpdate/gObjCoin/textCoin", "PanelSelectAoteman/panelAotemanUpdate/gObjCrystal/textCryStal",
        "PanelSelectAoteman/panelAotemanUpdate/gObjDiamond/textDiamond", "PanelSelectAoteman/panelAotemanUpdate/btnLevelUp2/gObjCoin",
        "PanelSelectAoteman/panelAotemanUpdate/btnLevelUp2/gObjCrystal", "PanelSelectAoteman/panelAotemanUpdate/btnLevelUp2/gObjDiamond",
        "PanelSelectAoteman/panelAotemanUpdate/btnLevelUp2/textLevelUp",
        "PanelSelectPet/gObjCoin/textCoin", "PanelSelectPet/gObjDiamond/textDiamond", "PanelSelectPet/gObjFragment/textFragment",
        "PanelSelectPet/gObjFragment/textHaveFragment", "PanelSelectPet/btnLevelUp/gObjCoin", "PanelSelectPet/btnLevelUp/gObjDiamond",
        "PanelSelectPet/btnLevelUp/gObjFragment", "PanelSelectPet/btnLevelUp/textLevelUp", "PanelSelectPet/btnBuy/textUnlock", "PanelSelectPet/btnBuy/ygObj",
        "PanelSelectPet/btnBuy/ksObj", "PanelSelectPet/btnBuy/rmbBuyTf", "PanelSelectPet/btnBuy/diamondBuyTf",
        "PanelSelectPet/panelPetUpdate/gObjCoin/textCoin", "PanelSelectPet/panelPetUpdate/gObjDiamond/textDiamond",
        "PanelSelectPet/panelPetUpdate/gObjFragment/textFragment", "PanelSelectPet/panelPetUpdate/gObjFragment/textHaveFragment",
        "PanelSelectPet/panelPetUpdate/gObjNotMax/gObjCoin", "PanelSelectPet/panelPetUpdate/gObjNotMax/gObjDiamond",
        "PanelSelectPet/panelPetUpdate/gObjNotMax/gObjFragment", "PanelSelectPet/panelPetUpdate/gObjNotMax/textLevelUp",
        "PanelSelectPet/panelPetUpdate/gObjNotBuy/ygObj", "PanelSelectPet/panelPetUpdate/gObjNotBuy/ksObj",
        "PanelSelectPet/panelPetUpdate/gObjNotBuy/rmbBuyTf", "PanelSelectPet/panelPetUpdate/gObjNotBuy/diamondBuyTf",
        "PanelPetUpdate2/gObjCoin/textCoin", "PanelPetUpdate2/gObjDiamond/textDiamond", "PanelPetUpdate2/gObjFragment/textFragment",
        "PanelPetUpdate2/gObjFragment/textHaveFragment", "PanelPetUpdate2/gObjNotMax/gObjCoin", "PanelPetUpdate2/gObjNotMax/gObjDiamond",
        "PanelPetUpdate2/gObjNotMax/gObjFragment", "PanelPetUpdate2/gObjNotMax/textLevelUp", "PanelPetUpdate2/gObjNotBuy/textNowFragment",
        "PanelPetUpdate2/gObjNotBuy/textFragmentNum", "PanelPetUpdate2/gObjNotBuy/unlockConditon", "PanelPetUpdate2/gObjNotBuy/rmbBuyTf",
        "PanelPetUpdate2/gObjNotBuy/diamondBuyTf",
        "PanelAotemanUpdate2/gObjCoin/textCoin", "PanelAotemanUpdate2/gObjCrystal/textCryStal", "PanelAotemanUpdate2/gObjDiamond/textDiamond",
        "PanelAotemanUpdate2/btnLevelUp/gObjCoin", "PanelAotemanUpdate2/btnLevelUp/gObjCrystal", "PanelAotemanUpdate2/btnLevelUp/gObjDiamond",
        "PanelAotemanUpdate2/btnLevelUp/textLevelUp",
        "PanelWeapon/gObJBuyGold/textBuyGold", "PanelWeapon/gObjBuyDiamond/textBuyDiamond", "PanelWeapon/btnBuy/gObJBuyGold", "PanelWeapon/btnBuy/gObjBuyDiamond",
        "PanelChapterGoal/imaDiamond/textDiamond", "PanelChapterGoal/panelBox/item_0", "PanelChapterGoal/panelBox/item_1",
        "PanelTanChu/gObjPopUp_0/sweepSuccess/firstGetText", "PanelTanChu/gObjPopUp_3/textTitle", "PanelTanChu/gObjPopUp_3/textContent",
        "PanelGift/gObjGift_10/textButton_8", "PanelGift/gObjGift_12/textButton_9", "PanelGift/gObjGift_5/textButtonOblJS",
    };

    // Fields that hold another part of their prefab, one object under two names: the hero upgrade view's buttons are the routed
    // ones, the pet screen's compose button the router's.
    static readonly (string field, string part)[] shared =
    {
        ("PanelSelectAoteman/panelAotemanUpdate/btnLevelUp", "btnLevelUp2"), ("PanelSelectAoteman/panelAotemanUpdate/btnLevelMax", "btnLevelMax"),
        ("PanelSelectAoteman/panelAotemanUpdate/btnBuy", "btnBuy2"), ("PanelSelectPet/pieceCompose", "btnPieceCompose"),
    };

    // The shop's items in its three tabs' grids, one for each item that ShopItem sells: the gold packs and the gold video, the
    // diamond packs and the diamond video, the gift packs.
    static readonly ItemIdEnum[][] shopItems =
    {
        new[] { ItemIdEnum.JinBi10000, ItemIdEnum.JinBi50000, ItemIdEnum.JinBi150000, ItemIdEnum.ShopVideoCoin },
        new[] { ItemIdEnum.ZuanShi288, ItemIdEnum.ZuanShi888, ItemIdEnum.ZuanShi1500, ItemIdEnum.ShopVideoDiamond },
        new[] { ItemIdEnum.ShouChongLiBao, ItemIdEnum.BaiYinVIP, ItemIdEnum.HuangJinVIP, ItemIdEnum.ChongWuDaLiBao, ItemIdEnum.QuanJueSeLiBao, ItemIdEnum.OnePercentLiBao,
            ItemIdEnum.MonthForCM, ItemIdEnum.MonthForCUVIP, ItemIdEnum.MonthForCUJinPai, ItemIdEnum.MonthForCUBoJin, ItemIdEnum.SaiLuoGift },
    };

    // Handlers that the prefabs call through an inspector binding (a Button's On Click, an Event Trigger entry), not from code:
    // the object that takes the tap, the script called and its method. `send` calls these and nothing else.
    static readonly (string obj, Type script, string method)[] bindings =
    {
        ("PanelBossChallenge", typeof(PanelBossChallenge), "OnClickCharacter"), ("PanelBossChallenge", typeof(PanelBossChallenge), "OnClickBack"),
        ("btnAttack", typeof(BtnControlGame), "OnClickButtonEnter"), ("btnAttack", typeof(BtnControlGame), "OnClickButtonUp"),
        ("PanelDialog", typeof(PanelDialog), "NextWord"), ("slideEventTrigger", typeof(SlideEventTrigger), "PointClick"),
    };

    // Builds the first scene's objects, each from its prefab; GameManager (left out when start is false) opens the first panels.
    public static void Build(bool start = true)
    {
        foreach (var c in companions)
        {
            Host.AddToPrefab(c.prefab, c.companion);
        }
        // The select stage's models are prefabs of their own (hidden here, so that only the copies spawned from them run);
        // a pet's big form shows its skill.
        for (int i = 0; i < 5; i++)
        {
            Host.AddToPrefab("SelectManager/role_" + i, typeof(UIRole));
            Host.AddToPrefab("SelectManager/pet_" + i, typeof(UIRole));
            Host.AddToPrefab("SelectManager/pet_" + i + "/objPetBig", typeof(UiPetSkill));
            Host.AddToPrefab("SelectManager/pet_" + i + "/objPetBig", typeof(UiPetSkillHideSon));
            Host.HideInPrefab("SelectManager/role_" + i);
            Host.HideInPrefab("SelectManager/pet_" + i);
        }
        foreach (string part in hidden)
        {
            Host.HideInPrefab(part);
        }
        // The battle panel's controls sit in the group that it hides under a story.
        string[] controls = { "btnAutomatic", "btnJump", "btnAttack", "btnKO", "btnPause", "btnSky", "controlPad_0", "controlPad_1" };
        // The arrays' elements: the hero screen's level labels in their names, the pet screen's fragment counts in its compose
        // button, the sweep's ten rows of reward items in its result, the gift pages' button labels in their pages.
        IEnumerable<string> elements = Enumerable.Range(0, 5).Select(i => "PanelSelectAoteman/imgName_" + i + "/textLevel_" + i)
            .Concat(Enumerable.Range(0, 15).SelectMany(i => new[] { "PanelSelectPet/btnPieceCompose/textNowFragment_" + i, "PanelSelectPet/btnPieceCompose/textFragmentNum_" + i }))
            .Concat(Enumerable.Range(0, 50).Select(i => "PanelTanChu/gObjPopUp_0/sweepSuccess/item" + (i / 10 + 1) + "_" + i % 10))
            .Concat(Enumerable.Range(0, 7).Select(i => "PanelGift/gObjGift_" + i + "/textButton_" + i));
        foreach (string part in nested.Concat(elements).Concat(controls.Concat(Enumerable.Range(0, 15).SelectMany(i => new[] { "btnSkill_" + i, "btnSwitch_" + i, "btnBuff_" + i }))
            .Select(c => "GamePanel/objAllUI/" + c)))
        {
            Host.NestInPrefab(part);
        }
        foreach (var s in shared)
        {
            Host.ShareInPrefab(s.field, s.part);
        }
        for (int tab = 0; tab < 3; tab++)
        {
            foreach (ItemIdEnum id in shopItems[tab])
            {
                Host.AddToPrefab("PanelShop/rectGrid_" + tab + "/" + id, typeof(ShopItem));
            }
        }
        // The prefabs' counts (five heroes and five pets on the select stage; the game's and the login's cameras; the shop's three
        // tabs; the battle panel's three skill buttons), the shop items' items, the seconds that the hero screen's hero stands idle
        // before it shows off by itself, and the control mode's toggle group.
        var stage = Resources.Load<SelectManager>("SelectManager");
        stage.role = stage.role.Take(5).ToArray();
        stage.pet = stage.pet.Take(5).ToArray();
        var canvas = Resources.Load<Canvas3DManager>("Canvas3DManager");
        canvas.cameras = canvas.cameras.Take(2).ToArray();
        var shop = Resources.Load<PanelShop>("UIPrefab/PanelShop");
        shop.btnMenu = shop.btnMenu.Take(3).ToArray();
        shop.menuSelect = shop.menuSelect.Take(3).ToArray();
        shop.SellKind = shop.SellKind.Take(3).ToArray();
        shop.rectGrid = shop.rectGrid.Take(3).ToArray();
        foreach (ShopItem item in shop.GetComponentsInChildren<ShopItem>(true))
        {
            item.itemId = Enum.Parse<ItemIdEnum>(item.name);
            item.btnBuy.name = "btnBuy_" + item.name;
        }
        var game = Resources.Load<BtnControlGame>("UIPrefab/GamePanel");
        game.btnSkill = game.btnSkill.Take(3).ToArray();
        Resources.Load<PanelSelectAoteman>("UIPrefab/PanelSelectAoteman").autoMaxTime = 10;
        var mode = Resources.Load<PanelChangeMode>("UIPrefab/PanelChangeMode");
        mode.togForward.group = mode.togCross.group = mode.gameObject.AddComponent<ToggleGroup>();
        Resources.Load<SoundManager>("SoundManager").beAllSoundPlay = true; // as the prefab holds it: the sound starts on, and the settings' first tap mutes it
        // The select stage's heroes are players, whose controllers go back to Idle when ComeIn, Attack, ShowTime or ShowWing ends
        // and fly FlyUp, Flying, FlyDown, then Idle, the third with its entry shot; a pet's big form grows to twice its size in half a second.
        for (int i = 0; i < 5; i++)
        {
            UIRole hero = stage.role[i].GetComponent<UIRole>();
            hero.isPlayer = true;
            hero.myAnimator.exits = new Dictionary<string, string> { ["ComeIn"] = "Idle", ["Attack"] = "Idle", ["ShowTime"] = "Idle", ["ShowWing"] = "Idle",
                ["FlyUp"] = "Flying", ["Flying"] = "FlyDown", ["FlyDown"] = "Idle" };
            UiPetSkill big = stage.pet[i].GetComponent<UIRole>().objPetBig.GetComponent<UiPetSkill>();
            big.moveTime = 0.5f;
            big.petAnimatorScale = new Vector3(2, 2, 2);
        }
        UIRole shot = stage.role[2].GetComponent<UIRole>();
        shot.isHaveSelfCamera = true;
        shot.CameraCotinueTm = 3;
        // Each hero's second weapon costs gold, its third diamonds; each planet's star box gives diamonds and gold.
        Resources.Load<PanelWeapon>("UIPrefab/PanelWeapon").weaponCost = Enumerable.Range(0, 10).Select(i =>
            new CostItemNum { itemType = i % 2 == 0 ? ItemIdEnum.JinBi : ItemIdEnum.ZuanShi, num = i % 2 == 0 ? 600 : 300 }).ToArray();
        Resources.Load<PanelChapterGoal>("UIPrefab/PanelChapterGoal").boxItem = Enumerable.Range(1, 6).Select(n => new PanelChapterGoal.BoxItem
        {
            reward = new[] { new CostItemNum { itemType = ItemIdEnum.ZuanShi, num = 100 * n }, new CostItemNum { itemType = ItemIdEnum.JinBi, num = 5000 * n } }
        }).ToArray();
        // The control mode's tutorial steps hide by themselves (DataManager.SetStartTeach closes a step with isHideAuto after its hideTime).
        game.gamePanel.tutorialForward.isHideAuto = game.gamePanel.tutorialCorss.isHideAuto = true;
        game.gamePanel.tutorialForward.hideTime = game.gamePanel.tutorialCorss.hideTime = 3;
        // The level scene's story: the first level's chapter-start dialog, and the seconds of BeiLiYa's five portrait frames.
        Resources.Load<StoryDialogMgr>("StoryDialogMgr").storyDialog = new[] { new StroyDialog { chapterI = 0, dialogPath = DialogPath.Path_ChapterStart, dialogList = new[]
        {
            new DialogDetails { isLeft = true, roleType = DialogRole.DiJia, dialogTx = "怪兽出现了！" },
            new DialogDetails { isLeft = false, roleType = DialogRole.SaiLuo, dialogTx = "一起上吧！" },
            new DialogDetails { isLeft = false, roleType = DialogRole.BeiLiYa, dialogTx = "哈哈哈，来得正好！" },
        } } };
        Resources.Load<PanelDialog>("PanelDialog").blyTime = new[] { 0.2f, 0.2f, 0.2f, 0.2f, 0.2f };
        Host.BuildScene = BuildScene;
        Instantiate(new[] { "DataManager", "UIStart", "SoundManager", "SelectManager", "Canvas3DManager", "GameManager" }.Take(start ? 6 : 5).ToArray());
    }

    static void Instantiate(params string[] names)
    {
        foreach (var name in names)
        {
            UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name)).name = name;
        }
    }

    // The level scenes' objects that the scripts look up there, from blank placeholders: "Data" the battle prefabs (heroes and
    // pets carrying Player, each pet's follower); "Game" a building and birth point a level (-1 the practice), the camera, the
    // story dialog and two enemies.
    static void BuildScene(string scene)
    {
        if (scene == "Data")
        {
            var roles = Resources.Load<PlayerManager>("PlayerManager");
            roles.rolePrefabs = Enumerable.Range(0, 5).Select(i => Named("Heroes/" + i + "/Player", "Hero" + i)).ToArray();
            roles.petPrefabs = Enumerable.Range(0, 5).Select(i => Named("Pets/" + i + "/Player", "Pet" + i)).ToArray();
            roles.FollowPets = Enumerable.Range(0, 5).Select(i => new FollowPet { petId = i, followPet = Named("Pets/" + i + "/Pet", "Follower" + i) }).ToArray();
            Instantiate("PlayerManager");
        }
        else if (scene == "Game")
        {
            Resources.Load<SceneManager>("SceneManager").sceneBuildings = Enumerable.Range(-1, LevelManger.Instance.levelInfors.Length + 1).Select(i =>
                new SceneManager.SceneBuilding { levelId = i, building = new GameObject("building" + i), BitthPoint = new GameObject("birthPoint" + i).transform }).ToArray();
            Instantiate("CameraManager", "StoryDialogMgr", "PanelDialog", "Enemy", "Enemy", "SceneManager");
        }
    }

    static GameObject Named(string path, string name)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        prefab.name = name;
        return prefab;
    }

    // Queues for the coming frame the call of a listed binding on the object of that name, as the prefab's binding makes it
    // (with the int given when the method takes one); false when none is listed or the object is missing or hidden, as a hidden
    // object takes no press.
    public static bool Send(string name, string method, int? arg)
    {
        var b = bindings.FirstOrDefault(x => x.obj == name && x.method == method);
        MethodInfo m = b.script?.GetMethod(method);
        GameObject go = Host.Find(name);
        Component target = m == null || go == null || !go.activeInHierarchy ? null : go.GetComponentsInParent<Component>().FirstOrDefault(b.script.IsInstanceOfType);
        if (target == null || m.GetParameters().Any(p => p.ParameterType == typeof(int)) != arg.HasValue)
        {
            return false;
        }
        Host.SetInput(null, null, null, () => m.Invoke(target, m.GetParameters().Select(p => p.ParameterType == typeof(int) ? arg : (object)new PointerEventData(EventSystem.current)).ToArray()));
        return true;
    }

    // Drags the swipe area of that name by dx pixels, as its Event Trigger entries call its SlideEventTrigger: the drag begins in
    // one frame and moves in the coming one; false when there is none.
    public static bool Swipe(string name, float dx)
    {
        GameObject go = Host.Find(name);
        SlideEventTrigger slide = go == null ? null : go.GetComponent<SlideEventTrigger>();
        if (slide == null)
        {
            return false;
        }
        Host.SetInput(null, null, Vector3.zero, () => slide.SetBeginDrag(new PointerEventData(EventSystem.current)));
        Host.Frame();
        Host.SetInput(null, null, new Vector3(dx, 0, 0), () => slide.SetDrag(new PointerEventData(EventSystem.current)));
        return true;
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
        // The story dialog, in the level scene rather than under UIRoot, shows while its story panel is open.
        bool story = PanelDialog.self && UIManager.Instance.GetUIObject(EnumUIType.PanelJuqing);
        foreach (Transform panel in root.transform.Cast<Transform>().Concat(story ? new[] { PanelDialog.self.transform } : new Transform[0]))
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
        // The floating tips, under DataManager rather than UIRoot.
        string[] tips = DataManager.Instance.panelShowTips.GetComponentsInChildren<ShowWordTips>(false).Select(w => w.wordTip.text).Where(t => t != "").ToArray();
        if (tips.Length > 0)
        {
            sb.AppendLine("[tips] " + string.Join(" | ", tips));
        }
        if (Player.Instance)
        {
            Player p = Player.Instance;
            sb.AppendLine("[level] " + p.name.Replace("(Clone)", "") + " at " + p.transform.position + ", " + p.animator.StateName + ", HP " + p.HP + "/" + p.maxHP
                + "; enemies left: " + LevelManger.Instance.LevelEnemys.Count);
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
                    if (!Enum.TryParse(arg, out KeyCode key))
                    {
                        Console.WriteLine("keys: " + string.Join(" ", Enum.GetNames(typeof(KeyCode))));
                        continue;
                    }
                    Host.SetInput(new[] { key }, null);
                    Host.Seconds(2);
                    break;
                case "send":
                    if (!FirstScene.Send(arg, words.Length > 2 ? words[2] : "", words.Length > 3 ? int.Parse(words[3]) : (int?)null))
                    {
                        Console.WriteLine("no binding " + string.Join(" ", words.Skip(1)) + " on a shown object");
                        continue;
                    }
                    Host.Seconds(2);
                    break;
                case "swipe":
                    if (!FirstScene.Swipe(arg, words.Length > 2 ? float.Parse(words[2]) : 0))
                    {
                        Console.WriteLine("no swipe area named " + arg);
                        continue;
                    }
                    Host.Seconds(2);
                    break;
                case "frames":
                    Host.Frames(int.Parse(arg));
                    break;
                case "print":
                    break;
                default:
                    Console.WriteLine("commands: tap NAME, key KEY, send NAME METHOD [INT], swipe NAME DX, frames N, print, quit");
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
