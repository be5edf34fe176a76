/*
 * Keeps at most one popup: showPopup clones a Resources prefab unless one is already open, and
 * closePopup destroys it so the next can show.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
	public bool				currentPopupStatus;
	private GameObject		currentPopup;

	void Awake()
	{
		Utils.popupController = this;
	}

	public void showPopup(string path)
	{
		if(currentPopupStatus)
			return;
		currentPopupStatus = true;
		currentPopup = Instantiate(Resources.Load(path)) as GameObject;
	}

	public void closePopup()
	{
		Destroy(currentPopup);
		currentPopupStatus = false;
	}
}
