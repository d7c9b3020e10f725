/*
 * Loads three settings from PlayerPrefs (default 70) and keeps each as a counter three times its
 * value. Each frame it publishes them to static fields and steps them from buttoneffect flags.
 * Depending on the camera's height, it either saves them or shows them.
 */
using UnityEngine;
using UnityEngine.UI;

public class optionstatus : MonoBehaviour {
	private const string BGM_score = "bgm";
	private const string SE_score = "se";
	private const string Serif_score =  "serif";

	public GameObject camera;

	[SerializeField]
	private Text bgmText;
	[SerializeField]
	private Text seText;
	[SerializeField]
	private Text serifText;

	public static int BGMVolume;
	public static int SEVolume;
	public static int intervalForCharacterDisplay;

	private int i;
	private int bgm;
	private int se;
	private int chara;

	void Start () {
	
		BGMVolume = PlayerPrefs.GetInt (BGM_score, 70);
		SEVolume = PlayerPrefs.GetInt (SE_score, 70);
		intervalForCharacterDisplay = PlayerPrefs.GetInt (Serif_score, 70);
		// Tripling means a flag that stays true changes its counter by one per frame, so the value
		// moves by one every three frames.
		bgm = BGMVolume * 3;
		se = SEVolume * 3;
		chara = intervalForCharacterDisplay * 3;

	}
	void Update () {

		BGMVolume = bgm/3;
		SEVolume = se/3;
		intervalForCharacterDisplay = chara/3;

// Above this height, values are saved every frame and the labels are blanked.
if (camera.transform.position.y > -5.4f) {
			PlayerPrefs.SetInt (BGM_score, BGMVolume);
			PlayerPrefs.SetInt (SE_score, SEVolume);
			PlayerPrefs.SetInt (Serif_score, intervalForCharacterDisplay);
			bgmText.text = string.Empty;
			seText.text = string.Empty;
			serifText.text = string.Empty;
		}



		if (camera.transform.position.y < -5.399f) {
			bgmText.text = BGMVolume.ToString();
			seText.text = SEVolume.ToString();
			serifText.text = intervalForCharacterDisplay.ToString();

		}


		// Limits test the value computed at the top of the frame. From 297 the counter reaches
		// 300, which is value 100. Going down from 3, it stops at 2, which is still value 0.
		if (buttoneffect.testbgmup && BGMVolume < 100) {
			bgm++;
		}
		if (buttoneffect.testbgmdown && BGMVolume > 0) {
			bgm--;
		}
		if (buttoneffect.testseup && SEVolume < 100) {
			se++;
		}
		if (buttoneffect.testsedown && SEVolume > 0) {
			se--;
		}
		if (buttoneffect.testserifup && intervalForCharacterDisplay < 100) {
			chara++;
		}
		if (buttoneffect.testserifdown && intervalForCharacterDisplay > 0) {
			chara--;
		}

	}
}
