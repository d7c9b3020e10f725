/*
 * Handles one unit without sound that advances over panels 1 to 30 and battles the Player-tagged
 * units touching it. Update advances it through GoAhead when Interval passes IntervalRange. When
 * fighting, it sends Damage1 to every stored contact once ButtleInterval passes the attack
 * interval, and it checks for death last. The trigger callbacks choose the mode and fill Enemies.
 */
using UnityEngine;

public class UIWalker2 : MonoBehaviour {
	
	private int Interval;
	
	private int ButtleInterval;
	
	public int IntervalRange;
	
	public int ButtleIntervalRange;
	
	private int battleEnemyNum;
	
	private int EnemyNum;

	private GameObject[] Enemies = new GameObject[30];

	public GameObject[] allPanels;
	
	public Animator animator;

	public GameObject WinLose;

	private bool ifGoAhead;

	private bool ifButtle;
	
	public GameObject HPframe;
	
	public GameObject HPbar;
	
	public float HP;
	
	public float nowHP;

	private float HPscale;
	//断崖兵は音が一緒なので省略

	private int nowButtleIntervalRange;

	void Start () {
		nowHP = HP;
		HPscale = HPbar.transform.localScale.x;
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
//-------------------------------------------------------------------
		GetComponent<Rigidbody2D>().WakeUp();
		if(ifGoAhead){
			Interval ++;
			
			animator.SetTrigger("stay");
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
			
			// Example: with ButtleIntervalRange 45, state 1 strikes every 46 frames and state 2
			// every 91.
			int UIHPState = GameController.UIHPRate();
			if(UIHPState == 1)
			{
				nowButtleIntervalRange = ButtleIntervalRange;
			}
			if(UIHPState == 2)
			{
				nowButtleIntervalRange = ButtleIntervalRange * 2;
			}
			
			
			if(ButtleInterval > nowButtleIntervalRange && EnemyNum >= 1)
			{
				
					
					for(int i = 0;i < EnemyNum;i++)
					{
						
						Enemies[i].SendMessage("Damage1");
						
						ButtleInterval = 0;
					}
				
			}
			
			
		}
		
		
		// Checked after moving and attacking, so a unit whose nowHP dropped since the last frame
		// still runs those steps once before its flags are cleared.
		if(nowHP <= 0)
		{
			GetComponent<Rigidbody2D>().AddForce(Vector2.right * 30);
			GetComponent<Rigidbody2D>().AddForce(Vector2.up * 10);
			ifButtle = false;
			ifGoAhead = false;
			animator.SetTrigger("Dead");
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
			// A collider named yyy is stored as its parent object; the exit callback maps it the
			// same way for IndexOf.
			Enemies[EnemyNum] = other.transform.gameObject;
			if(other.gameObject.name == "yyy")
			{
				Enemies[EnemyNum] = other.gameObject.transform.parent.gameObject;
			}
			
			
			EnemyNum ++;
			battleEnemyNum ++;
			
		}
	
	}
	void OnTriggerExit2D(Collider2D col)
	{
		if(col.gameObject.tag == "Player")
		{
			battleEnemyNum--;
			// The unit that left is struck off the list, the last entry taking its place.
			int gone = System.Array.IndexOf(Enemies, col.gameObject.name == "yyy" ? col.gameObject.transform.parent.gameObject : col.gameObject);
			// Example: with A, B stored and B leaving, IndexOf gives 1 and slot 1 is copied onto
			// itself, leaving just A within EnemyNum.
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
		// Needs at least 31 panels and matches only exact positions, as set by each move. A unit
		// on panel 1, 11 or 21 does not move.
		for(int i = 1;i <= 30;i++)
		{
			if(transform.position.x == allPanels[i].transform.position.x && transform.position.y == allPanels[i].transform.position.y)
			{
				if(i % 10 != 1)
				{
					transform.position = new Vector3(allPanels[i -1].transform.position.x,allPanels[i -1].transform.position.y,transform.position.z);
					Interval = 0;
					// Stepping from 2, 12 or 22 onto the first panel of a row sends Lose, and
					// return then ends the scan.
					if((i -1) % 10 == 1)
					{
						WinLose.SendMessage("Lose");
					}
					return;
				}
			}
		}
		
	}
	
}
