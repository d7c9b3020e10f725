/*
 * Moves one unit along panels 1 to 20 and fights the Player-tagged units in contact with it. While
 * advancing, Update calls GoAhead once Interval passes IntervalRange. While fighting, once
 * ButtleInterval passes the attack interval, the clip list plays and each stored contact gets
 * Damage1. The trigger callbacks switch modes and keep Enemies current.
 */
using UnityEngine;

public class UITori : MonoBehaviour {
	
	public AudioClip list;
	AudioSource audioSource;
	
	private void music() 
	{
		audioSource.PlayOneShot(list);
	}

	private int Interval;
	
	private int ButtleInterval;
	
	public int IntervalRange;
	
	public int ButtleIntervalRange;
	
	private int EnemyNum;
	
	public GameObject[] allPanels;
	
	/// <summary>
	/// Stores up to 30 touching units, and an entry is struck off when its unit leaves.
	/// </summary>
	private GameObject[] Enemies = new GameObject[30];
	
	public Animator animator;
	
	private bool ifGoAhead;
	
	private bool ifButtle;
	
	public GameObject WinLose;
	
	public GameObject HPframe;
	
	public GameObject HPbar;
	
	public float HP;
	
	public float nowHP;
	
	private float HPscale;
	
	private int nowButtleIntervalRange;
	
	private int battleEnemyNum;
	
	// Use this for initialization
	void Start () {
		nowHP = HP;
		// Captured before any hit as the full width, which nowHP / HP later scales.
		HPscale = HPbar.transform.localScale.x;
		audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.volume = optionstatus.SEVolume / 100.0f;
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
		// Placed first so a dead unit stops moving and attacking in the same frame; the forces are
		// added again every frame it stays dead.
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
			// Example: IntervalRange 90 means a step on the 91st advancing frame.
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
			int UIHPState = GameController.UIHPRate();
			if(UIHPState == 1)
			{
				nowButtleIntervalRange = ButtleIntervalRange;
			}
			if(UIHPState == 2)
			{
				// Example: 30 becomes 60, so strikes come every 61 frames instead of every 31.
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
		// Example: HP 5 and a full width of 1 give a width of 0.8 after one hit.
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
			
			// Slot EnemyNum is the first free one, since removals keep live entries packed at the
			// front.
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
			// The slot past the new EnemyNum keeps a stale copy, which the attack loop never
			// reaches.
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
		for(int i = 1;i <= 20;i++)
		{
			// Needs an exact float match on x and y, which holds because each move copies the
			// panel's position. Panels 1 and 11 end a row, so the unit stays there and no Lose is
			// sent.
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
