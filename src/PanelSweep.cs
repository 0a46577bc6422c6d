/*
 * Runs a stage sweep. Each click spends energy and rolls rewards from the chapter's produce config
 * into up to ten reward rows. It adds the rewards to the inventory and switches the view from the
 * sweep section to the results section. Start loads the produce entries and wires the buttons,
 * OnButtonClick picks single or ten-times mode, OnClickSweep checks and deducts energy, GetItem
 * fills the rows and OrderRhythm sizes and places the list. In ten-times mode OrderRhythm only
 * sets the isMove state, and Update then steps the list position across later frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelSweep : MonoBehaviour {
	public Button btnSweep;
	public Button btnSweepTen;
	public Button btnBack;
	public	Button	btnAgain;
	public	Button	btnGiveUp;

	public	Text 	textCurrentEnergy;
	public	Text	firstGetText;

	public	Transform	sweep;
	public	Transform	sweepSuccess;

	public RectTransform things;

	// sweepSuccess
	public	GameObject[]	goReward;
	public	GameObject[]	goItems;
	/// <summary>
	/// Each of these five arrays is one reward column, indexed by row; ClearItem touches indices 0
	/// to 9, so every array needs at least ten entries.
	/// </summary>
	public	Item[]			item1;
	public	Item[]			item2;
	public	Item[]			item3;
	public	Item[]			item4;
	public	Item[]			item5;

	public float rhtthmTime;
	/// <summary>
	/// Energy cost of one run, set to 1 in Start; a ten-times sweep costs sweepEnergy * sweepCount.
	/// </summary>
	int sweepEnergy;
	int sweepCount;
	bool isTen;
	/// <summary>
	/// Semicolon-separated reward entries from the chapter config, filled in Start and parsed entry
	/// by entry in GetItem.
	/// </summary>
	string[] produce;

	/// <summary>
	/// Scroll animation state: OrderRhythm sets it in ten-times mode and Update reads it.
	/// </summary>
	bool isMove;
	float interValTm;
	int moveCnt;

	void Start () 
	{
		// Without a chapter goal panel the method returns before the buttons are wired and before
		// produce is loaded, so clicks do nothing and produce stays null.
		if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelChapterGoal) == null)
			return;
		EventTriggerListener.Get(btnSweep.gameObject).SetEventHandle( EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnSweepTen.gameObject).SetEventHandle( EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnAgain.gameObject).SetEventHandle( EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnGiveUp.gameObject).SetEventHandle( EnumTouchEventType.OnClick, OnButtonClick);
		sweepEnergy = 1;
		sweepCount = 0;
		isTen = false;
		// A negative selection is clamped to 0; the table is read as [chapter][chapter + 1], so
		// chapter 2 reads [2][3].
		int chapter = DataManager.Instance.selectChapterI > 0 ? DataManager.Instance.selectChapterI : 0;
		StageProduce_Data stageProduce = ConfigData.Instance().levelProduceConfigData [chapter] [chapter + 1];
		produce = stageProduce.produces2.Split (';');
		// Hides every reward slot so none shows until a sweep fills it.
		ClearItem ();
	}

	void ClearItem()
	{
		for (int i = 0; i < 10; i++) {
			item1 [i].gameObject.SetActive(false);
			item2 [i].gameObject.SetActive(false);
			item3 [i].gameObject.SetActive(false);
			item4 [i].gameObject.SetActive(false);
			item5 [i].gameObject.SetActive(false);
		}
	}


	void Update()
	{
		textCurrentEnergy.text = string.Format ("{0}", EnargyManager.self.CurEnargy);
		if (isMove) {
			if (interValTm <= 0) {
				moveCnt++;
				// Y is (63 + n) * n with n = moveCnt - 1: moveCnt 1 gives 0, 2 gives 64, and 10
				// gives 72 * 9 = 648. The single-sweep placement in OrderRhythm uses the same
				// formula.
				Tool.SetLocalPositionY (things, (63 + (moveCnt - 1)) * (moveCnt - 1));
				interValTm = 10;
				// The tenth step ends the animation and clears the interval.
				if (moveCnt >= 10) {
					isMove = false;
					interValTm = 0;
				}
			} else {
				interValTm -= Time.unscaledTime;
			}
		}
	}

	void OnButtonClick( GameObject go, object _args, params object[] _params )
	{
		if (go == btnSweep.gameObject) {
			isTen = false;
			sweepCount = 1;
			OnClickSweep ();
		}
		else if (go == btnSweepTen.gameObject) {
			isTen = true;
			sweepCount = 10;
			OnClickSweep ();
		} 
		else if (go == btnAgain.gameObject) {
			// Again keeps the previous mode: a single sweep is reset to one run, a ten-times sweep
			// keeps sweepCount at 10.
			if (!isTen) {
				sweepCount = 1;
			}
			OnClickSweep ();
		}
		else if (go == btnGiveUp.gameObject) {
			OnClickGiveUp ();
		}
	}

	public void OnClickSweep()
	{
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		StopAllCoroutines ();
		// For a single sweep the only row filled is sweepCount - 1, which is row 0 when sweepCount
		// is 1.
		if (!isTen) {
			// With too little energy the popup opens on page 3 and the method returns before any
			// energy is deducted or the view changes.
			if (EnargyManager.self.CurEnargy < sweepEnergy) {
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ().Init (3);
				return;
			}
			EnargyManager.self.CurEnargy -= sweepEnergy;
			ClearItem ();
			GetItem (sweepCount - 1, 1);
			OrderRhythm (sweepCount - 1, sweepCount);
		} else {
			// The ten-times cost is sweepEnergy * sweepCount, which is 10 with the default cost of
			// 1.
			if (EnargyManager.self.CurEnargy < sweepEnergy * sweepCount) {
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelTanChu);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ().Init (3);
				return;
			}
			EnargyManager.self.CurEnargy -= sweepEnergy * sweepCount;
			ClearItem ();
			GetItem (0, 10);
			OrderRhythm (0, 10);
		}
		// Switches from the sweep section to the results section only after the rewards are
		// granted.
		sweep.gameObject.SetActive (false);
		sweepSuccess.gameObject.SetActive (true);
	}

	void OrderRhythm(int start, int end)
	{
		// Rows are hidden first and shown again after layout, so each reused row is re-activated.
		for (int row = start; row < end; row++) {
			goReward [row].SetActive (false);
			goItems [row].SetActive (false);
		}
		// Height grows by 136.6 per row: one row gives 136.6 and ten rows give 1366.
		things.sizeDelta = new Vector2 (524, 136.6f * end);
		if (isTen) {
			// moveCnt 0 and an interval of 0 make the next Update take the first step at once.
			isMove = true;
			moveCnt = 0;
			interValTm = 0;
			firstGetText.text = LanguageManager.instance.GetString ("第一次奖励");
		} else {
			// With one row, end 1 gives (63 + 0) * 0 = 0, so the single row sits at the top.
			Tool.SetLocalPositionY (things, (63 + (end - 1)) * (end - 1));
			firstGetText.text = LanguageManager.instance.GetString ("本次奖励");
		}
		for (int row = start; row < end; row++) {
			goReward [row].SetActive (true);
			goItems [row].SetActive (true);
			// The receive sound is triggered once per row, ten times in a ten-times sweep, all in
			// the same frame.
			SoundManager.self.SetEffectAC(SoundManager.self.recieve);
		}
	}

	public void OnClickGiveUp()
	{
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		// Hides both sections and resets the popup to page 1. The popup is fetched through
		// GetUIObject without being opened here, so it must already exist.
		StopAllCoroutines ();
		sweep.gameObject.SetActive (false);
		sweepSuccess.gameObject.SetActive (false);
		Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelTanChu).GetComponent<PanelTanChu> ().Init (1);
	}

	void GetItem(int index, int times)
	{
		
		// The loop moves index itself until it reaches index + times, filling rows index to index
		// + times - 1; (0, 10) fills rows 0 to 9.
		for (int i = index + times; index < i; index++) {
			// Only the first five entries are read, one per reward column.
			for (int j = 0; j < Mathf.Min(produce.Length, 5); j++) {
				string[] fields = produce [j].Split (',');
				// An entry needs exactly five comma fields: 0 is the item id, 2 and 3 the count
				// bounds, 4 the drop chance; field 1 is not read. int.Parse throws on a
				// non-numeric field.
				if (fields.Length != 5) {
					continue;
				}
				ItemIdEnum itemIdEnum = (ItemIdEnum)int.Parse (fields [0]);
				int min = int.Parse (fields [2]);
				int max = int.Parse (fields [3]);
				float weight = float.Parse (fields [4], System.Globalization.CultureInfo.InvariantCulture);
				float r = Random.Range (0f, 1f);
				// The weight acts as a drop chance: weight 0.3 with roll 0.5 is skipped, and a
				// weight of 1 or more always passes.
				if (r > weight) {
					continue;
				}
				// Integer Random.Range excludes max, so min 1 and max 4 yields 1, 2 or 3.
				int count = Random.Range (min, max);
				if (j == 0) {
					item1 [index].gameObject.SetActive (true);
					item1 [index].SetInit (itemIdEnum, count);
				} else if (j == 1) {
					item2 [index].gameObject.SetActive (true);
					item2 [index].SetInit (itemIdEnum, count);
				} else if (j == 2) {
					item3 [index].gameObject.SetActive (true);
					item3 [index].SetInit (itemIdEnum, count);
				} else if (j == 3) {
					item4 [index].gameObject.SetActive (true);
					item4 [index].SetInit (itemIdEnum, count);
				} else if (j == 4) {
					item5 [index].gameObject.SetActive (true);
					item5 [index].SetInit (itemIdEnum, count);
				}
				// Each grant is added and saved at once, so a ten-times sweep can save up to 50
				// times.
				Payment.Instance.AddItem (itemIdEnum, count);	// 获得道具  扫荡
				DataManager.Instance.SetSaveData ();
			}
		}
	}
}
