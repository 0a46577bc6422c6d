/*
 * Sets up the level scene and the character under control. On enable it activates only the
 * building whose levelId matches the test levelId or the selected chapter. It records that
 * building's birth point, cutscene objects and doors, and starts the cutscene if the game is
 * already running. InitPlayer and InstatiateRole then spawn the player, a pet or a follow pet at
 * that birth point, so the enable has to run first. ChangePlayerOrPet swaps Player.Instance
 * between the stored player and a pet, and ChangePlayer replaces the player with another role.
 */
using UnityEngine;
using DG.Tweening;

public class SceneManager : MonoBehaviour
{
    [System.Serializable]
    public class LinkScene
    {
        public Transform startPoint;
        public Transform endPoint;
        public Transform scene;
    }

    [System.Serializable]
    public class SceneBuilding
    {
        public int levelId;
        public GameObject building;
        public Transform BitthPoint;
        public GameObject cinemaMgr;
        public GameObject cinemaMgrInGame;
        public Transform[] DoorTFs;
    }

    public LinkScene[] NowLinkScenes;

    /// <summary>
    /// Doors of the active building; they are handed to LevelManger only outside test mode.
    /// </summary>
    private Transform[] DoorTFs;

    /// <summary>
    /// Copied from the matching SceneBuilding in SetSceneBuildings; GameStart activates cinemaMgr.
    /// </summary>
    [System.NonSerialized] public GameObject cinemaMgr;
    [System.NonSerialized] public GameObject cinemaMgrInGame;

    public SceneBuilding[] sceneBuildings;

    public static SceneManager Instance;

    [System.NonSerialized] public Transform playerBitthPoint;
    [System.NonSerialized] public Player nowPlayer;
    /// <summary>
    /// Holds the pet form while the player is in use, so that switching back to the pet can reuse
    /// it instead of instantiating a new one.
    /// </summary>
    private Player nowPet;
    /// <summary>
    /// True while the human form is under control; reset to true on every enable.
    /// </summary>
    private bool CurIsUsePlayer;
    public int OriOuBuLevel = 1;

