/*
 * Rotates and zooms a model from touch input unless Freeze is set. Two fingers moving at once
 * pinch-zoom ZoomAxis, and other touch counts drag-rotate HorizontalAxis and VerticalAxis. Zoom is
 * tracked twice: as the CurrentZoom counter, which is checked against MinZoom and MaxZoom, and as
 * ZoomAxis's scale, which moves by ZoomSpeed per qualifying frame. The step size comes from these
 * fields, not from how far the fingers moved.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchModelInteraction : MonoBehaviour {

	public bool Freeze;
	public bool ZoomIn;
	public bool ZoomOut;
	public float CurrentZoom;
	public float MaxZoom;
	public float MinZoom;
	public float ZoomFactor;
	public float ZoomSpeed;
	public GameObject HorizontalAxis;
	public GameObject VerticalAxis;
	public GameObject ZoomAxis;
	public float MinPinchSpeed;
	public float VarianceInDistances;

	public Vector2 PrevDist = new Vector2(0.0F, 0.0F);
	public Vector2 CurDist = new Vector2(0.0F, 0.0F);
	public float TouchDelta;
	public float SpeedTouch0;
	public float SpeedTouch1;

	public float DragSpeed;

	void Update()
	{
		if(Freeze == false)
		{
			if(Input.touchCount == 2)
			{
				if(Input.GetTouch (0).phase == TouchPhase.Moved && Input.GetTouch (1).phase == TouchPhase.Moved)
				{
					CurDist = Input.GetTouch (0).position - Input.GetTouch (1).position;
					// The previous separation is rebuilt by subtracting each finger's
					// deltaPosition from its current position.
					PrevDist = ((Input.GetTouch (0).position - Input.GetTouch (0).deltaPosition) - (Input.GetTouch (1).position - Input.GetTouch (1).deltaPosition));
					// The value is positive when the fingers spread apart and negative when they
					// close.
					TouchDelta = CurDist.magnitude - PrevDist.magnitude;
					// Speeds are in pixels per second, and both fingers must exceed MinPinchSpeed
					// before any zoom happens.
					SpeedTouch0 = Input.GetTouch (0).deltaPosition.magnitude / Input.GetTouch (0).deltaTime;
					SpeedTouch1 = Input.GetTouch (1).deltaPosition.magnitude / Input.GetTouch (1).deltaTime;
					
					// With VarianceInDistances 0, a change of 1 pixel or less, including no
					// change, counts as closing and shrinks the scale. The bound is checked before
					// the step, so MinZoom 1, CurrentZoom 1.5 and ZoomFactor 1 leave the counter
					// at 0.5.
					if((TouchDelta + VarianceInDistances <= 1) && (SpeedTouch0 > MinPinchSpeed) && (SpeedTouch1 > MinPinchSpeed) && (CurrentZoom > MinZoom) ) {
						CurrentZoom -= ZoomFactor;
						ZoomAxis.transform.localScale = new Vector3 (ZoomAxis.transform.localScale.x - (ZoomSpeed), ZoomAxis.transform.localScale.y - (ZoomSpeed), ZoomAxis.transform.localScale.z - (ZoomSpeed));
					}
					
					// This branch is the exact complement of the threshold above, so a qualifying
					// frame always zooms one way or the other unless the counter has hit its
					// bound.
					if((TouchDelta + VarianceInDistances > 1) && (SpeedTouch0 > MinPinchSpeed) && (SpeedTouch1 > MinPinchSpeed) && (CurrentZoom < MaxZoom))
					{
						CurrentZoom += ZoomFactor;
						ZoomAxis.transform.localScale = new Vector3 (ZoomAxis.transform.localScale.x + (ZoomSpeed), ZoomAxis.transform.localScale.y + (ZoomSpeed), ZoomAxis.transform.localScale.z + (ZoomSpeed));
					}
				}
			}
			
			//Train for 1 touch to pan
			if(Input.touchCount > 0)
			{
				// Panning runs for any touch count except 2 when finger 0 moves. It is skipped
				// when that finger is over UI.
				if(Input.touchCount != 2)
				{
					if(Input.GetTouch (0).phase == TouchPhase.Moved && !EventSystem.current.IsPointerOverGameObject())
					{
						// Each touch turns the axes by its own delta.
						foreach(Touch t in Input.touches)
						{
							Vector2 AxisDelta = t.deltaPosition;
							
							// Vertical drag turns VerticalAxis about the world X axis, and
							// horizontal drag turns HorizontalAxis about its own Y axis, inverted.
							VerticalAxis.transform.Rotate (AxisDelta.y*DragSpeed, 0.0F, 0.0F, Space.World);
							HorizontalAxis.transform.Rotate (0.0F, -AxisDelta.x*DragSpeed, 0.0F);
						}
					}
				}
			}
		}
	}
}
