/*
 * Steps a unit through allPanels on a frame timer and, while anything tagged "Enemy" overlaps its
 * trigger, attacks every enemy in Enemies with "Damage1" or "Damage2". Update fires "stay" each
 * walking frame and "attack" each battle frame, and tests for death only at its end. The trigger
 * callbacks switch ifGoAhead and ifButtle and keep the enemy list and its counters aligned.
 * GoAhead scans panels 1 to 29 and sends "Win" to WinLose when the unit lands on the last panel of
 * a row.
 */
using UnityEngine;

public class MyYumi : MonoBehaviour
{
    public AudioClip list;
    AudioSource audioSource;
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
    /// <summary>
    /// Record of the enemies touching the unit now, with room for 30.
    /// </summary>
    GameObject[] Enemies = new GameObject[30];

    int battleEnemyNum;

    private void music()
    {
        audioSource.PlayOneShot(list);
    }
    void Start()
    {
        nowHP = HP;
        // This initial bar scale is the width that stands for full HP.
        HPscale = HPbar.transform.localScale.x;
        battleEnemyNum = 0;
        audioSource = gameObject.GetComponent<AudioSource>();
        // SEVolume is treated as a percentage: 60 becomes 0.6.
        audioSource.volume = (float)optionstatus.SEVolume / 100;
        WinLose = GameObject.Find("WinLose");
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
        // A KAIHUKU result of 2 refills a unit that still has HP to full, bar included.
        if (GameController.KAIHUKU() == 2&&nowHP>0)
        {
            nowHP = HP;
            HPbar.transform.localScale = new Vector3(HPscale, HPbar.transform.localScale.y, 1);
        }
        // Keeps the physics body awake each frame.
        GetComponent<Rigidbody2D>().WakeUp();
        if (ifGoAhead)
        {
            // Walking frames are counted, so IntervalRange 40 gives a step on the 41st frame. The
            // counter only goes back to zero after GoAhead moves the unit.
            Interval++;
            animator.SetTrigger("stay");
            if (Interval > IntervalRange && ifGoAhead)
            {
                GoAhead();
            }
        }

        if (ifButtle)
        {
            ButtleInterval++;
            animator.SetTrigger("attack");
            if (ButtleInterval > ButtleIntervalRange)
            {
                music();
                // HPRate's value chooses between "Damage1" (1) and "Damage2" (2) for every listed
                // enemy.
                int flag = GameController.HPRate();
                if (flag == 1)
                {
                    if (EnemyNum >= 1)
                    {
                        for (int i = 0; i < EnemyNum; i++)
                        {
                            Enemies[i].SendMessage("Damage1");
                            // Reset inside the loop, the attack timer restarts only when an enemy
                            // was actually hit.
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
        // Checked last in Update: at or below zero HP the body is pushed left and up, both modes
        // stop, and Dead fires.
        if (nowHP <= 0)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * -30);
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 10);
            ifButtle = false;
            ifGoAhead = false;
            animator.SetTrigger("Dead");
        }
    }
    public void Damage1()
    {
        nowHP--;
        Debug.Log("Damagemy");
        // Bar width is HPscale times nowHP over HP, so HP 6, HPscale 3 and nowHP 4 give 2.
        HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y, 1);
        // Negative HP would give a negative width, so the bar is set to 0 instead.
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
            // A collider named "yyyy" is replaced by its parent here and in the exit lookup.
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
            // Removing the middle of [A, B, C] gives [A, C, C] with EnemyNum 2, so only A and C
            // remain counted.
            Enemies[gone] = Enemies[--EnemyNum];
            // Once no enemy remains, both timers clear and walking resumes.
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
        // Indexes 1 to 29 are searched, and the step to i + 1 can reach 30, so allPanels needs at
        // least 31 entries. Matching uses exact x and y equality.
        for (int i = 1; i < 30; i++)
        {
            if (transform.position.x == allPanels[i].transform.position.x)
            {
                if (transform.position.y == allPanels[i].transform.position.y)
                {
                    // Panels 10 and 20 end a row, so a unit standing on them does not step.
                    if (i % 10 != 0)
                    {
                        transform.position = new Vector3(allPanels[i + 1].transform.position.x, allPanels[i + 1].transform.position.y, transform.position.z);
                        Interval = 0;
                        // Arriving on panel 10, 20 or 30 sends "Win".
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
