using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Five-card carousel. Card i sits in slot (i + firstIndex) % 5. Slot 2 is the centre (x 0.1, scale
/// 1), and slots 0 and 4 are the outer pair. tfPetCard, goSelect and imgBg each need five entries.
/// </summary>
public class PanelParadiseLost : MonoBehaviour
{
   public Transform[] tfPetCard;
   public GameObject[] goUnSelect;
   public GameObject[] goSelect;
   public Image[] imgBg; 



   /// <summary>
   /// Always kept within 0..4.
   /// </summary>
   private int firstIndex;
   /// <summary>
   /// Input cooldown in seconds. Update counts it down, and every move sets it to the total length
   /// of its tweens.
   /// </summary>
   private float changeTime;
   private float[] cardX = new float[] {-12.2f,-6.4f,0.1f,6.8f,12.4f};
   private float[] cardScale = new float[] {0.8f,0.9f,1f,0.9f,0.8f};
   void Awake()
   {
   	firstIndex = 0;
   }

    void Start()
    {
        
    }

    void Update()
    {
        if(changeTime > 0)
        {
        	changeTime = changeTime - Time.deltaTime;
        }
    }

    public void OnClickBefore()
    {
    	if(changeTime > 0)
    	{
    		return;
    	}
    	changeTime = 0.5f;
    	// (7 - firstIndex) % 5 is the card now in slot 2. Adding 5 to 2 keeps the left side
    	// non-negative, since C# % keeps the sign. Example: firstIndex 3 gives card 4, which sits
    	// in slot (4 + 3) % 5 = 2.
    	goSelect[(7 - firstIndex)%5].SetActive(false);
    	Before();
        StartCoroutine(WaitAWhile(delegate()
        {
        	// Runs 0.05 s before the 0.5 s tween ends and reads firstIndex at that moment, so it
        	// marks the new centre card.
        	goSelect[(7 - firstIndex)%5].SetActive(true);
        },0.45f));
    }

    public void OnClickNext()
    {
    	if(changeTime > 0)
    	{
    		return;
    	}
    	changeTime = 0.5f;
    	goSelect[(7 - firstIndex)%5].SetActive(false);
    	Next();
    	  StartCoroutine(WaitAWhile(delegate()
        {
        	goSelect[(7 - firstIndex)%5].SetActive(true);
        },0.45f));
    }

    public void OnClickCard(int index)
    {
    	// Gives the slot of the clicked card. The far-left card needs two Before steps to reach
    	// the centre, and the far-right card needs two Next steps, hence the 1 s cooldown.
    	switch((index + firstIndex)%5)
    	{
    		case 0:
    		if (changeTime > 0)
    		{
    			return;
    		}
    		changeTime = 1f;
    		goSelect[(7 - firstIndex) % 5].SetActive(false);
    		StartCoroutine(MoveTwice(delegate ()
    		  {
    		  	Before();
    		  }));
    		break;
    		case 1:
    		OnClickBefore();
    		break;
    		case 2:
    		OnClickStart();

    		break;
    		case 3:
    		OnClickNext();
    		break;
    		case 4:
    		if (changeTime > 0)
    		{
    			return;
    		}
    		changeTime = 1f;
    		goSelect[(7 - firstIndex) % 5].SetActive(false);
    		StartCoroutine(MoveTwice(delegate ()
    		{
    			Next();
    		}));
    		break;
    	}
    }

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelParadiseLost);
    }

    public void OnClickStart()
    {

    }

    private void Before()
    {
    	// Adding 1 moves every card one slot right. Next adds 4, which is minus 1 modulo 5.
    	firstIndex = (firstIndex + 1) % 5;
    	UpdateDisplay();
    	for(int i =0;i < tfPetCard.Length;i++)
    	{
    		tfPetCard[i].DOMoveX(cardX[(i + firstIndex)%5],0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleX(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleY(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);

        }
    }

    private void Next()
    {
    	firstIndex = (firstIndex + 4) % 5;
    	UpdateDisplay();
    	for(int i =0;i < tfPetCard.Length;i++)
    	{
    		tfPetCard[i].DOMoveX(cardX[(i + firstIndex)%5],0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleX(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);
            tfPetCard[i].DOScaleY(cardScale[(i + firstIndex) % 5], 0.5f).SetEase(Ease.Linear);

        }
    }

    private IEnumerator WaitAWhile(System.Action function,float t)
    {
    	yield return new WaitForSeconds(t);
    	function();
    }

    private IEnumerator MoveTwice(System.Action function)
    {
    	function();
    	yield return new WaitForSeconds(0.5f);
    	// The second step starts when the first 0.5 s tween ends. The highlight returns at 0.95 s,
    	// inside the 1 s cooldown.
    	function();
    	yield return new WaitForSeconds(0.45f);
    	goSelect[(7 - firstIndex)%5].SetActive(true);
    }

    private void UpdateDisplay()
    {
    	// The centre card gets the highest sibling index of these calls, and the outer pair the
    	// lowest. Backdrop alpha rises from 0 at the centre to 0.5 at the edges.
    	tfPetCard[(7 - firstIndex)%5].SetSiblingIndex(3);
    	tfPetCard[(6 - firstIndex) % 5].SetSiblingIndex(2);
    	tfPetCard[(8 - firstIndex) % 5].SetSiblingIndex(2);
    	tfPetCard[(5 - firstIndex) % 5].SetSiblingIndex(1);
    	tfPetCard[(9 - firstIndex) % 5].SetSiblingIndex(1);
    	imgBg[(5 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0.5f;
    	imgBg[(6 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0.25f;
    	imgBg[(7 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0f;
    	imgBg[(8 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0.25f;
    	imgBg[(9 - firstIndex) % 5].GetComponent<CanvasGroup>().alpha = 0.5f;
    }
}
