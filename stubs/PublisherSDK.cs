// Stand-in for the publisher's SDK (actions, plus buttons, exit dialog, toasts), which can't be
// had here: each component sets mee / instance when it is added, and prints what it is asked.
using UnityEngine;

public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public const int MENU_page = 1;

	void Awake() { mee = this; }
	public void runActions(int page, int count) { Debug.Log("SDK: actions for page " + page); }
	public void jarToast(string message) { Debug.Log("SDK toast: " + message); }
}

public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;

	void Awake() { mee = this; }
	public void ShoweButtons() { Debug.Log("SDK: plus buttons shown"); }
	public void HideButtons() { Debug.Log("SDK: plus buttons hidden"); }
}

public class WebViewExit : MonoBehaviour
{
	public static WebViewExit instance;

	void Awake() { instance = this; }
	public void ShowExit() { Debug.Log("SDK: exit dialog shown"); }
}
