/*
 * Runs one battle stage. Each frame it counts frames and seconds, adds to a spendable cost pool,
 * spawns the stage's enemy waves at fixed frame counts, and counts down three timed special
 * effects. A unit button spends cost and sets CharName and ifShot. While ifShot is set, Update
 * calls Shot, which keeps a preview object under the mouse, and Update lights the grid tile under
 * the cursor that suits the chosen unit. A left click on a tile with a matching tag spawns that
 * unit's moving prefab there under MyCharaHolder, clears ifShot and blanks the highlight. Other
 * scripts read the effect multipliers through the static HPRate, UIHPRate and KAIHUKU methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

	/// <summary>
	/// Rewritten with the current Cost on every frame.
	/// </summary>
	public Text CostLabel;//debug
	/// <summary>
	/// Shows the whole seconds counted in timecont2.
	/// </summary>
	public Text keikatime;
	/// <summary>
	/// Spendable points. Cost gains 1 every 10 frames while isend is true, unit and special buttons
	/// spend it, and a cancelled unit is refunded. It starts at 0 because Start never sets it.
	/// </summary>
	private int Cost;  //  コスト

	/// <summary>
	/// Price of each unit or special. Each buy method checks Cost &gt;= price before subtracting,
	/// so these methods never push Cost below zero.
	/// </summary>
	private int hoheicost = 20; //コスト計算
	private int yumicost = 30;
	private int kiheicost = 40;
	private int toricost = 20;
	private int kaitoricost = 30;
	private int zoucost = 70;
	private int firecost = 100;
	private int mizucost = 100;
	private int kicost = 100;
	/// <summary>
	/// Frames since the last cost gain. Because it starts at 10, the very first Update adds 1 to
	/// Cost.
	/// </summary>
	private int CostInterval = 10; //debug
	/// <summary>
	/// Frames counted while isend is true. The enemy schedules test it for exact equality, so each
	/// scheduled spawn fires on a single frame.
	/// </summary>
	private int TimeControl;
	/// <summary>
	/// True from the moment a unit is paid for until it is placed or cancelled. It drives Shot,
	/// click placement and the hover highlight.
	/// </summary>
	private bool ifShot;
	/// <summary>
	/// Set when the hover code has changed some tile sprite, so that the next hovered frame first
	/// resets every tile.
	/// </summary>
	private bool ifWhite;
	private bool Allwhite;
	/// <summary>
	/// While true, frames, seconds, cost and enemy spawns advance. turai sets it false, and nothing
	/// shown sets it back.
	/// </summary>
	private bool isend;
	//  攻撃するインスタンス
	public GameObject hoheiPrefab; 	//歩兵
	/// <summary>
	/// Each *Prefab is the preview that follows the mouse in Shot. Each *Move is what is actually
	/// spawned on the clicked tile.
	/// </summary>
	public GameObject hoheiMove; //歩兵移動（東
	public GameObject KiheiPrefab; //騎兵
	public GameObject KiheiMove; //騎兵移動
	public GameObject YumiPrefab; //弓兵
	public GameObject YumiMove; //弓兵移動
	public GameObject toriPrefab; //鳥
	public GameObject toriMove; //鳥移動
	public GameObject kaitoriPrefab; //怪鳥
	public GameObject kaitoriMove; //怪鳥移動
	public GameObject zouPrefab; //象
	public GameObject zouMove; //象移動

	//ここから敵のUI
	public GameObject UIhoheiMove; //歩兵
	/// <summary>
	/// These and UIhoheiMove are the enemy prefabs spawned by the stage schedules. Unlike player
	/// units, they are not parented under MyCharaHolder.
	/// </summary>
	public GameObject UIKiheiMove; //騎兵
	public GameObject UIYumiMove; //弓兵
	public GameObject UIToriMove; //鳥
	public GameObject UIkaitoriMove; //怪鳥
	public GameObject UIzouMove; //象
	public GameObject UIdragonMove; //ドラゴン
	public GameObject UInamazuMove; //怪鯰
	//ここまで

	private Vector3 position;
	private Vector3 screenToWorldPointPosition;
	/// <summary>
	/// Preview object created by Shot and moved to the mouse each frame. It is destroyed on
	/// placement or on cancel.
	/// </summary>
	private GameObject follower;
	/// <summary>
	/// Scratch reference to the collider object last clicked or hovered. Both the placement code
	/// and the highlight code in Update reuse it.
	/// </summary>
	private GameObject obj;
	/// <summary>
	/// Grid tiles. Only indices 1 to 50 are used, so the array needs at least 51 entries, and index
	/// 0 is never read. Panels 10, 20, 30, 40 and 50 serve as enemy spawn points.
	/// </summary>
	public GameObject[] allPanels;

	//ここからボタン
	public Button YumiBut;
	public Button KiheiBut;
	public Button hoheiBut;
	public Button toribut;
	public Button kaitoribut;
	public Button zoubut;

	/// <summary>
	/// Tab buttons: OnUnitClicked and OnSpeshalClicked swap these sprites to mark which tab is
	/// selected.
	/// </summary>
	public Button spebut;
	public Sprite spedisable;
	public Sprite speable;

	public Button unibut;
	public Sprite unidisable;
	public Sprite uniable;
	//ここまで

	//キャラクター名（デバッグ用
	private int CharName;
	//タイルの画像
	public Sprite s1s1;
	/// <summary>
	/// Each sXsY sprite is the highlight shown on the tile named "X-Y". The invisible sprite is the
	/// cleared look that every reset writes back.
	/// </summary>
	public Sprite s1s2;
	public Sprite s1s3;
	public Sprite s5s1;
	public Sprite s5s2;
	public Sprite s5s3;
	public Sprite s2s1;
	public Sprite s2s2;
	public Sprite s2s3;
	public Sprite s3s1;
	public Sprite s3s2;
	public Sprite s3s3;
	public Sprite s4s1;
	public Sprite s4s2;
	public Sprite s4s3;
	public Sprite invisible;

	/// <summary>
	/// Parent of every placed player unit.
	/// </summary>
	public GameObject MyCharaHolder;

	public Button FireBut;
	/// <summary>
	/// Static, so other scripts can read it through HPRate without a reference. It is 1 normally
	/// and 2 while the fire effect runs.
	/// </summary>
	public static int HitPointRate;
	private int FireTime;
	private bool ifFire;
	public Text firetext;

	public Button MizuBut;
	/// <summary>
	/// 1 normally, 2 for the 100 frames after OnMizuClicked. Read through KAIHUKU.
	/// </summary>
	public static int KaihukuRate;
	private int KaihukuTime;
	private bool ifKaihuku;

	public Button KiBut;
	/// <summary>
	/// 1 normally, 2 while the ki effect runs. Read through UIHPRate.
	/// </summary>
	public static int UIHitPointRate;
	private int KiTime;
	private bool ifKi;
	public Text kitext;

	/// <summary>
	/// Real seconds elapsed while isend is true, summed from Time.deltaTime.
	/// </summary>
	private float timecont2;

	//ここから
	void Start()
	{
		// Puts every timer and effect back to its resting state.
		isend = true;
		timecont2 = 0f;

		KiTime = 0;
		ifKi = false;

		ifKaihuku = false;
		KaihukuTime = 0;
		// The static rates are reset here because a static field keeps its value when a scene is
		// loaded again.
		KaihukuRate = 1;

		UIHitPointRate = 1;

		// The special tab starts unselected with its three buttons hidden, so the player first
		// sees the unit tab.
		spebut.image.sprite = spedisable;
		MizuBut.gameObject.SetActive (false);
		KiBut.gameObject.SetActive (false);
		FireBut.gameObject.SetActive (false);
		FireTime = 0;
		ifFire = false;
		HitPointRate = 1;


		CharName = 0;

		TimeControl = 0;

		ifShot = false;
		ifWhite = false;
		Allwhite = false;
	}

	public void turai()
	{
		// Freezes the stage clock: TimeControl, elapsed seconds, cost gain and enemy spawns all
		// stop. The effect countdowns, placement and highlight keep running.
		isend = false;
	}
	//  終了
	void Update()
	{
		Debug.Log (TimeControl);

		//ここからここまで（経過時間ここから）
		if (isend == true) {
			// TimeControl counts frames and timecont2 counts seconds. The spawn schedules are
			// therefore tied to frame rate, not to the displayed time.
			TimeControl++;
			timecont2 += Time.deltaTime;
		}
		// The (int) cast truncates, so 12.9 seconds shows as "12".
		keikatime.text = "" +(int)timecont2;
		//ここまで経過時間

		//敵の行動
		if (isend == true && Application.loadedLevelName == "Stage1-1") {
			// The loaded scene's name picks the enemy schedule. Any scene with another name spawns
			// no enemies.
			UIController ();
		}
		if (isend == true && Application.loadedLevelName == "Stage1-2") {
			UIController2 ();
		}
		if (isend == true && Application.loadedLevelName == "Stage2-1") {
			UIController3 ();
		}
		if (isend == true && Application.loadedLevelName == "Stage2-2") {
			UIController4 ();
		}
		if (isend == true && Application.loadedLevelName == "Stage3-1") {
			UIController5 ();
		}
		if (isend == true && Application.loadedLevelName == "Stage3-2") {
			UIController6 ();
		}

		// The water effect lasts 100 frames. KaihukuTime counts 99, 98 and so on, and the rate
		// drops back to 1 on the frame it reaches -1.
		if (ifKaihuku) {
			KaihukuTime--;
			if (KaihukuTime < 0) {
				KaihukuRate = 1;
				ifKaihuku = false;
			}
		}

		//回復
		if (ifFire) {
			FireTime--;
			// The label refreshes only on multiples of 60. Starting from 1800, it reads "30", then
			// "29" at 1740, and so on down to "0" at 0. The effect ends one frame later at -1.
			if (FireTime%60 == 0) {
				firetext.text = ""+FireTime/60;
			}
			if (FireTime < 0) {
				// Ending unlocks the button, blanks the label and restores rate 1.
				FireBut.interactable = true;
				firetext.text = string.Empty;
				ifFire = false;
				HitPointRate = 1;
				Debug.Log ("FireTimeEnd");
			}
		}


		// Same countdown as the fire effect, but it drives KiBut, kitext and UIHitPointRate.
		if (ifKi) {
			KiTime--;
			if (KiTime%60 == 0) {
				kitext.text = ""+KiTime/60;
			}
			if (KiTime < 0) {
				KiBut.interactable = true;
				ifKi = false;
				kitext.text = string.Empty;
				UIHitPointRate = 1;
				Debug.Log ("KiTimeEnd");
			}
		}
		//回復ここまで

		if (ifShot) {
			// Shot runs every frame while a unit is pending, so its preview keeps tracking the
			// mouse.
			Shot ();
		}
		//  コスト
		if (CostInterval >= 10 && isend == true)
		{
			// Resetting to 0 here and incrementing below each frame gives one gain every 10
			// frames. The counter reaches 10 again on the tenth frame after this one. While isend
			// is false the counter keeps climbing.
			Cost++; //debug
			CostInterval = 0;
		}
		CostInterval++;
	
		CostLabel.text = Cost.ToString ();  //debug

		//ここから
		if (Input.GetMouseButtonDown (0)) {
			// The click is tested against whatever 2D collider lies under the cursor. OverlapPoint
			// returns null over empty space, so a click off the grid does nothing.
			Vector3 point = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			Collider2D collier = Physics2D.OverlapPoint (point);
			if (collier) {
				if (this.ifShot == true) {
					// Each unit kind accepts only certain tile tags. A click on any other collider
					// leaves the unit pending with its cost already spent.
					if (CharName == 1) {
						if (collier.transform.gameObject.tag == "GraPanel" || collier.transform.gameObject.tag == "CentPanel" || collier.transform.gameObject.tag == "GraPanel2") {
							obj = collier.transform.gameObject;
							ifShot = false;
							// Re-arms Shot so the next purchased unit gets a fresh preview.
							instanceNum = 1;
							// The follower that tracked the mouse is removed and replaced by an
							// empty object, so follower is never left pointing at a destroyed object.
							Destroy (follower);
							follower = new GameObject ();

							//マス目の上下
							if (collier.transform.gameObject.tag == "GraPanel") {
								// Depth follows the tile tag: GraPanel -0.5, CentPanel -1,
								// GraPanel2 -2. These are the same three depths the enemy
								// schedules give to spawns on panels 10, 20 and 30.
								GameObject one = (GameObject)Instantiate (hoheiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -0.5f), Quaternion.identity);
								one.transform.parent = MyCharaHolder.transform;
							}
							if (collier.transform.gameObject.tag == "GraPanel2") {
								GameObject two = (GameObject)Instantiate (hoheiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -2), Quaternion.identity);
								two.transform.parent = MyCharaHolder.transform;
							}

							if (collier.transform.gameObject.tag == "CentPanel") {
								GameObject cent = (GameObject)Instantiate (hoheiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -1), Quaternion.identity);
								cent.transform.parent = MyCharaHolder.transform;
							}
							//マス目の上下ここまで
							//ここから色消す

							for (int i = 1; i <= 50; i++) {
								allPanels [i].GetComponent<SpriteRenderer> ().sprite = invisible;
							}//白消去
							//色消すここまで
						}
					}
					//歩兵ここまで

					else if (CharName == 2) {
						// Same placement rules and depths as infantry, spawning KiheiMove.
						if (collier.transform.gameObject.tag == "GraPanel" || collier.transform.gameObject.tag == "CentPanel" || collier.transform.gameObject.tag == "GraPanel2") {
							obj = collier.transform.gameObject;
							ifShot = false;
							instanceNum = 1;
							Destroy (follower);
							follower = new GameObject ();
							//マス目の上下
							if (collier.transform.gameObject.tag == "GraPanel") {
								GameObject one = (GameObject)Instantiate (KiheiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -0.5f), Quaternion.identity);
								one.transform.parent = MyCharaHolder.transform;
							}
							if (collier.transform.gameObject.tag == "GraPanel2") {
								GameObject two = (GameObject)Instantiate (KiheiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -2), Quaternion.identity);
								two.transform.parent = MyCharaHolder.transform;
							}

							if (collier.transform.gameObject.tag == "CentPanel") {
								GameObject cent = (GameObject)Instantiate (KiheiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -1), Quaternion.identity);
								cent.transform.parent = MyCharaHolder.transform;
							}
							//マス目の上下ここまで
							//ここから色変わる
							for (int i = 1; i <= 50; i++) {
								allPanels [i].GetComponent<SpriteRenderer> ().sprite = invisible;
							}
							//白消去
							//色変わるここまで
						}
					}

					//騎兵ここまで
					else if (CharName == 3) {
						// Same placement rules and depths as infantry, spawning YumiMove.
						if (collier.transform.gameObject.tag == "GraPanel" || collier.transform.gameObject.tag == "CentPanel" || collier.transform.gameObject.tag == "GraPanel2") {
							obj = collier.transform.gameObject;
							ifShot = false;
							instanceNum = 1;
							Destroy (follower);
							follower = new GameObject ();
							Debug.Log (obj.name);
							//マス目の上下
							if (collier.transform.gameObject.tag == "GraPanel") {
								GameObject one = (GameObject)Instantiate (YumiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -0.5f), Quaternion.identity);
								one.transform.parent = MyCharaHolder.transform;
							}
							if (collier.transform.gameObject.tag == "GraPanel2") {
								GameObject two = (GameObject)Instantiate (YumiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -2), Quaternion.identity);
								two.transform.parent = MyCharaHolder.transform;
							}

							if (collier.transform.gameObject.tag == "CentPanel") {
								GameObject cent = (GameObject)Instantiate (YumiMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -1), Quaternion.identity);
								cent.transform.parent = MyCharaHolder.transform;
							}
							//マス目の上下ここまで
							//ここから色消す
							for (int i = 1; i <= 50; i++) {
								allPanels [i].GetComponent<SpriteRenderer> ().sprite = invisible;
							}
							//白消去
							//色消すここまで
						}
					}
					//弓兵ここまで
					else if (CharName == 4) {
						// Flying units accept only side tiles: SidePanel2 at z -3 and SidePanel at
						// z 0.
						if (collier.transform.gameObject.tag == "SidePanel" || collier.transform.gameObject.tag == "SidePanel2") {
							obj = collier.transform.gameObject;
							ifShot = false;
							instanceNum = 1;
							Destroy (follower);
							follower = new GameObject ();
							Debug.Log (obj.name);

							if (collier.transform.gameObject.tag == "SidePanel2") {
								GameObject one = (GameObject)Instantiate (toriMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -3), Quaternion.identity);
								one.transform.parent = MyCharaHolder.transform;
							}
							if (collier.transform.gameObject.tag == "SidePanel") {
								GameObject two = (GameObject)Instantiate (toriMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, 0), Quaternion.identity);
								two.transform.parent = MyCharaHolder.transform;
							}

							//色消す
							for (int i = 1; i <= 50; i++) {
								allPanels [i].GetComponent<SpriteRenderer> ().sprite = invisible;
							}
							//白消去
							//色消すここまで
						}
					}
					//鳥ここまで
					else if (CharName == 5) {
						// Same side-tile rules as the bird, spawning kaitoriMove.
						if (collier.transform.gameObject.tag == "SidePanel" || collier.transform.gameObject.tag == "SidePanel2") {
							obj = collier.transform.gameObject;
							ifShot = false;
							instanceNum = 1;
							Destroy (follower);
							follower = new GameObject ();
							Debug.Log (obj.name);

							if (collier.transform.gameObject.tag == "SidePanel2") {
								GameObject one = (GameObject)Instantiate (kaitoriMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -3), Quaternion.identity);
								one.transform.parent = MyCharaHolder.transform;
							}
							if (collier.transform.gameObject.tag == "SidePanel") {
								GameObject two = (GameObject)Instantiate (kaitoriMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, 0), Quaternion.identity);
								two.transform.parent = MyCharaHolder.transform;
							}

							//色消す
							for (int i = 1; i <= 50; i++) {
								allPanels [i].GetComponent<SpriteRenderer> ().sprite = invisible;
							}
							//白消去
							//色消すここまで
						}
					}
					//怪鳥ここまで

					else if (CharName == 6) {
						// The elephant lands only on a CentPanel, at z -1.
						if (collier.transform.gameObject.tag == "CentPanel") {
							obj = collier.transform.gameObject;
							ifShot = false;
							instanceNum = 1;
							Destroy (follower);
							follower = new GameObject ();
							Debug.Log (obj.name);
							GameObject one = (GameObject)Instantiate (zouMove, new Vector3 (obj.transform.position.x, obj.transform.position.y, -1), Quaternion.identity);
							one.transform.parent = MyCharaHolder.transform;


							//色消す
							for (int i = 1; i <= 50; i++) {
								allPanels [i].GetComponent<SpriteRenderer> ().sprite = invisible;
							}
							//白消去
							//色消すここまで
						}
					}
					//象ここまで
				}
			}
		}//ここまで

		//ここから色 
		Vector3 point2 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		Collider2D collier2 = Physics2D.OverlapPoint (point2);

		// Runs every frame after the click handling while a unit is pending. It first wipes the
		// previous frame's highlight, then lights tiles for the hovered name. Hovering a collider
		// with no matching name leaves everything cleared.
		if (collier2 && ifShot) {
			if (ifWhite == true) {
				Debug.Log ("OK");
				for (int i = 1; i <= 50; i++) {
					allPanels [i].GetComponent<SpriteRenderer> ().sprite = invisible;
				}//白消去
				ifWhite = false;
			}
			// obj is reused here, overwriting any reference set by the click code above.
			obj = collier2.transform.gameObject;

			Debug.Log (obj.name);

			if (obj.name == "1-1") {
				// Flyers (CharName 4 or 5) light only the single tile named 1-x or 5-x under the
				// cursor.
				if (CharName == 4 || CharName == 5) {
					obj.GetComponent<SpriteRenderer> ().sprite = s1s1;
					ifWhite = true;
				}
			}
			if (obj.name == "1-2") {
				if (CharName == 4 || CharName == 5) {
					obj.GetComponent<SpriteRenderer> ().sprite = s1s2;
					ifWhite = true;
				}
			}
			if (obj.name == "1-3") {
				if (CharName == 4 || CharName == 5) {
					obj.GetComponent<SpriteRenderer> ().sprite = s1s3;
					ifWhite = true;
				}
			}

			// The elephant lights six tiles of allPanels rather than just the hovered one.
			// Hovering 3-3 lights indices 2, 3, 12, 13, 22 and 23.
			if (obj.name == "3-3" && CharName == 6) {
				allPanels [2].GetComponent<SpriteRenderer> ().sprite = s2s2;
				allPanels [3].GetComponent<SpriteRenderer> ().sprite = s2s3;
				allPanels [12].GetComponent<SpriteRenderer> ().sprite = s3s2;
				allPanels [13].GetComponent<SpriteRenderer> ().sprite = s3s3;
				allPanels [22].GetComponent<SpriteRenderer> ().sprite = s4s2;
				allPanels [23].GetComponent<SpriteRenderer> ().sprite = s4s3;
				ifWhite = true;
			}



			if (obj.name == "5-1") {
				if (CharName == 4 || CharName == 5) {
					obj.GetComponent<SpriteRenderer> ().sprite = s5s1;
					ifWhite = true;
				}
			}
			if (obj.name == "5-2") {
				if (CharName == 4 || CharName == 5) {
					obj.GetComponent<SpriteRenderer> ().sprite = s5s2;
					ifWhite = true;
				}
			}
			if (obj.name == "5-3") {
				if (CharName == 4 || CharName == 5) {
					obj.GetComponent<SpriteRenderer> ().sprite = s5s3;
					ifWhite = true;
				}
			}

			// Hovering 3-2 lights indices 1, 2, 11, 12, 21 and 22. Any other tile name gives the
			// elephant no highlight.
			if (obj.name == "3-2" && CharName == 6) {
				allPanels [1].GetComponent<SpriteRenderer> ().sprite = s2s1;
				allPanels [2].GetComponent<SpriteRenderer> ().sprite = s2s2;
				allPanels [11].GetComponent<SpriteRenderer> ().sprite = s3s1;
				allPanels [12].GetComponent<SpriteRenderer> ().sprite = s3s2;
				allPanels [21].GetComponent<SpriteRenderer> ().sprite = s4s1;
				allPanels [22].GetComponent<SpriteRenderer> ().sprite = s4s2;
				ifWhite = true;
			}



			// Ground units (CharName 1 to 3) light only the single tile named 2-x, 3-x or 4-x
			// under the cursor.
			if (obj.name == "2-1") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s2s1;
					ifWhite = true;
				}
			}
			if (obj.name == "2-2") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s2s2;
					ifWhite = true;
				}
			}
			if (obj.name == "2-3") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s2s3;
					ifWhite = true;
				}
			}
			if (obj.name == "3-1") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s3s1;
					ifWhite = true;
				}
			}
			if (obj.name == "3-2") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s3s2;
					ifWhite = true;
				}
			} 
			if (obj.name == "3-3") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s3s3;
					ifWhite = true;
				}
			}
			if (obj.name == "4-1") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s4s1;
					ifWhite = true;
				}
			}
			if (obj.name == "4-2") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s4s2;
					ifWhite = true;
				}
			}
			if (obj.name == "4-3") {
				if (CharName == 1 || CharName == 2 || CharName == 3) {
					obj.GetComponent<SpriteRenderer> ().sprite = s4s3;
					ifWhite = true;
				}
			}
		}

	}
	//ここまで

	////// ユニットボタンクリック //////

	public void OnWalkerClicked()
	{
		// Only one unit can be pending at a time. A purchase needs ifShot false and enough Cost;
		// for example, Cost 25 buys infantry at 20 and leaves 5. Pressing the same button again
		// cancels, and pressing another unit's button while one is pending does nothing.
		if (!this.ifShot && this.Cost >= hoheicost)
		{  // 始めは、コストを減らし、攻撃ON
			this.Cost -= hoheicost;
			CharName = 1;
			this.ifShot = true;
		} else if (this.ifShot == true && CharName==1)
		{  // だめなら、やり直し、再利用可
			// Re-arms Shot for the next pick-up, drops the mouse follower and clears the lit
			// tiles, so a cancelled pick-up costs nothing.
			instanceNum = 1;
			this.ifShot = false;
			this.Cost += hoheicost;
			Destroy(follower);
			for (int i = 1; i <= 50; i++) allPanels[i].GetComponent<SpriteRenderer>().sprite = invisible;
		}
	}

	////// ユニットボタンクリックここまで //////
	public void OnKiheiClicked()
	{
		// Same buy-or-cancel toggle as OnWalkerClicked, using kiheicost and CharName 2.
		if (!this.ifShot && this.Cost >= kiheicost)
		{  // 始めは、コストを減らし、攻撃ON
			this.Cost -= kiheicost;
			CharName = 2;
			this.ifShot = true;
		} else if (this.ifShot == true && CharName==2)
		{  // だめなら、やり直し、再利用可
			instanceNum = 1;
			this.ifShot = false;
			this.Cost += kiheicost;
			Destroy(follower);
			for (int i = 1; i <= 50; i++) allPanels[i].GetComponent<SpriteRenderer>().sprite = invisible;
		}
	}
	public void OnYumiClicked()
	{
		// Same toggle, using yumicost and CharName 3.
		if (!this.ifShot && this.Cost >= yumicost)
		{  // 始めは、コストを減らし、攻撃ON
			this.Cost -= yumicost;
			CharName = 3;
			this.ifShot = true;
		} else if (this.ifShot == true && CharName==3)
		{  // だめなら、やり直し、再利用可
			instanceNum = 1;
			this.ifShot = false;
			this.Cost += yumicost;
			Destroy(follower);
			for (int i = 1; i <= 50; i++) allPanels[i].GetComponent<SpriteRenderer>().sprite = invisible;
		}
	}
	public void Ontoriclicked()
	{
		// Same toggle, using toricost and CharName 4.
		if (!this.ifShot && this.Cost >= toricost)
		{  // 始めは、コストを減らし、攻撃ON
			this.Cost -= toricost;
			CharName = 4;
			this.ifShot = true;
		} else if (this.ifShot == true && CharName==4)
		{  // だめなら、やり直し、再利用可
			instanceNum = 1;
			this.ifShot = false;
			this.Cost += toricost;
			Destroy(follower);
			for (int i = 1; i <= 50; i++) allPanels[i].GetComponent<SpriteRenderer>().sprite = invisible;
		}
	}
	public void Onkaitoriclicked()
	{
		// Same toggle, using kaitoricost and CharName 5.
		if (!this.ifShot && this.Cost >= kaitoricost)
		{  // 始めは、コストを減らし、攻撃ON
			this.Cost -= kaitoricost;
			CharName = 5;
			this.ifShot = true;
		} else if (this.ifShot == true && CharName==5)
		{  // だめなら、やり直し、再利用可
			instanceNum = 1;
			this.ifShot = false;
			this.Cost += kaitoricost;
			Destroy(follower);
			for (int i = 1; i <= 50; i++) allPanels[i].GetComponent<SpriteRenderer>().sprite = invisible;
		}
	}
	public void Onzouclicked()
	{
		// Same toggle, using zoucost and CharName 6.
		if (!this.ifShot && this.Cost >= zoucost)
		{  // 始めは、コストを減らし、攻撃ON
			this.Cost -= zoucost;
			CharName = 6;
			this.ifShot = true;
		} else if (this.ifShot == true && CharName==6)
		{  // だめなら、やり直し、再利用可
			instanceNum = 1;
			this.ifShot = false;
			this.Cost += zoucost;
			Destroy(follower);
			for (int i = 1; i <= 50; i++) allPanels[i].GetComponent<SpriteRenderer>().sprite = invisible;
		}
	}


	////// ユニットボタンクリックここまで //////


	///ボタンが押された時の変更///

	public void OnUnitClicked()
	{
		// Shows the six unit buttons and hides the three specials. OnSpeshalClicked does the
		// reverse, so only one set is ever visible.
		unibut.image.sprite = uniable;
		spebut.image.sprite = spedisable;

		hoheiBut.gameObject.SetActive (true);
		KiheiBut.gameObject.SetActive (true);
		YumiBut.gameObject.SetActive (true);
		kaitoribut.gameObject.SetActive (true);
		toribut.gameObject.SetActive (true);
		zoubut.gameObject.SetActive (true);

		FireBut.gameObject.SetActive (false);
		MizuBut.gameObject.SetActive (false);
		KiBut.gameObject.SetActive (false);
	}

	public void OnSpeshalClicked()
	{
		unibut.image.sprite = unidisable;
		spebut.image.sprite = speable;

		hoheiBut.gameObject.SetActive (false);
		KiheiBut.gameObject.SetActive (false);
		YumiBut.gameObject.SetActive (false);
		kaitoribut.gameObject.SetActive (false);
		toribut.gameObject.SetActive (false);
		zoubut.gameObject.SetActive (false);

		FireBut.gameObject.SetActive (true);
		MizuBut.gameObject.SetActive (true);
		KiBut.gameObject.SetActive (true);
	}

	public void OnFireClicked()
	{
		// Doubles HitPointRate for 1800 frames. The button stays non-interactable until Update's
		// countdown ends, so a second press cannot come through the button while the effect runs.
		if (Cost >= firecost) {
			FireBut.interactable = false;
			firetext.text = "30";
			ifFire = true;
			FireTime = 1800;
			HitPointRate = 2;
			Cost -= firecost;
		}
	}
	/// <summary>
	/// Lets other scripts read the fire multiplier, 1 or 2.
	/// </summary>
	public static int HPRate()
	{
		return HitPointRate;
	}

	public void OnKiClicked()
	{
		// Same as fire but for UIHitPointRate, with its own 1800-frame countdown shown in kitext.
		if (Cost >= kicost) {
			KiBut.interactable = false;
			kitext.text = "30";
			ifKi = true;
			KiTime = 1800;
			UIHitPointRate = 2;
			Cost -= kicost;
		}
	}
	/// <summary>
	/// Lets other scripts read the ki multiplier, 1 or 2.
	/// </summary>
	public static int UIHPRate()
	{
		return UIHitPointRate;
	}


	public void OnMizuClicked()
	{
		// Sets KaihukuRate to 2 for 100 frames. It neither locks its button nor shows a countdown,
		// so buying it again while active charges again and restarts the 100 frames.
		if (Cost >= mizucost) {
			ifKaihuku = true;
			Cost -= mizucost;
			KaihukuRate = 2;
			KaihukuTime = 100;
		}
	}
	/// <summary>
	/// Lets other scripts read the water multiplier, 1 or 2.
	/// </summary>
	public static int KAIHUKU()
	{
		return KaihukuRate;
	}

	///ボタンが押された時の変更ここまで///
	private int instanceNum = 1;//  攻撃インスタンスの制限

	//////  射撃（マウスクリック）ユニット置く  //////
	public void Shot()
	{
		// instanceNum is 1 only until the current purchase's preview exists. The first call
		// creates the preview at this object's position and sets instanceNum to 0, and later calls
		// only move it.
		if (instanceNum==1 && CharName == 1)
		{  // インスタンス生成し、プレハブ化、攻撃開始
			follower = (GameObject)Instantiate(hoheiPrefab, this.transform.position, Quaternion.identity);
			Allwhite = true;
			instanceNum = 0;//インスタンス生成禁止
		}
		if (instanceNum==1 && CharName == 2)
		{  // インスタンス生成し、プレハブ化、攻撃開始    アスタリスク追加
			follower = (GameObject)Instantiate(KiheiPrefab, this.transform.position, Quaternion.identity);
			Allwhite = true;
			instanceNum = 0;//インスタンス生成禁止
		}
		if (instanceNum==1 && CharName == 3)
		{  // インスタンス生成し、プレハブ化、攻撃開始    アスタリスク追加
			follower = (GameObject)Instantiate(YumiPrefab, this.transform.position, Quaternion.identity);
			Allwhite = true;
			instanceNum = 0;//インスタンス生成禁止
		}
		if (instanceNum==1 && CharName == 4)
		{  // インスタンス生成し、プレハブ化、攻撃開始    アスタリスク追加
			follower = (GameObject)Instantiate(toriPrefab, this.transform.position, Quaternion.identity);
			Allwhite = true;
			instanceNum = 0;//インスタンス生成禁止
		}
		if (instanceNum==1 && CharName == 5)
		{  // インスタンス生成し、プレハブ化、攻撃開始    アスタリスク追加
			follower = (GameObject)Instantiate(kaitoriPrefab, this.transform.position, Quaternion.identity);
			Allwhite = true;
			instanceNum = 0;//インスタンス生成禁止
		}
		if (instanceNum==1 && CharName == 6)
		{  // インスタンス生成し、プレハブ化、攻撃開始    アスタリスク追加
			follower = (GameObject)Instantiate(zouPrefab, this.transform.position, Quaternion.identity);
			Allwhite = true;
			instanceNum = 0;//インスタンス生成禁止
		}

		//  ユニットインスタンスの座標。
		position = Input.mousePosition;
		// The screen position is given a depth of 9 before conversion, so the preview sits 9 units
		// in front of the camera.
		position.z = 9f;
		screenToWorldPointPosition = Camera.main.ScreenToWorldPoint(position);
		// 攻撃へ座標を代入
		follower.transform.position = screenToWorldPointPosition;
	}
	//////  射撃（マウスクリック）ユニット置くここまで  //////

	//ここから敵の行動
	public void UIController()
	{
		// Stage1-1 schedule, in frames: three infantry at 300, three archers at 1300, three
		// cavalry at 3000, then one infantry and one cavalry at 5000. Spawns use panels 10, 20 and
		// 30 at depths -0.5, -1 and -2.
		if (TimeControl == 300) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, -0.5f), Quaternion.identity);
		}
		if (TimeControl == 300) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
		if (TimeControl == 300) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, -2), Quaternion.identity);
		}
		if (TimeControl == 1300) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
		if (TimeControl == 1300) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, -2), Quaternion.identity);
		}
		if (TimeControl == 1300) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, -0.5f), Quaternion.identity);
		}
		if (TimeControl == 3000) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, -2), Quaternion.identity);
		}
		if (TimeControl == 3000) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
		if (TimeControl == 3000) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, -0.5f), Quaternion.identity);
		}
		if (TimeControl == 5000) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
		if (TimeControl == 5000) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, -2), Quaternion.identity);
		}
	}


	public void UIController2()
	{
		// Stage1-2 sends a single elephant from panel 20 at frame 300.
		if (TimeControl == 300) {
			Instantiate (UIzouMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
	}

	public void UIController3()
	{
		// Stage2-1: infantry waves at 300 and 500 and archers at 800. The order of the checks does
		// not matter because each compares for equality.
		if (TimeControl == 500) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, -0.5f), Quaternion.identity);
		}
		if (TimeControl == 500) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
		if (TimeControl == 500) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, -2), Quaternion.identity);
		}
		if (TimeControl == 300) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
		if (TimeControl == 300) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, -0.5f), Quaternion.identity);
		}
		if (TimeControl == 300) {
			Instantiate (UIhoheiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, -2), Quaternion.identity);
		}
		if (TimeControl == 800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
		if (TimeControl == 800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, -2), Quaternion.identity);
		}
		if (TimeControl == 800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, -0.5f), Quaternion.identity);
		}
		// These cavalry take the panel's own z plus 1 rather than a fixed depth.
		if (TimeControl == 2500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, allPanels [30].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 2500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, allPanels [20].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 2500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, allPanels [10].transform.position.z+1f), Quaternion.identity);
		}
	}


	public void UIController4()
	{
		// Stage2-2 sends a dragon from panel 20 at frames 100 and 3000.
		if (TimeControl == 100) {
			Instantiate (UIdragonMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
		if (TimeControl == 3000) {
			Instantiate (UIdragonMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
	}

	public void UIController5()
	{
		// Stage3-1 uses the panel's z plus 1 for every spawn. Cavalry come at 500 and 1500,
		// archers at 800 and 1800, and big birds from panels 40 and 50 at 1000 and 1800.
		if (TimeControl == 500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, allPanels [30].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, allPanels [20].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, allPanels [10].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, allPanels [20].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, allPanels [30].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, allPanels [10].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1000) {
			Instantiate (UIkaitoriMove, new Vector3 (allPanels [40].transform.position.x, allPanels [40].transform.position.y, allPanels [40].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1000) {
			Instantiate (UIkaitoriMove, new Vector3 (allPanels [50].transform.position.x, allPanels [50].transform.position.y, allPanels [50].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, allPanels [30].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, allPanels [20].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1500) {
			Instantiate (UIKiheiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, allPanels [10].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, allPanels [20].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [30].transform.position.x, allPanels [30].transform.position.y, allPanels [30].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1800) {
			Instantiate (UIYumiMove, new Vector3 (allPanels [10].transform.position.x, allPanels [10].transform.position.y, allPanels [10].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1800) {
			Instantiate (UIkaitoriMove, new Vector3 (allPanels [40].transform.position.x, allPanels [40].transform.position.y, allPanels [40].transform.position.z+1f), Quaternion.identity);
		}
		if (TimeControl == 1800) {
			Instantiate (UIkaitoriMove, new Vector3 (allPanels [50].transform.position.x, allPanels [50].transform.position.y, allPanels [50].transform.position.z+1f), Quaternion.identity);
		}
	}
	public void UIController6()
	{
		// Stage3-2 sends a single UInamazuMove from panel 20 at frame 1000.
		if (TimeControl == 1000) {
			Instantiate (UInamazuMove, new Vector3 (allPanels [20].transform.position.x, allPanels [20].transform.position.y, -1), Quaternion.identity);
		}
	}


}
