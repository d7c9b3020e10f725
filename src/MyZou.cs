/*
 * Walks a unit along the first row of allPanels on a frame timer. It fights every enemy in Enemies
 * while anything tagged "Enemy" overlaps its trigger, sending "Damage1" or "Damage2" as
 * GameController.HPRate decides. Update checks for death first and then advances whichever counter
 * the trigger callbacks enabled. This unit plays no walk or battle animation, and its enemy list
 * has room for 100. GoAhead only looks at panels 1 to 10 and sends "Win" to WinLose on reaching
 * panel 10.
 */
using UnityEngine;

public class MyZou : MonoBehaviour
{
    private int Interval, ButtleInterval, EnemyNum;
    public int IntervalRange, ButtleIntervalRange;
    public GameObject[] allPanels;
    public Animator animator;
    private bool ifGoAhead;
    private bool ifButtle;
    public GameObject WinLose;
    public GameObject HPframe;
    public GameObject HPbar;
    public float HP, nowHP;
    private float HPscale;
    public AudioClip listhohei;
    AudioSource audioSource;
    /// <summary>
    /// Enemies are appended and struck off when they leave, with room for 100 entries.
    /// </summary>
    GameObject[] Enemies = new GameObject[100];

    int battleEnemyNum;

    private void music()
    {
        audioSource.PlayOneShot(listhohei);
    }
    void Start()
    {
        nowHP = HP;
        // The bar's starting x scale is taken as its full-health width.
        HPscale = HPbar.transform.localScale.x;
        battleEnemyNum = 0;
        audioSource = gameObject.GetComponent<AudioSource>();
        WinLose = GameObject.Find("WinLose");
        // SEVolume is a percentage, so 90 gives 0.9.
        audioSource.volume = (float)optionstatus.SEVolume / 100;
        animator = GetComponent<Animator>();
        ButtleInterval = 0;
        Interval = 0;
        ifGoAhead = true;
        ifButtle = false;
        EnemyNum = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // Death is checked first: below 1 HP the body is pushed left and up every frame, both
        // modes stop, and Dead fires.
        if (nowHP < 1)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * -30);
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 10);
            ifButtle = false;
            ifGoAhead = false;
            animator.SetTrigger("Dead");
        }
        // A KAIHUKU result of 2 restores a living unit's HP and bar to full.
        if (GameController.KAIHUKU() == 2 && nowHP > 0)
        {
            nowHP = HP;
            HPbar.transform.localScale = new Vector3(HPscale, HPbar.transform.localScale.y, 1);
        }
        // Prevents the physics body from sleeping.
        GetComponent<Rigidbody2D>().WakeUp();
        if (ifGoAhead)
        {
            // With IntervalRange 100 the unit steps on the 101st walking frame. The counter keeps
            // climbing until GoAhead finds the unit's panel.
            Interval++;
            if (Interval > IntervalRange && ifGoAhead)
            {
                GoAhead();
            }
        }

        if (ifButtle)
        {
            ButtleInterval++;
            if (ButtleInterval > ButtleIntervalRange)
            {
                music();
                // A result of 1 sends "Damage1" and 2 sends "Damage2" to every listed enemy.
                int flag = GameController.HPRate();
                if (flag == 1)
                {
                    if (EnemyNum >= 1)
                    {
                        for (int i = 0; i < EnemyNum; i++)
                        {
                            Enemies[i].SendMessage("Damage1");
                            // The timer restarts only from inside the loop, so only when there was
                            // an enemy to hit.
                            ButtleInterval = 0;
                        }
                    }
                }
                else if (flag == 2)
                {
                    if (EnemyNum >= 1)
                    {
                        for (int i = 0; i < EnemyNum; i++)
                        {
                            Enemies[i].SendMessage("Damage2");
                            ButtleInterval = 0;
                        }

                    }

                }
            }
        }
    }
    public void Damage1()
    {
        nowHP--;
        // Bar width scales with HP left: HP 20, HPscale 2 and nowHP 15 give 1.5.
        HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y, 1);
        // Below zero the bar width is held at 0.
        if (nowHP < 0)
        {
            HPbar.transform.localScale = new Vector3(0, HPbar.transform.localScale.y, 1);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Enemy")
        {
            ifButtle = true;
            ifGoAhead = false;
            Enemies[EnemyNum] = other.transform.gameObject;
            // Colliders named "yyyy" are stored as their parent object, which the exit handler
            // also searches for.
            if (other.gameObject.name == "yyyy") Enemies[EnemyNum] = other.gameObject.transform.parent.gameObject;
            EnemyNum++;
            battleEnemyNum++;
        }
    }
    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            battleEnemyNum--;
            // The enemy that left is struck off the list, the last entry taking its place.
            int gone = System.Array.IndexOf(Enemies, col.gameObject.name == "yyyy" ? col.gameObject.transform.parent.gameObject : col.gameObject);
            // The last counted entry is moved into the leaving enemy's slot, then EnemyNum drops
            // by one.
            Enemies[gone] = Enemies[--EnemyNum];
            // Only when the overlap count returns to zero do the timers clear and walking resume.
            if (battleEnemyNum == 0)
            {
                Interval = 0;
                ButtleInterval = 0;
                ifButtle = false;
                ifGoAhead = true;
            }
        }

    }
    public void GoAhead()
    {
        // Only panels 1 to 10 are searched, so allPanels needs at least 11 entries and the
        // position must equal a panel's x and y exactly.
        for (int i = 1; i <= 10; i++)
        {
            if (transform.position.x == allPanels[i].transform.position.x)
            {
                if (transform.position.y == allPanels[i].transform.position.y)
                {
                    // A unit already on panel 10 does not move.
                    if (i % 10 != 0)
                    {
                        transform.position = new Vector3(allPanels[i + 1].transform.position.x, allPanels[i + 1].transform.position.y, transform.position.z);
                        Interval = 0;
                        // Only the step from panel 9 to panel 10 satisfies this and sends "Win".
                        if ((i + 1) % 10 == 0)
                        {
                            WinLose.SendMessage("Win");
                        }
                        return;
                    }
                }
            }
        }
    }
}
