/*
 * Opens the log panel when two pointer presses on this object come less than doubleClickTime
 * seconds apart.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HelperLogPicker : MonoBehaviour, IPointerDownHandler 
{
	[SerializeField] float	doubleClickTime;
	float						lastTime;
	HelperLog					log;

	void Start()
	{
		log = HelperSystem.Log;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (Time.time - lastTime < doubleClickTime)
		{
			log.ShowLog(true);
		}

		lastTime = Time.time;
	}
}
