/*
 * Drives a unit that steps left across allPanels on a frame counter and stops to fight when a
 * Player-tagged trigger touches it. Trigger enter and exit keep Enemies, EnemyNum and the
 * ifGoAhead/ifButtle flags in step. While fighting, Update sends Damage1 to each listed unit on a
 * second counter. Damage1 and Damage2 shrink the HP bar, and reaching the leftmost panel sends
 * Lose to WinLose.
 */
using UnityEngine;

public class UIZou : MonoBehaviour {
	/// <summary>
	/// Units now touching this one, kept in slots 0 to EnemyNum - 1; capacity is 100.
	/// </summary>
	private GameObject[] Enemies = new GameObject[100];//敵の記録用
	private int Interval;
	private int ButtleInterval;
	private int EnemyNum; //接触している敵の数
	public int IntervalRange;
	public int ButtleIntervalRange;
	public GameObject[] allPanels;
	public Animator animator;
	private bool ifGoAhead; //五左衛門は進んでいるか
	private bool ifButtle; //五左衛門は戦っているか
	public GameObject WinLose;
	public GameObject HPframe;
	public GameObject HPbar;
	public float HP;
	public float nowHP;
	private float HPscale;
	private int nowButtleIntervalRange;
	private int battleEnemyNum;
	public AudioClip listhohei;
	private AudioSource audioSource;

	private void music(){
		audioSource.PlayOneShot(listhohei);
	}

	void Start () {
		// Width of the bar at full HP.
		HPscale = HPbar.transform.localScale.x;
		nowHP = HP;
		battleEnemyNum = 0;
		audioSource = gameObject.GetComponent<AudioSource> ();
		audioSource.volume = optionstatus.SEVolume / 100f;
		//ゲームコントロール取得
		WinLose = GameObject.Find("WinLose");	
		animator = GetComponent<Animator>();
		ButtleInterval = 0;
		Interval = 0;
		ifGoAhead = true;
		ifButtle = false;
		EnemyNum = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//体力がゼロになる=死ぬ
		if (nowHP <= 0) {
			GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 30f);
			GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 10f);
			ifButtle=false;
			ifGoAhead=false;
			animator.SetTrigger ("Dead");
		}
		GetComponent<Rigidbody2D> ().WakeUp ();
		if (ifGoAhead) { //進んでいる
			Interval += 1;
			animator.SetTrigger ("stay");
			// With IntervalRange 60 the step comes on the 61st walking frame; GoAhead resets
			// Interval only when it actually moves.
			if (Interval > IntervalRange && ifGoAhead) { //五左衛門は進んでいる状態でインターバルが一定になると
			    GoAhead ();  //左へ1マス進む
			}
		}
		if (ifButtle) {  //戦っているとき
			ButtleInterval+=1;
			animator.SetTrigger ("attack");
			// A result of 1 keeps ButtleIntervalRange, 2 doubles it, and any other value keeps the
			// previous range; with 30, attacks land after 31 frames, or after 61.
			int UIHPState = GameController.UIHPRate();
			if(UIHPState==1){
				nowButtleIntervalRange = ButtleIntervalRange;
			}
			if(UIHPState==2){
				nowButtleIntervalRange = ButtleIntervalRange*2;
			}
			if(ButtleInterval>nowButtleIntervalRange){  //戦ってる状態でインターバルが一定になったら
				music();
				if(EnemyNum >= 1)
				for(int i=0; i<EnemyNum; i++){
						Enemies[i].SendMessage("Damage1");  //敵に1ダメージ与える
						ButtleInterval=0;
				}
			}
		}
	}
	public void Damage1()
	{
		nowHP--;
		// Width follows nowHP / HP: HP 10 and nowHP 7 give 70% of HPscale; below zero it is pinned
		// at 0.
		HPbar.transform.localScale = new Vector3(HPscale* (nowHP/HP), HPbar.transform.localScale.y, 1);
		if (nowHP < 0) {
			HPbar.transform.localScale = new Vector3 (0, HPbar.transform.localScale.y, 1);
		}
	}
	public void Damage2()
	{
		nowHP-=2;
		HPbar.transform.localScale = new Vector3(HPscale*(nowHP/HP), HPbar.transform.localScale.y, 1);
		if (nowHP < 0) {
			HPbar.transform.localScale = new Vector3 (0, HPbar.transform.localScale.y, 1);
		}
	}
	void OnTriggerEnter2D(Collider2D other){ //誰かに当たったら
		if (other.tag == "Player") {
			ifButtle=true;
			ifGoAhead=false;
			Enemies[EnemyNum]=other.transform.gameObject; //誰に当たったかを記録
			// A child named yyy is recorded as its parent, and OnTriggerExit2D maps it the same
			// way, so IndexOf finds the same entry.
			if(other.gameObject.name == "yyy"){
				Enemies[EnemyNum]=other.gameObject.transform.parent.gameObject; //誰に当たったかを記録
			}
			EnemyNum++;
			battleEnemyNum++;
		}
	}
	
	void OnTriggerExit2D (Collider2D col){//誰かから離れた
		if (col.gameObject.tag == "Player") {
			battleEnemyNum--;
			// The unit that left is struck off the list, the last entry taking its place.
			int gone = System.Array.IndexOf(Enemies, col.gameObject.name == "yyy" ? col.gameObject.transform.parent.gameObject : col.gameObject);
			// Example: [A, B, C] with B leaving becomes [A, C] and EnemyNum 2; order isn't kept.
			Enemies[gone] = Enemies[--EnemyNum];
			// Walking resumes only when every touching Player has left.
			if(battleEnemyNum==0){
				Interval = 0;
				ButtleInterval = 0;
				ifButtle=false; 
				ifGoAhead=true;
			}
		}
	}

	public void GoAhead(){ //左へ1マス進む
		// Looks through indices 1 to 10 for the panel whose x and y exactly equal the unit's, then
		// moves to index i - 1. Index 1 is the end and doesn't move; stepping from 2 to 1 sends
		// Lose. allPanels needs at least 11 entries.
		for(int i=1;i<=10;i++){
			if(transform.position.x == allPanels[i].transform.position.x &&
			   transform.position.y == allPanels[i].transform.position.y){
				if((i % 10) != 1){
					transform.position=new Vector3(allPanels[i-1].transform.position.x,allPanels[i-1].transform.position.y,
					                               transform.position.z);
					Interval = 0;
					if(((i-1) % 10) == 1){
						WinLose.SendMessage("Lose"); //もし一番左に行ったら負け
					}
			 		break;
			}
			}
		}
	}
}
