/*
 * Runs one unit over panels in groups of ten. On a timer it steps toward the group's first panel
 * (1, 11 or 21), and while Player-tagged units touch it, it hits each of them with Damage1 on a
 * second timer. The trigger callbacks set ifGoAhead and ifButtle, which choose the mode in Update,
 * and keep Enemies filled; Damage1 and Damage2 lower nowHP and rescale HPbar.
 */
using UnityEngine;

public class UIKihei : MonoBehaviour {
	
	private int Interval;
	
	private int ButtleInterval;
	
	public int IntervalRange;
	
	public int ButtleIntervalRange;

	private int EnemyNum;

	/// <summary>
	/// Holds up to 30 touching units. An entry is struck off when its unit leaves, so only
	/// current targets take damage.
	/// </summary>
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
	//きへいは音が違うので個別に
	
	public AudioClip listhohei;
	AudioSource audioSource;
	
	private void music() 
	{
		audioSource.PlayOneShot(listhohei);
	}
	
	
	private int nowButtleIntervalRange;
	
	private int battleEnemyNum;
	
	void Start () {
		// Must run before any damage arrives, since every later bar width is scaled from this full
		// width.
		HPscale = HPbar.transform.localScale.x;
		nowHP = HP;
		//音の宣言
		audioSource = gameObject.GetComponent<AudioSource>();
		WinLose = GameObject.Find("WinLose");
		audioSource.volume = optionstatus.SEVolume / 100.0f;
		//アニメーションスクリプトを入れる
		animator = GetComponent<Animator> ();  
		ButtleInterval = 0;

		Interval = 0;

		ifGoAhead = true;

		ifButtle = false;
		
		EnemyNum = 0;
		
		battleEnemyNum = 0;
	}
	
	void Update () {
		// Checked first each frame, so a dead unit clears both flags before the move and attack
		// steps and neither steps nor strikes.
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
			// Example: ButtleIntervalRange 60 under state 2 gives 120, so a strike comes on the
			// 121st fighting frame after the last reset.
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

	}
	
	public void Damage1()
	{
		nowHP -= 1;
		HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y,1);
		
		// Once nowHP is negative the ratio would give a negative width and flip the bar, so the
		// width is pinned at 0.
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
			// The IndexOf above scans the whole array, but stale copies past EnemyNum sit after
			// the live entries, so the slot it finds is live.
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
		// Only exact position matches count, and these hold after each move copies a panel's x and
		// y; allPanels needs at least 31 entries.
		for(int i = 1;i <= 30;i++)
		{
			if(transform.position.x == allPanels[i].transform.position.x && transform.position.y == allPanels[i].transform.position.y)
			{
				if(i % 10 != 1)
				{
					transform.position = new Vector3(allPanels[i -1].transform.position.x,allPanels[i -1].transform.position.y,transform.position.z);
					Interval = 0;
					// Example: moving from panel 12 to 11 sends Lose, as do moves onto 1 and 21.
					if((i -1) % 10 == 1)
					{
						WinLose.SendMessage("Lose");
					}
				}
			}
		}
		
	}
	
}
