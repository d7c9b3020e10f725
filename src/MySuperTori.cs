/*
 * Moves a unit panel by panel through allPanels and makes it stand and fight while anything tagged
 * "Enemy" overlaps its trigger. Update checks for death first, then runs two frame counters:
 * Interval for steps through GoAhead and ButtleInterval for attacks sent as "Damage1" or "Damage2"
 * to every enemy in Enemies. The trigger callbacks switch between the modes and keep Enemies and
 * its counters in step. This unit plays no walking or battle animation. GoAhead only searches
 * panels 1 to 20 and reports no win.
 */
using UnityEngine;

public class MySuperTori : MonoBehaviour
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
    AudioSource audiosource;
    /// <summary>
    /// Enemies met are appended and struck off when they leave, at most 30 at once.
    /// </summary>
    GameObject[] Enemies = new GameObject[30];

    int battleEnemyNum;

    private void music()
    {
        audiosource.PlayOneShot(listhohei);
    }
    void Start()
    {
        nowHP = HP;
        // This captured x scale is the full-health bar width that Damage1 scales down.
        HPscale = HPbar.transform.localScale.x;
        battleEnemyNum = 0;
        audiosource = gameObject.GetComponent<AudioSource>();
        WinLose = GameObject.Find("WinLose");
        // SEVolume is taken as a percentage: 50 becomes a volume of 0.5.
        audiosource.volume = (float)optionstatus.SEVolume / 100;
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

        // Death is tested before anything else, so a unit at zero HP is pushed left and up and
        // stops both modes before the KAIHUKU refill check runs.
        if (nowHP < 1)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * -30);
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 10);
            ifButtle = false;
            ifGoAhead = false;
            animator.SetTrigger("Dead");
        }
        // A KAIHUKU result of 2 restores a living unit to full HP and a full-width bar.
        if (GameController.KAIHUKU() == 2 && nowHP > 0)
        {
            nowHP = HP;
            HPbar.transform.localScale = new Vector3(HPscale, HPbar.transform.localScale.y, 1);
        }
        // Keeps the physics body awake every frame.
        GetComponent<Rigidbody2D>().WakeUp();
        if (ifGoAhead)
        {
            // Frames are counted while walking: with IntervalRange 30 the step comes on the 31st
            // frame, and the counter keeps rising until GoAhead finds a matching panel.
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
                // HPRate decides the attack: 1 sends "Damage1" and 2 sends "Damage2" to every
                // listed enemy.
                int flag = GameController.HPRate();
                if (flag == 1)
                {
                    if (EnemyNum >= 1)
                    {
                        for (int i = 0; i < EnemyNum; i++)
                        {
                            Enemies[i].SendMessage("Damage1");
                            // The timer is reset inside the loop, so it restarts only when there
                            // was at least one enemy to hit.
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
        Debug.Log("Damagemy");
        // The bar shrinks in proportion to HP left: HP 4, HPscale 1 and nowHP 3 give a width of
        // 0.75.
        HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y, 1);
        // A negative ratio would flip the bar, so below zero its width is set to 0.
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
            // Colliders named "yyyy" are replaced by their parent, and that same parent is what
            // the exit handler later searches for.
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
            // Removing A from [A, B] with EnemyNum 2 gives gone 0, EnemyNum 1 and [B, B], of which
            // only index 0 counts.
            Enemies[gone] = Enemies[--EnemyNum];
            // Walking resumes only when no enemy remains, with both timers restarted.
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
        // Indexes 1 to 20 are searched, so allPanels needs at least 21 entries, and the unit's
        // position must match a panel's x and y exactly.
        for (int i = 1; i <= 20; i++)
        {
            if (transform.position.x == allPanels[i].transform.position.x)
            {
                if (transform.position.y == allPanels[i].transform.position.y)
                {
                    // Panels 10 and 20 end their rows, so a unit standing there stays put.
                    if (i % 10 != 0)
                    {
                        transform.position = new Vector3(allPanels[i + 1].transform.position.x, allPanels[i + 1].transform.position.y, transform.position.z);
                        Interval = 0;
                        return;
                    }
                }
            }
        }
    }
}