    public bool isTest;
    [VisibilityWithBool("isTest")]
    public int levelId;
    /// <summary>
    /// Guards GameStart so that the cutscene is activated only once per enable.
    /// </summary>
    private bool isStartGame = false;
    public bool isShiYongX;
    /// <summary>
    /// Set by setFatalSkill and SetQte when they start while the pet is in use.
    /// </summary>
    [System.NonSerialized] public bool isMustRecoverToPet;
    /// <summary>
    /// The player object that ChangePlayer destroys after spawning its replacement.
    /// </summary>
    private Player replacedPlayer;
    void Awake() 
    {
        // Every Awake overwrites Instance, so other code reaches the most recently awakened
        // manager.
        Instance = this;
    }
    void Start()
    {
    }
    void OnEnable() {
        // Reset before SetSceneBuildings, which may call GameStart during this same enable.
        isStartGame = false;
        SetSceneBuildings();
    }
    public void InitPlayer()
    {
        //练习摸鱼
        if (DataManager.Instance.selectChapterI < 0)
        {
            // A negative selectChapterI always uses role 0 and never reads levelInfors.
            DataManager.Instance.curPlayerI = 0;
            Instance.InstatiateRole(DataManager.Instance.curPlayerI);
        }
        else if (!LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].IsRacingMode)
        {
            // A one-time trial runs when the saved progress is 2, chapter 3 is selected, role 4
            // can be used temporarily and the flag is still unset. In that case the flag is saved,
            // isShiYongX is raised and role 4's level is kept in OriOuBuLevel.
            if (DataManager.Instance.savePassChapterI == 2 && DataManager.Instance.selectChapterI == 3 && GetIsCanTemUse(4) && !DataManager.Instance.isOpenChapter4)
            {
                DataManager.Instance.isOpenChapter4 = true;
                DataManager.Instance.SetSaveData();
                isShiYongX = true;
                OriOuBuLevel = DataManager.Instance._savePlayers[4].level;
            }
            Instance.InstatiateRole(DataManager.Instance.curPlayerI);
        }
        else 
        {
            // Racing chapters spawn no role; the vehicle plays its entry animation instead.
            Vehicle.Instance.SetAnimation(VehicleStateType.ComeIn);
        }
        // Reads playerBitthPoint, so SetSceneBuildings must already have found a building.
        LevelManger.Instance.InitLayerX(playerBitthPoint.position.x);
    }
    void SetSceneBuildings()//设置场景中的所有物件
    {
        nowPlayer = null;
        nowPet = null;
        CurIsUsePlayer = true;
        // Both branches toggle every building; if several share the levelId, the last match's
        // points are the ones kept.
        if (isTest) 
        {
            for(int i = 0; i < sceneBuildings.Length; i++)
            {
                if(sceneBuildings[i].levelId == levelId)
                {
                    sceneBuildings[i].building.SetActive(true);
                    playerBitthPoint = sceneBuildings[i].BitthPoint;
                    cinemaMgr = sceneBuildings[i].cinemaMgr;
                    cinemaMgrInGame = sceneBuildings[i].cinemaMgrInGame;
                    DoorTFs = sceneBuildings[i].DoorTFs;
                }
                else
                {
                    sceneBuildings[i].building.SetActive(false);
                }
            }
        }
        else 
        {
            for (int i = 0; i < sceneBuildings.Length; i++)
            {
                if (sceneBuildings[i].levelId == DataManager.Instance.selectChapterI)
                {
                    sceneBuildings[i].building.SetActive(true);
                    playerBitthPoint = sceneBuildings[i].BitthPoint;
                    cinemaMgr = sceneBuildings[i].cinemaMgr;
                    cinemaMgrInGame = sceneBuildings[i].cinemaMgrInGame;
                    DoorTFs = sceneBuildings[i].DoorTFs;
                }
                else
                {
                    sceneBuildings[i].building.SetActive(false);
                }
            }
            LevelManger.Instance.doorTFs = DoorTFs;
        }
        // If the game is already running when the scene is enabled, the cutscene starts at once;
        // otherwise it waits for an outside call to GameStart.
        if(GameManager.Instance.gamestate == GameState.GameRun)
        {
            GameStart();
        }
        
    }
    public void GameStart() 
    {
        // Does nothing while cinemaMgr is null and leaves isStartGame false, so a later call can
        // still start the cutscene.
        if (cinemaMgr != null && !isStartGame)
        {
            isStartGame = true;
            cinemaMgr.SetActive(true);
        }
    }
    public void InstatiateRole(int roleId)
    {
        // Practice mode always adds a follow pet, and normal chapters add one only if the current
        // pet is owned. Pet-riding chapters spawn the pet prefab itself one unit back on z and
        // ignore roleId.
        if (DataManager.Instance.selectChapterI < 0)
        {
            Instantiate(PlayerManager.Instance.rolePrefabs[roleId], playerBitthPoint.position, playerBitthPoint.rotation);
            InstatiatePet();
        }
        else if (!LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].bePlayerOnPet)
        {
            Instantiate(PlayerManager.Instance.rolePrefabs[roleId], playerBitthPoint.position, playerBitthPoint.rotation);
            if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
                InstatiatePet();
        }
        else
        {
            Instantiate(PlayerManager.Instance.petPrefabs[DataManager.Instance.curPetI], playerBitthPoint.position - new Vector3(0, 0, 1), playerBitthPoint.rotation);
        }
    }
    public void InstatiatePet() 
    {
        // Spawns at most one follow pet: it does nothing when Pet.Instance already exists or no
        // FollowPets entry matches curPetI.
        if (getFollowPet() != null && Pet.Instance == null)
        {
            Instantiate(getFollowPet(), playerBitthPoint.position, playerBitthPoint.rotation);
        }
    }
    GameObject getFollowPet()
    {
        // Linear search by petId; the first match wins, and null means there is no match.
        for (int i = 0; i < PlayerManager.Instance.FollowPets.Length; i++)
        {
            if (PlayerManager.Instance.FollowPets[i].petId == DataManager.Instance.curPetI)
            {
                return PlayerManager.Instance.FollowPets[i].followPet;
            }
        }
        return null;
    }
    public bool ChangePlayerOrPet()
    {
        // Refuses the swap and returns false when the pet is dead or the current player does not
        // allow changing.
        if (LevelManger.Instance.isPetDead || !Player.Instance.isCanChangePlayer())
            return false;
        // Player to pet: the current player is stored in nowPlayer, its Bind swallow is ended and
        // its special attack reset. The cached nowPet is reused if its type equals curPetI;
        // otherwise a new pet is instantiated at the player.
        if (CurIsUsePlayer)
        {
            CurIsUsePlayer = false;
            LevelManger.Instance.CurIsUsePet = true;
            nowPlayer = Player.Instance;
            if (nowPlayer.curSpecialType == SpecialType.Bind)
                nowPlayer.curSpecialAttack.specialObj.GetComponent<Gijiela>().EndSwallow();
            nowPlayer.HideTimeReduce();
            nowPlayer.InitSpecialAttack();
            if (nowPet != null && nowPet.petType == DataManager.Instance.curPetI)
            {
                Player.Instance = nowPet;
            }
            else
            {
                GameObject petGo = Instantiate(PlayerManager.Instance.petPrefabs[DataManager.Instance.curPetI],nowPlayer.curTransform.position,nowPlayer.curTransform.rotation);
                Player.Instance = petGo.gameObject.GetComponent<Player>();
            }
            LevelManger.Instance.NoticeEnemy(false);
            // The pet is placed at the first layer X, keeping the player's y and z; with
            // layerXs[0] = 2 and the player at (5, 1, 3), the pet lands at (2, 1, 3).
            Player.Instance.curTransform.position = new Vector3(LevelManger.Instance.layerXs[0], nowPlayer.curTransform.position.y, nowPlayer.curTransform.position.z);
            Player.Instance.ChangeRotation(nowPlayer.isLookRight);
            nowPlayer.gameObject.SetActive(false);
            nowPlayer.ChangeAllEffect();
            Player.Instance.curTransform.gameObject.SetActive(true);
            if (!LevelManger.Instance.HaveUsePetAttack)
            {
                LevelManger.Instance.HaveUsePetAttack = true;
            }
            if (Pet.Instance)
                Pet.Instance.SetBodyTFShow(false);
            // The pet arrival clip replaces the background music only when the array is non-empty
            // and the entry at curPetI is not null.
            if (SoundManager.self.petComeAudioClip != null && SoundManager.self.petComeAudioClip.Length > 0 && SoundManager.self.petComeAudioClip[DataManager.Instance.curPetI] != null)
                SoundManager.self.SetPlayBgAC(SoundManager.self.petComeAudioClip[DataManager.Instance.curPetI]);
            // The new form takes over the moving platform: it is parented to the same platform
            // transform, or unparented when the old form was not on one.
            if (nowPlayer.isOnMovePlane)
            {
                Player.Instance.movePlaneTF = nowPlayer.movePlaneTF;
                Player.Instance.curTransform.SetParent(nowPlayer.movePlaneTF);
                Player.Instance.isOnMovePlane = true;
            } else 
            {
                Player.Instance.movePlaneTF = null;
                Player.Instance.isOnMovePlane = false;
                Player.Instance.curTransform.SetParent(null);
            }
        }
        else
        {
            // Pet to player: the active pet becomes nowPet for reuse on the next swap, and the
            // stored nowPlayer is restored at the pet's exact position, without the layer X snap.
            CurIsUsePlayer = true;
            LevelManger.Instance.CurIsUsePet = false;
            nowPet = Player.Instance;
            Player.Instance = nowPlayer;
            Player.Instance.curTransform.position = nowPet.curTransform.position;
            Player.Instance.ChangeRotation(nowPet.isLookRight);
            nowPet.gameObject.SetActive(false);
            nowPet.ChangeAllEffect();
            Player.Instance.curTransform.gameObject.SetActive(true);
            if (Pet.Instance)
                Pet.Instance.SetBodyTFShow(true);
            if (!Player.Instance.isSwordShow)
            {
                Player.Instance.SetShowSword(true);
            }
            // Background music returns to the normal track.
            SoundManager.self.PlayBgAudioClip();
            if (nowPet.isOnMovePlane)
            {
                Player.Instance.movePlaneTF = nowPet.movePlaneTF;
                Player.Instance.curTransform.SetParent(nowPet.movePlaneTF);
                Player.Instance.isOnMovePlane = true;
            } else 
            {
                Player.Instance.movePlaneTF = null;
                Player.Instance.isOnMovePlane = false;
                Player.Instance.curTransform.SetParent(null);
            }
        }
        // These steps run after either direction of the swap, on the newly controlled form.
        Player.Instance.SetMove(true);
        Player.Instance.InitSpecialAttack();
        Player.Instance.animator.speed = 1f;

        // Enemies are pointed at the new Player.Instance, the ground board reference is cleared
        // and enemy blocking is turned off.
        LevelManger.Instance.LookAllEnemy();
        Player.Instance.curGroundBoard = null;
        LevelManger.Instance.SetEnemyBlock(false);
        return true;
    }
    public void setFatalSkill() 
    {
        // Starting a fatal skill while the pet is in use marks that the pet form must be restored
        // and turns off the change-player control in the game panel.
        if (LevelManger.Instance.CurIsUsePet )
        {
            isMustRecoverToPet = true;
            Singleton<UIManager>.mInstance.panelGame.SetChangePlayer(false);
        }
        Player.Instance.SetFatalSkill();
    }
    public void SetQte()
    {
        // Same marking as in setFatalSkill, but no skill is started.
        if (LevelManger.Instance.CurIsUsePet)
        {
            isMustRecoverToPet = true;
            Singleton<UIManager>.mInstance.panelGame.SetChangePlayer(false);
        }
    }
    public void SceneLinkScene() { }

   
    /// <summary>
    /// 换角色
    /// </summary>
    /// <param name="roleId"></param>
    public void ChangePlayer(int roleId,int level,int weaponI,int weaponStageI,int weaponlv)
    {
        // Switching control is turned off if the pet is in use. An AppointRoleProperty with stage
        // 0 is stored in LevelManger, isUseAppointRole is set and curPlayerI is overwritten with
        // roleId.
        if (LevelManger.Instance.CurIsUsePet)
        {
            Singleton<UIManager>.mInstance.panelGame.SetChangePlayer(false);
        }
        replacedPlayer = Player.Instance;
        LevelManger.Instance.isUseAppointRole = true;
        AppointRoleProperty appointProperty = new AppointRoleProperty();
        appointProperty.RoleID = roleId;
        appointProperty.level = level;
        appointProperty.weaponID = weaponI;
        appointProperty.weaponStageI = weaponStageI;
        appointProperty.weaponLv = weaponlv;
        appointProperty.roleStageI = 0;
        LevelManger.Instance.AppointRolePropertys = appointProperty;
        DataManager.Instance.curPlayerI = roleId;
        // The new role spawns at the replaced player's pose and takes over Player.Instance before
        // the old object is destroyed.
        GameObject roleGo = Instantiate(PlayerManager.Instance.rolePrefabs[roleId], replacedPlayer.curTransform.position, replacedPlayer.curTransform.rotation);
        Player.Instance = roleGo.gameObject.GetComponent<Player>();
        Player.Instance.curTransform.position = replacedPlayer.curTransform.position;
        Player.Instance.ChangeRotation(replacedPlayer.isLookRight);
        Destroy(replacedPlayer.gameObject);
        LevelManger.Instance.LookAllEnemy();
        Player.Instance.curGroundBoard = null;
    }

    public bool GetIsCanTemUse(int playerI)
    {
        // Returns false when the all-roles bundle has been bought, or when the role is owned and
        // is the current one. Otherwise it returns true only if the role has not been used yet; an
        // unowned role 4 with isUse false gives true.
        if (DataManager.Instance.isBuyQuanJueSeLiBao || (DataManager.Instance._savePlayers[playerI].isHave && DataManager.Instance.curPlayerI == playerI))
            return false;
        return !DataManager.Instance._savePlayers[playerI].isUse;
    }
}
