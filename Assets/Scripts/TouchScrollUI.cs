/*
 * Scrolls this object vertically with the first touch, but only while dragging is on. Start
 * switches dragging off, and setDragging is the only way to switch it on.
 */
using UnityEngine;

public class TouchScrollUI : MonoBehaviour {

	public int scrollMin = -1000;
	public int scrollMax = 1000;
	private bool dragging;
	private RectTransform scrollPosition;
	private float scrollAmount;

	void Start () {
		setDragging (false);
	}
	
	void Update () {
		if ((dragging == true) && (Input.touchCount > 0))
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Moved)
			{
				// Dead zone: a vertical move of 2 pixels or less in a frame is ignored, so a 2 px
				// move does nothing and a 3 px move scrolls.
				if ((touch.deltaPosition.y > 2f) || (touch.deltaPosition.y < -2f))
				{
					// The search starts at this object itself, so it returns the object's own
					// RectTransform when it has one.
					scrollPosition = GetComponentInParent<RectTransform>();
					// This is the world-space y, so scrollMin and scrollMax bound a world position
					// rather than an anchored offset.
					scrollAmount = scrollPosition.position.y;
					// Scrolls twice the finger movement, e.g. a 5 px drag moves 10 units, kept between
					// scrollMin and scrollMax.
					scrollAmount += touch.deltaPosition.y * 2;
					scrollAmount = Mathf.Clamp(scrollAmount, scrollMin, scrollMax);
				
					scrollPosition.position = new Vector3(scrollPosition.position.x, scrollAmount, scrollPosition.position.z);
				}
			}
		}
	}
	
	public bool getDragging () {
		return dragging;
	}
	
	public void setDragging (bool paramDragging) {
		dragging = paramDragging;
	}
}
