/*
 * Lets the user drag an image with the pointer and snaps it back to its starting local position
 * when the drag ends. On release, if OtherCollision.isTrigger is false, it posts CHANGE_MODEL with
 * value 3; an UPDATE_QUEST notification also resets the image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core;

public class DragImage : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{ 	
	public Image image;

	private Vector2 oldpos;
	// Use this for initialization
	void Awake()
	{
		Init();
	}

	void Init()
	{
		 // The resting position is captured once in Awake, so moving the image in the editor later
		 // won't change where it returns.
		 oldpos=image.transform.localPosition;

		 Singleton<Notification>.getSingleton().AddObserver(NotifyEvent.UPDATE_QUEST, UpdateImagePos);
	}
	void OnDestroy()
	{
		 // Pairs with the registration made in Init.
		 Singleton<Notification>.getSingleton().RemoveObserver(NotifyEvent.UPDATE_QUEST, UpdateImagePos);
	}
	public void OnBeginDrag(PointerEventData eventData)
	{
		image.transform.position = Input.mousePosition;

	}
	public void OnDrag(PointerEventData eventData)
	{
		image.transform.position = Input.mousePosition;
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		if (!OtherCollision.isTrigger)
		{
			Singleton<Notification>.getSingleton().Post(NotifyEvent.CHANGE_MODEL, 3);
		}
		image.transform.localPosition = oldpos;
	}
	private void UpdateImagePos(object num)
	{
		image.transform.localPosition = oldpos;
	}
}
