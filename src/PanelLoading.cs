/*
 * Drives a loading screen's fill bar, percentage text and a light that slides along the bar, in
 * two modes. A scene load runs as the coroutine LoadScene/StartLoadScene: a fake lead-in fill,
 * then the shown value trailing the async operation's progress, then a quick finish to 100%. A
 * pool load is begun by SetLoadGamePool and stepped once per frame from Update through
 * LoadGameObjectPool. That path starts the "Data" level load via StartLoadPool and ends by hiding
 * the panel and opening the chapter goal UI. The beLoadGamePool flag chooses which mode writes the
 * bar.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class PanelLoading : MonoBehaviour
{

    //LOADING要用到的控件
    public Image progressImg;    //进度条图片
    public Text progressNum;     //进度显示的数字
    public Transform lightTf;
    public Transform particle_load;
    public Transform particle_end;
    Vector3 disPoint;
    Vector3 initPoint;

    bool isStartLoad = false;    //是否开始加载
    float ProgressShow = 0;      //要显示的进度，作为插值的变化值

    bool beLoadGamePool = false;
    /// <summary>
    /// Pool-mode progress from 0 to 1, advanced 0.01 per Update; its value also decides which stage
    /// LoadGameObjectPool is in.
    /// </summary>
    float loadprogress = 0;

    /// <summary>
    /// Assigned only after StartLoadPool's end-of-frame wait, so it is null for the first frames of
    /// a pool load and LoadGameObjectPool does not hold the bar at 0.95 then.
    /// </summary>
    AsyncOperation SceneAsyncOperation_loadpool;

    void Awake()
    {
    }
    private void OnEnable()
    {
        progressImg.fillAmount = 0;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }
    void Start()
    {
        initPoint = new Vector3(particle_load.position.x, particle_load.position.y, particle_load.position.z);
        // Local-space offset from the start particle to the end particle; updateParticleLoad
        // scales its x by the fill amount to place the light.
        disPoint = particle_end.localPosition - particle_load.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (beLoadGamePool)
        {
            LoadGameObjectPool();
        }
        else
        {
            LoadLevel();
        }
    }

    public void openPanel()
    {
        this.gameObject.SetActive(true);
        progressImg.fillAmount = 0;
        progressNum.text = "0%";
    }

    public void exitPanel()
    {
    }

    public IEnumerator LoadScene(string sceneStr)
    {
        // Clearing the flag keeps Update's pool path idle, because LoadLevel returns at once, so
        // only this coroutine writes the bar.
        beLoadGamePool = false;
        yield return StartCoroutine(StartLoadScene(sceneStr));
    }
    public IEnumerator StartLoadScene(string sceneStr)
    {
        isStartLoad = false;
        ProgressShow = 0;
        // Lead-in phase: at 0.02 per frame it takes about 49 frames to reach 0.98 before any real
        // loading starts.
        while (!isStartLoad)
        {
            ShowLeadInProgress();
            yield return null;
        }

        // The shown progress restarts at 0, so the bar drops back from 0.98 when the real load
        // begins.
        float DisplayProgress = 0;
        float ToProgress = 0;

        //真正意义上的加载关卡开始！
        yield return new WaitForEndOfFrame();
        AsyncOperation SceneAsyncOperation = Application.LoadLevelAsync(sceneStr);

        while (!SceneAsyncOperation.isDone)
        {
            ToProgress = SceneAsyncOperation.progress;//程序异步加载的进度值

            // The bar trails the operation at 0.01 per frame until it passes the reported
            // progress, so a jump from 0.1 to 0.5 is shown over about 40 frames.
            while (DisplayProgress < ToProgress)
            {
                DisplayProgress += 0.01f;
                progressImg.fillAmount = DisplayProgress;
                updateParticleLoad();
                progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
                //在进度小于程序异步加载进度时业务自动累加进度，直到进度值大于程序异步加载进度！
                yield return null;
            }//End of while (DisplayProgress < ToProgress).  
            yield return null;
        }
        // Once the operation is done, the rest of the bar fills at 0.02 per frame up to 1.
        ToProgress = 1;

        while (DisplayProgress < ToProgress)
        {
            DisplayProgress += 0.02f;
            progressImg.fillAmount = DisplayProgress;
            updateParticleLoad();
            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
            yield return null;
        }

        if (sceneStr == "Clear")
        {
            GameManager.Instance.gamestate = GameState.ChooseRole;
        }

        exitPanel();


    }
    void ShowLeadInProgress()
    {
        if (!isStartLoad)
        {
            ProgressShow += 0.02f;
            progressImg.fillAmount = ProgressShow;
            updateParticleLoad();
            progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
            // Crossing 0.98 sets isStartLoad, which ends the wait loop in StartLoadScene.
            if (ProgressShow >= 0.98f)
            {
                isStartLoad = true;
            }
        }
    }
    void LoadLevel()
    {
        if (!beLoadGamePool)
            return;
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            loadprogress += 0.01f;
            StartCoroutine(StartLoadPool());
        }
        else if (loadprogress <= 0.95f)
        {

            loadprogress += 0.01f;
            if (SceneAsyncOperation_loadpool != null && !SceneAsyncOperation_loadpool.isDone)
            {
                if (loadprogress > 0.95f)
                {
                    loadprogress = 0.95f;
                }
            }
        }
        else if (loadprogress <= 1)
        {
            loadprogress += 0.01f;
            if (loadprogress >= 1)
            {
                exitPanel();
            }

        }
        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }

    void updateParticleLoad()
    {
        // Uses the start particle's current local x. Example: start at local x -300 and end at 300
        // give disPoint.x 600, so a fill of 0.5 puts the light at 0.
        float lightX = particle_load.localPosition.x + disPoint.x * progressImg.fillAmount;
        lightTf.SetLocalPositionX(lightX);
    }

    public void SetLoadGamePool()
    {
        // Resetting to 0 restarts the staged sequence in LoadGameObjectPool from the next Update.
        beLoadGamePool = true;
        loadprogress = 0;
        this.gameObject.SetActive(true);
    }

    void LoadGameObjectPool()
    {
        if (!beLoadGamePool)
            return;
        // Stages by value: up to about 0.12 the bar only climbs 0.01 per frame, and the step in
        // the 0.11 to 0.12 band starts StartLoadPool.
        if (loadprogress <= 0.1f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.11f)
        {
            loadprogress += 0.01f;
        }
        else if (loadprogress <= 0.12f)
        {
            loadprogress += 0.01f;
            StartCoroutine(StartLoadPool());
        }
        else if (loadprogress <= 0.95f)
        {

            // From there the bar climbs toward 0.95 and is held at 0.95 while the Data load exists
            // and is not done.
            loadprogress += 0.01f;
            if (SceneAsyncOperation_loadpool != null && !SceneAsyncOperation_loadpool.isDone)
            {
                if (loadprogress > 0.95f)
                {
                    loadprogress = 0.95f;
                }
            }
        }
        else if (loadprogress <= 1)
        {
            // The last stretch from 0.95 to 1 takes about five frames. On reaching 1 the flag is
            // cleared, the panel is hidden and the chapter goal UI is opened.
            loadprogress += 0.01f;
            if (loadprogress >= 1)
            {
                beLoadGamePool = false;
                this.gameObject.SetActive(false);
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelChapterGoal);
            }

        }
        progressImg.fillAmount = loadprogress;
        progressNum.text = ((int)(progressImg.fillAmount * 100)).ToString() + "%";
    }

    public IEnumerator StartLoadPool()
    {
        // Until this wait ends the field stays null, which LoadGameObjectPool treats as no load to
        // wait for.
        yield return new WaitForEndOfFrame();
        SceneAsyncOperation_loadpool = Application.LoadLevelAsync("Data");
    }
}
