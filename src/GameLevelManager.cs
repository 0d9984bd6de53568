using UnityEngine;

/// <summary>
/// Holds the level's item stock and the keys of this run, and reads presses on the item buttons,
/// the pause button and the overlay's resume button.
/// </summary>
public class GameLevelManager : MonoBehaviour {
	
	public GameObject pause_ovr;
	public GameObject pauseButton;
	public KeyHud keyHud;
	
	//ITEM STOCK:
	public int balloonQuantity;
	public int hopperQuantity;
	public int ladderQuantity;
	public int marshMallowQuantity;
	public int stickQuantity;
	public int CushionQuantity;
	
	//ITEM PREFABS:
	public GameObject balloon;
	public GameObject hopper;
	public GameObject ladder;
	public GameObject marshMallow;
	public GameObject stick;
	public GameObject cushion;
	
	private int keyCount;
	private bool buttonDown;
	
	void Awake()
	{
		// A win or stuck screen may have left time stopped in the scene before.
		Time.timeScale = 1f;
		// An item with no stock in the scene has its button off from the start.
		EntityButtonCheck();
	}
	
	void Update()
	{
		if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
		{
			if (!buttonDown)
			{
				buttonDown = true;
				Ray ray = Input.GetMouseButton(0) ? Camera.main.ScreenPointToRay(Input.mousePosition) : Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				
				if (Physics.Raycast(ray, out hit, 20))
				{
					HUDControl itemButton = hit.collider.GetComponent<HUDControl>();
					if (itemButton != null)
					{
						MakeItem(itemButton, hit.point);
					}
					else if (hit.collider.gameObject == pauseButton)
					{
						pause_ovr.SetActiveRecursively(true);
						pause_ovr.GetComponent<Overlay>().DisplayScreen("Pause");
						Time.timeScale = 0f;
					}
					else if (hit.collider.gameObject == pause_ovr.GetComponent<Overlay>().resumeButton)
					{
						pause_ovr.GetComponent<Overlay>().DisplayScreen("Reset");
						Time.timeScale = 1f;
					}
				}
			}
		}
		
		// Each press is handled once, until every touch and the mouse button are released.
		if (Input.touchCount == 0 && !Input.GetMouseButton(0))
		{
			buttonDown = false;
		}
	}
	
	/// <summary>
	/// Makes the button's item at the pointer for dragging; camera panning waits until it is placed.
	/// </summary>
	private void MakeItem(HUDControl itemButton, Vector3 point)
	{
		GameObject prefab = null;
		switch (itemButton.type)
		{
			case HUDControl.types.Balloon: prefab = balloon; break;
			case HUDControl.types.Hopper: prefab = hopper; break;
			case HUDControl.types.Ladder: prefab = ladder; break;
			case HUDControl.types.Marsh: prefab = marshMallow; break;
			case HUDControl.types.Stick: prefab = stick; break;
			case HUDControl.types.Trampoline: prefab = cushion; break;
		}
		GameObject item = Instantiate(prefab, point, Quaternion.identity) as GameObject;
		item.GetComponent<GameEntity>().HUDNumber = itemButton;
		Camera.main.GetComponent<CameraMovement>().canMove = false;
	}
	
	public void KeyCollected()
	{
		keyCount++;
		keyHud.UpdateInt();
	}
	
	public int GetKeyCount()
	{
		return keyCount;
	}
	
	/// <summary>
	/// Switches off the button of each item whose stock is used up; HUDControl switches it on again
	/// when one is replenished.
	/// </summary>
	public void EntityButtonCheck()
	{
		ButtonCheck("Balloon Button", balloonQuantity);
		ButtonCheck("Hopper Button", hopperQuantity);
		ButtonCheck("Ladder Button", ladderQuantity);
		ButtonCheck("Marsh Mallow Button", marshMallowQuantity);
		ButtonCheck("Stick Button", stickQuantity);
		ButtonCheck("Trampo Button", CushionQuantity);
	}
	
	private void ButtonCheck(string buttonName, int quantity)
	{
		GameObject button = GameObject.Find(buttonName);
		if (button != null && quantity <= 0)
		{
			button.collider.enabled = false;
		}
	}
}
