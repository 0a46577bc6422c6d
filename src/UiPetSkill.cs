/*
 * Grows a pet's big model, shows its skill, then shrinks it back. While Idle and growing, scale
 * rises by a fixed per-second step; after moveTime seconds Show plays and the skill objects
 * appear. When Show completes, the model returns to Idle and shrinks by the same step, then the
 * current pet's UIRole switches to its small model. OnDisable restores the original scale and
 * hides the skill objects.
 */
using UnityEngine;
using Spine.Unity;

public class UiPetSkill : RoleBase
{
    public Animator petBigAni;
    public Vector3 petAnimatorScale;
    [System.NonSerialized]
    public Vector3 OriScale;
    public float moveTime;
    public NormalSkill ShowSkill;

    public Transform skillEffect;

    private float curMoveTime;

    private bool isComeBig;//从小到大

    void Awake()
    {
        OriScale = petBigAni.transform.localScale;
    }

    void OnEnable()
    {
        isComeBig = true;
        // Example: OriScale (1,1,1), petAnimatorScale (3,3,3) and moveTime 0.5 give a step of
        // (4,4,4) per second; a moveTime of 0 yields infinite components.
        scaleStep = (petAnimatorScale - OriScale) / moveTime;
        curMoveTime = 0;
    }

    private Vector3 scaleStep = Vector3.zero;
    void Update()
    {
        animaInfo = petBigAni.GetCurrentAnimatorStateInfo(0);
        if (animaInfo.IsName("Idle"))
        {
            if (isComeBig)
            {
                petBigAni.transform.localScale += scaleStep * Time.deltaTime;
                curMoveTime += Time.deltaTime;
                // The check repeats each frame until the animator reports Show, and scale may pass
                // petAnimatorScale by up to one frame's step.
                if (curMoveTime > moveTime)
                {
                    petBigAni.Play("Show");
                    ShowSkill.gameObject.SetActive(true);
                    if (skillEffect != null)
                    {
                        skillEffect.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                petBigAni.transform.localScale -= scaleStep * Time.deltaTime;
                curMoveTime += Time.deltaTime;
                if (curMoveTime > moveTime)
                {
                    // Calls on later frames too until the big model is swapped away, while the
                    // shrink continues.
                    SelectManager.self.uiPets[DataManager.Instance.curPetI].SetBigPetShow(false, true);
                }
            }
        }
        else if (animaInfo.IsName("Show"))
        {
            // normalizedTime reaches 1 when the first pass of Show has finished.
            if (animaInfo.normalizedTime >= 1)
            {
                petBigAni.Play("Idle");
                isComeBig = false;
                curMoveTime = 0;
                ShowSkill.gameObject.SetActive(false);
                if (skillEffect != null)
                {
                    skillEffect.gameObject.SetActive(false);
                }
            }
        }

    }
    void OnDisable()
    {
        petBigAni.transform.localScale = OriScale;
        ShowSkill.gameObject.SetActive(false);
        if (skillEffect != null)
        {
            skillEffect.gameObject.SetActive(false);
        }
    }


}
