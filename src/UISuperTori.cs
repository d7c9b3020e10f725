/*
 * Controls one unit that advances over panels 1 to 20 and battles the Player-tagged units touching
 * it. Each frame Update counts either toward a step through GoAhead or toward a strike that plays
 * listhohei and sends Damage1 to every stored contact. The trigger callbacks flip between the two
 * and maintain Enemies, and Damage1 and Damage2, sent by other units, cut nowHP and the HP bar.
 */
using UnityEngine;

public class UISuperTori : MonoBehaviour {
	
	public AudioClip listhohei;
	AudioSource audiosource;
	
	private void music() 
	{
		audiosource.PlayOneShot(listhohei);
	}
	private int Interval;
	
	private int ButtleInterval;
	
	public int IntervalRange;
	
	public int ButtleIntervalRange;
	
	private int EnemyNum;
	
	public GameObject[] allPanels;
	
	GameObject[] Enemies = new GameObject[30];
	
	public Animator animator;
	
	public GameObject HPframe;
	
	public GameObject HPbar;
	
	private bool ifGoAhead;
	
	private bool ifButtle;
	
	public GameObject WinLose;
	
	public float HP;
	
	public float nowHP;
	
	private float HPscale; 
	
	private int battleEnemyNum;
	
	private int nowButtleIntervalRange;
	
	void Start () {
		nowHP = HP;
		HPscale = HPbar.transform.localScale.x;
		audiosource = gameObject.GetComponent<AudioSource>();
		audiosource.volume = optionstatus.SEVolume / 100.0f;
		WinLose = GameObject.Find("WinLose");
		animator = GetComponent<Animator> ();
		ButtleInterval = 0;
		Interval = 0;
		ifGoAhead = true;
		ifButtle = false;
		EnemyNum = 0;
		battleEnemyNum = 0;
	}
	
	void Update () {
		// Holds every frame once nowHP reaches zero, so the push keeps adding up, and the flags
		// stay cleared even if a trigger callback sets one again.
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
			// Any value other than 1 or 2 leaves nowButtleIntervalRange as it was, which is 0
			// until it is first set.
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
						// SendMessage reaches the Damage1 method on each target's scripts;
						// resetting the counter inside the loop has the same effect as resetting
						// it once after the loop.
						Enemies[i].SendMessage("Damage1");

						ButtleInterval = 0;
					}
				}
			}
		}
		if (HP <= 0) {
			GetComponent<Rigidbody2D> ().AddForce (Vector2.right * 30);
			GetComponent<Rigidbody2D> ().AddForce (Vector2.up * 10);

			ifButtle = false;
			ifGoAhead = false;
			animator.SetTrigger ("Dead");
		}
	}


	
	public void Damage1()
	{
		nowHP -= 1;
		HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y,1);
		if(nowHP<0)
		{
			HPbar.transform.localScale = new Vector3(0, HPbar.transform.localScale.y,1);
		}
		
	}
	
	public void Damage2()
	{
		nowHP -= 2;
		// Example: HP 10 and nowHP 1 go to -1, a ratio of -0.1, so the width is pinned to 0
		// instead.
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
			
			Enemies[EnemyNum] = other.transform.gameObject;
			
			if(other.gameObject.name == "yyy")
			{
				// A collider named yyy is replaced by its parent object, the same mapping the exit
				// callback uses before IndexOf.
				Enemies[EnemyNum] = other.gameObject.transform.parent.gameObject;
			}
			
			EnemyNum ++;
			
			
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
			// Example: with A, B, C stored, A leaving gives C, B and EnemyNum 2.
			Enemies[gone] = Enemies[--EnemyNum];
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
		// Scans panels 1 to 20, and return stops the scan after one step. Reaching panel 1 or 11
		// sends nothing, and a unit there stays put.
		for(int i = 1;i <= 20;i++)
		{
			if(transform.position.x == allPanels[i].transform.position.x && transform.position.y == allPanels[i].transform.position.y)
			{
				if(i % 10 != 1)
				{
					transform.position = new Vector3(allPanels[i -1].transform.position.x,allPanels[i -1].transform.position.y,transform.position.z);
					Interval = 0;
					return;
				}
			}
		}
		
	}
	
}
