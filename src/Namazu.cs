/*
 * Moves one unit panel by panel toward panel 1 and makes it fight the Player-tagged units it
 * touches. Update counts frames in one of two modes: while advancing it calls GoAhead once
 * Interval passes IntervalRange, and while fighting it sends Damage1 to each stored contact once
 * ButtleInterval passes the attack interval. The trigger callbacks switch modes and keep Enemies
 * and both counts in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class Namazu : MonoBehaviour{
	
	private int Interval;
	
	private int ButtleInterval;
	 
	public int IntervalRange;
	
	public int ButtleIntervalRange;
	
	private int EnemyNum;
	
	public GameObject[] allPanels;
	
	/// <summary>
	/// Every Player unit touching this one is stored here, and struck off when it leaves, so only
	/// those still touching are hit.
	/// </summary>
	private GameObject[] Enemies = new GameObject[100];
	
	public Animator animator;
	
	private bool ifGoAhead;
	
	private bool ifButtle;
	
	public GameObject WinLose;
	
	public GameObject HPframe;
	
	public GameObject HPbar;
	
	public float HP;
	
	public float nowHP;

	private float HPscale;

	//ナマズの息吹
	public AudioClip listhohei;
	AudioSource audioSource;	
	
	private void music() 
	{
		audioSource.PlayOneShot(listhohei);
	}
	
	private int nowButtleIntervalRange;
	
	private int battleEnemyNum;
	
	void Start ()
	{
		nowHP = HP;
		// Read before any damage, so it is the full width; each hit sets the width to this times
		// nowHP / HP.
		HPscale = HPbar.transform.localScale.x;
		battleEnemyNum = 0;
		//音の宣言

		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.volume = optionstatus.SEVolume / 100.0f;
		//勝敗スクリプトを入れる
		WinLose = GameObject.Find("WinLose");
		//アニメーションスクリプトを入れる
		animator = GetComponent<Animator> ();  
		ButtleInterval = 0;
		Interval = 0;
		ifGoAhead = true;
		ifButtle = false;
		EnemyNum = 0;
	}
	
	void Update () {
		// Runs every frame while nowHP is at or below zero, so the forces add up; clearing both
		// flags here stops the moving and attacking below.
		if(nowHP <= 0)
		{
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 30);
			GetComponent<Rigidbody2D>().AddForce(Vector2.up * 10);
			ifButtle = false;
			ifGoAhead = false;
			animator.SetTrigger("Dead");
		}
//-------------------------------------------------------------------
		GetComponent<Rigidbody2D>().WakeUp();
		if(ifGoAhead){
			
			
			animator.SetTrigger("stay");
			Interval ++;
			
			if(Interval > IntervalRange && ifGoAhead){
				GoAhead();
			}
		}
		if(ifButtle == false){
		
		}
		if (ifButtle)
		{
			ButtleInterval ++;

			animator.SetTrigger("attack");
			// State 1 keeps ButtleIntervalRange and state 2 doubles it; any other value leaves the
			// previous interval in place.
			int UIHPState = GameController.UIHPRate();
			if(UIHPState == 1)
			{
				nowButtleIntervalRange = ButtleIntervalRange;
			}
			if(UIHPState == 2)
			{
				nowButtleIntervalRange = ButtleIntervalRange * 2;
			}
			if(ButtleInterval > nowButtleIntervalRange)
			{
				music();
				if(EnemyNum >= 1)
				{
					for(int i = 0;i < EnemyNum;i++)
					{
						Enemies[i].SendMessage("Damage1");

						ButtleInterval = 0;
					}
				}
			}
			
			
		}

	}
	
	public void Damage1()
	{
		nowHP -= 1;
		// Example: HP 10 and a full width of 2 give a width of 1.8 after one hit.
		HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y,1);
		if(nowHP<0)
		{
			HPbar.transform.localScale = new Vector3(0, HPbar.transform.localScale.y,1);
		}
	}
	
	public void Damage2()
	{
		nowHP -= 2;
		HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y,1);
		if(nowHP<0)
		{
			HPbar.transform.localScale = new Vector3(0, HPbar.transform.localScale.y,1);
		}
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.tag == "Player")
		{
			ifButtle = true;
			ifGoAhead = false;
			
			// A collider named yyy stands for its parent; the exit callback maps it the same way,
			// so IndexOf finds the stored object.
			Enemies[EnemyNum] = other.transform.gameObject;
			
			if(other.gameObject.name == "yyy")
			{
				Enemies[EnemyNum] = other.gameObject.transform.parent.gameObject;
			}
			
			EnemyNum ++;
			// Both counts track the contacts that are current right now; EnemyNum also indexes
			// Enemies.
			battleEnemyNum++;
		}
		
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			battleEnemyNum--;
			// The unit that left is struck off the list, the last entry taking its place.
			int gone = System.Array.IndexOf(Enemies, col.gameObject.name == "yyy" ? col.gameObject.transform.parent.gameObject : col.gameObject);
			Enemies[gone] = Enemies[--EnemyNum];
			// Only when the last contact has gone do both timers restart, so the next step waits a
			// full IntervalRange.
			if(battleEnemyNum == 0)
			{
				Interval = 0;
				ButtleInterval = 0;
				ifButtle = false;
				ifGoAhead = true;
			}
		}
	}
	
	public void GoAhead() {
		for(int i = 1;i <= 10;i++)
		{
			// Scans panels 1 to 10 only and matches exact positions, which hold after each move
			// copies a panel's x and y. At panel 1 the unit stays put.
			if(transform.position.x == allPanels[i].transform.position.x && transform.position.y == allPanels[i].transform.position.y)
			{
				if(i % 10 != 1)
				{
					transform.position = new Vector3(allPanels[i -1].transform.position.x,allPanels[i -1].transform.position.y,transform.position.z);
					Interval = 0;
					// Stepping from panel 2 onto panel 1 sends Lose.
					if((i -1) % 10 == 1)
					{
						WinLose.SendMessage("Lose");
					}
				}
			}
		}
		
	}
	
}
