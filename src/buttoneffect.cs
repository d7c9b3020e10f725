using UnityEngine;

/// <summary>
/// The option screen's +/- buttons: each flag is true while its button is held down, and optionstatus
/// moves the value while it is.
/// </summary>
public class buttoneffect : MonoBehaviour {

	public static bool testbgmup;
	public static bool testbgmdown;
	public static bool testseup;
	public static bool testsedown;
	public static bool testserifup;
	public static bool testserifdown;

	//押したとき（button は押したボタンの名前）
	public void down (string button) {
		hold (button, true);
	}

	//離したとき
	public void up (string button) {
		hold (button, false);
	}

	void hold (string button, bool held) {
		if (button == "bgmup") testbgmup = held;
		if (button == "bgmdown") testbgmdown = held;
		if (button == "seup") testseup = held;
		if (button == "sedown") testsedown = held;
		if (button == "serifup") testserifup = held;
		if (button == "serifdown") testserifdown = held;
	}
}
