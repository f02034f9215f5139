using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[Serializable]
public class dragUpDown : MonoBehaviour
{

	public float speed;
	public bool freeze;

	public void Start()
	{

	}

	public void Update()
	{
		// Exactly two touches never rotate; one or three or more do.
		if (Input.touchCount > 0 && Input.touchCount != 2)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved && !EventSystem.current.IsPointerOverGameObject())
			{
				var i = 0;
				var touches = Input.touches;
				int count = touches.Length;
				while (i < count)
				{
					if (!EventSystem.current.IsPointerOverGameObject(
						    touches[i].fingerId) && !freeze)
					{
						var dir = touches[i].deltaPosition;
						// Vertical drag only: delta.y times speed gives degrees about world X.
						transform.Rotate(dir.y * speed, 0, 0, Space.World);
					}
					++i;
				}
			}
		}
	}

}
