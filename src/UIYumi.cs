/*
 * Runs one unit over panels in groups of ten. On a timer it steps toward the first panel of its
 * group, and while Player-tagged units touch it, it strikes each of them with Damage1 on another
 * timer. The trigger callbacks set the mode flags that Update reads and fill or trim Enemies.
 * Damage1 and Damage2 reduce nowHP and the bar width.
 */
using UnityEngine;

public class UIYumi : MonoBehaviour {
	
	private int Interval;
	
	private int ButtleInterval;
	
	public int IntervalRange;
	
	public int ButtleIntervalRange;
	
	private int EnemyNum;

	/// <summary>
	/// An entry is struck off when its unit leaves, so only units still touching receive Damage1.
	/// </summary>
	private GameObject[] Enemies = new GameObject[30];

	public GameObject[] allPanels;
	
	public Animator animator;

	public GameObject WinLose;
	
	private int battleEnemyNum;

	private bool ifGoAhead;

	private bool ifButtle;
	
	public GameObject HPframe;
	
	public GameObject HPbar;
	
	public float HP;
	
	public float nowHP;

	private float HPscale;

	private int nowButtleIntervalRange;

	void Start () {
		nowHP = HP;
		// Recorded before any damage as the bar's full width.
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
			
			// GoAhead resets Interval only when it moves, so at a row end it is called again every
			// frame.
			if(Interval > IntervalRange && ifGoAhead){
				
				GoAhead();
			}
		}
		if (ifButtle)
		{
			ButtleInterval ++;
			animator.SetTrigger("attack");
			
			// Recomputed every fighting frame, so a change of state takes effect at the next
			// comparison.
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
		
		
		// As the last step, a unit that died since the previous frame still runs the move or
		// attack step once before both flags are cleared; the forces keep adding up each frame.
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
		// Example: HP 3 and nowHP 1, minus two, leaves -1, which would give a negative width, so
		// the width is set to 0.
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
			// Example: with A, B, C stored, C leaving finds index 2 and copies C onto itself,
			// leaving A, B.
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
		for(int i = 1;i <= 30;i++)
		{
			if(transform.position.x == allPanels[i].transform.position.x && transform.position.y == allPanels[i].transform.position.y)
			{
				if(i % 10 != 1)
				{
					transform.position = new Vector3(allPanels[i -1].transform.position.x,allPanels[i -1].transform.position.y,transform.position.z);
					Interval = 0;
					// Example: on panel 22 the unit moves to 21 and Lose is sent; on panel 21 it
					// stays.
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
