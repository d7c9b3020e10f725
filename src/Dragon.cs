/*
 * Runs a battle unit that steps backward along a row of panels and stops to fight whenever a
 * "Player"-tagged collider touches it. Update counts frames in one of two modes: while walking,
 * Interval passing IntervalRange triggers GoAhead; while fighting, ButtleInterval passing a
 * threshold sends Damage1 to every recorded enemy. The trigger callbacks keep Enemies, EnemyNum
 * and battleEnemyNum in step and switch between the modes. Damage1 and Damage2 lower nowHP and
 * shrink the HP bar, and once nowHP reaches zero both modes stop.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Dragon : MonoBehaviour {
	int Interval;
	int ButtleInterval;
	int EnemyNum;
	public int IntervalRange;
	public int ButtleIntervalRange;

	//今いるパネルで移動方向を決定するために旅路を把握します
	public GameObject[] allPanels;

	public Animator animator;

	bool ifGoAhead;

	bool ifButtle;

	GameObject[] Enemies = new GameObject[100];

	public GameObject WinLose;

	public GameObject HPframe;

	public GameObject HPbar;

	public float HP;

	public float nowHP;

	float HPscale;

	public AudioClip listhohei;

	AudioSource audiosource;

	void music(){
		audiosource.PlayOneShot(listhohei);
	}
	// Use this for initialization
	void Start () {
		//現在のHPとスケールの比を保存
		HPscale = HPbar.transform.localScale.x;
		//nowHPの値をHPに戻しておく
		nowHP = HP;
		battleEnemyNum = 0;
		audiosource = this.gameObject.GetComponent<AudioSource> ();
		this.WinLose = GameObject.Find("WinLose");
		audiosource.volume = optionstatus.SEVolume / 100f;
		animator = GetComponent<Animator> ();
		ButtleInterval = 0;
		Interval = 0;
		ifGoAhead = true;
		ifButtle = false;
		EnemyNum = 0;
	}

	// Update is called once per frame
	void Update () {
		// This block runs on every frame while nowHP is at or below zero, so the force and the
		// Dead trigger are applied again each frame.
		if (nowHP <= 0) {
			GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 30f);
			GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 10f);
			ifButtle = false;
			ifGoAhead = false;
			animator.SetTrigger ("Dead");
		}
		GetComponent<Rigidbody2D>().WakeUp();
		if (ifGoAhead) {
			Interval++;
			if (Interval > IntervalRange && ifGoAhead) {
				animator.SetTrigger ("stay");
				GoAhead ();
			}
		}
		if (ifButtle) {
			ButtleInterval++;
			animator.SetTrigger ("attack");
			// A state of 1 uses the base range and a state of 2 doubles it, so with
			// ButtleIntervalRange 30 and state 2 the attack fires on the 61st frame. Any other
			// state keeps the last range chosen, which starts at 0.
			int UIHPState = GameController.UIHPRate ();
			if (UIHPState == 1) {
				nowButtleIntervalRange = ButtleIntervalRange;
			}
			if (UIHPState == 2) {
				nowButtleIntervalRange = ButtleIntervalRange*2;
			}
			if (ButtleInterval > nowButtleIntervalRange) {
				music ();
				if (EnemyNum >= 1) {
					for (int i = 0; i < EnemyNum; i++) {
						Enemies [i].SendMessage ("Damage1");
						ButtleInterval = 0;
					}
				}
			}
		}    
	}

	public void Damage1() {
		nowHP--;
		// The bar width follows the remaining fraction of HP, so with HP 10 and nowHP 7 it is 0.7
		// of the width stored in Start.
		HPbar.transform.localScale = new Vector3 (HPscale * (nowHP / HP), HPbar.transform.localScale.y, 1);
		// Below zero the fraction would be negative, so the width is set to 0 instead.
		if (nowHP < 0) {
			HPbar.transform.localScale = new Vector3 (0f, HPbar.transform.localScale.y, 1);	
		}
	}

	public void Damage2() {
		nowHP -= 2;
		HPbar.transform.localScale = new Vector3 (HPscale * (nowHP / HP), HPbar.transform.localScale.y, 1);
		if (nowHP < 0) {
			HPbar.transform.localScale = new Vector3 (0f, HPbar.transform.localScale.y, 1);	
		}
	}
		
	private int nowButtleIntervalRange;
	private int battleEnemyNum;
	void OnTriggerEnter2D(Collider2D other){
		if (other.tag == "Player") {
			ifButtle = true;
			ifGoAhead = false;
			// A collider named "yyy" is recorded as its parent, and the exit handler applies the
			// same mapping when it looks the unit up.
			Enemies [EnemyNum] = other.transform.gameObject;
			if (other.gameObject.name == "yyy") {
				Enemies [EnemyNum] = other.gameObject.transform.parent.gameObject;
			}
			EnemyNum++;
			battleEnemyNum++;
		}
	}

	void OnTriggerExit2D(Collider2D col){
		if (col.gameObject.tag == "Player") {
			battleEnemyNum--;
			// The unit that left is struck off the list, the last entry taking its place.
			int gone = System.Array.IndexOf(Enemies, col.gameObject.name == "yyy" ? col.gameObject.transform.parent.gameObject : col.gameObject);
			// With three entries and slot 0 leaving, entry 2 moves into slot 0 and EnemyNum drops
			// to 2, so the list order is not kept.
			Enemies[gone] = Enemies[--EnemyNum];
			if (battleEnemyNum == 0) {
				Interval = 0;
				ButtleInterval = 0;
				ifButtle = false;
				ifGoAhead = true;
			}
		}
	}

	public void GoAhead()
	{
		// Panels 1 to 10 are checked for an exact x,y match, so allPanels needs at least 11
		// entries. A match moves the unit one index down, and arriving at panel 1 sends Lose.
		for (int i = 1; i <= 10; i++) {
			if (transform.position.x == allPanels [i].transform.position.x && transform.position.y == allPanels [i].transform.position.y && i != 1) {
				this.transform.position = new Vector3 (allPanels[i-1].transform.position.x, allPanels[i-1].transform.position.y, transform.position.z);
				Interval = 0;
				//ゴールしたら
				if ((i - 1) % 10 == 1) {
					this.WinLose.SendMessage ("Lose");
				}
			}
		}
	}

}
