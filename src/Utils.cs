using UnityEngine;

public static class Utils
{
	public static bool				gameScene;
	// The location the game was started for: "Lower park", "Town" or "Stadion"
	public static string			currentLocation		= "Lower park";
	public static bool				reclameNow;
	// Points waiting to be added: Player adds them and clears it
	public static int				newAddPlayerPoints;

	public static SoundManaged		SoundManaged;
	public static MusicManaged		MusicManaged;
	public static TextModel			TextModel			= new TextModel();
	public static PopupController	popupController;
}
