/*
 * Shows an overlay with an optional highlight moved onto a target, an optional positioned text tip
 * and a dimming background. Clicks on it go to the first object beneath that has an
 * EventTriggerListener. With auto-hide set, the background is hidden and clicks are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PanelTip : MonoBehaviour, IPointerClickHandler {
	public	GameObject	bg;
	public	Transform 	tipTF;
	public	Text		tipText;
	public	Transform 	lightTf;
	[System.NonSerialized]
	public  bool isAutoHide;

	public void Init( bool isShowLight, Transform lightPos, bool isShowTip, string tip, Vector3 tipPos, bool isHideAuto, float hideTime)
	{
		if (isShowLight) {
            Vector3 pos = lightPos.position;
            // Only x and y follow the target; the highlight keeps its own z.
            pos.z = lightTf.position.z;
            lightTf.position = pos;
			lightTf.gameObject.SetActive (true);
		}
		if (isShowTip) {
			tipText.text = tip;
			tipTF.localPosition = tipPos;
			tipTF.gameObject.SetActive (true);
		}
		isAutoHide = isHideAuto;
		// Auto-hide hides the background, and OnPointerClick then drops every click.
		if (isAutoHide) {			
			bg.SetActive (false);
		}
	}

	public void SetBGAlpha(bool isTransparent)
	{
		// Either fully transparent or 70 percent black.
		bg.GetComponent<Image> ().color = 
			(isTransparent ? new Color(0, 0, 0, 0) : new Color(0, 0, 0, 0.7f));
	}

	public void OnPointerClick( PointerEventData eventData )
	{
		if (isAutoHide) {
			return;
		}
		this.PassEvent(eventData, ExecuteEvents.pointerClickHandler);
	}

	/// <summary>
	/// 向下层传入事件
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="function">Function.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public void PassEvent<T>( PointerEventData data, ExecuteEvents.EventFunction<T> function)
		where T : IEventSystemHandler
	{
		List<RaycastResult> results = new List<RaycastResult>();
		// Collects every hit under the pointer, including this overlay itself.
		EventSystem.current.RaycastAll(data, results);
		GameObject current = data.pointerCurrentRaycast.gameObject;
		for( int i = 0; i < results.Count; i++)
		{
			// Skips the object that took the click; the first other hit with an
			// EventTriggerListener gets it and the loop stops, so nothing happens when none has
			// one.
			if( current != results[i].gameObject)
			{
				if (results [i].gameObject.GetComponent<EventTriggerListener> () != null) {
					ExecuteEvents.Execute( results[i].gameObject, data, function);
					break;
				}
			}
		}
	}
}
