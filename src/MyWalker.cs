/*
 * Walks a unit across allPanels in timed steps and makes it fight whatever tagged "Enemy" overlaps
 * its trigger, sending "Damage1" or "Damage2" to every enemy in Enemies. Update ties both modes to
 * frame counters and plays "Walk" or "Buttle" animation triggers for whichever mode the trigger
 * callbacks selected. Damage1 lowers nowHP by one and resizes the HP bar. GoAhead scans three rows
 * of ten panels, and reaching the last panel of a row sends "Win" to WinLose. EnemyNum and Enemies
 * are public fields, unlike in the other unit scripts.
 */
using UnityEngine;

public class MyWalker : MonoBehaviour
{
    public AudioClip list;
    AudioSource audioSource;
    private int Interval, ButtleInterval;
    public int EnemyNum;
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
    /// Public: an enemy is appended when it touches the unit and struck off when it leaves, up to 30 at once.
    /// </summary>
    public GameObject[] Enemies = new GameObject[30];

    int battleEnemyNum;
    private void music()
    {
        audioSource.PlayOneShot(list);
    }
    void Start()
    {
        nowHP = HP;
        // The bar's initial x scale is remembered as the width for full HP.
        HPscale = HPbar.transform.localScale.x;
        battleEnemyNum = 0;
        audioSource = gameObject.GetComponent<AudioSource>();
        WinLose = GameObject.Find("WinLose");
        // SEVolume is used as a percentage, so 70 gives 0.7.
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
        // This test reads HP, the maximum, rather than nowHP; the nowHP test comes at the end of
        // Update.
        if (HP <= 0)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * -30);
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 10);
            ifButtle = false;
            ifGoAhead = false;
            animator.SetTrigger("Dead");
        }
        // A KAIHUKU result of 2 brings a living unit back to full HP and a full bar.
        if (GameController.KAIHUKU() == 2&&nowHP>0)
        {
            nowHP = HP;
            HPbar.transform.localScale = new Vector3(HPscale, HPbar.transform.localScale.y, 1);
        }
        GetComponent<Rigidbody2D>().WakeUp();
        if (ifGoAhead)
        {
            animator.SetTrigger("Walk");
            // Interval counts walking frames: IntervalRange 20 means a step on the 21st frame, and
            // GoAhead zeroes the counter only after a successful move.
            Interval++;
            if (Interval > IntervalRange && ifGoAhead)
            {
                GoAhead();
            }
        }

        if (ifButtle)
        {
            animator.SetTrigger("Buttle");
            ButtleInterval++;
            if (ButtleInterval > ButtleIntervalRange)
            {
                music();
                // HPRate selects the attack: 1 sends "Damage1" and 2 sends "Damage2" to each
                // listed enemy.
                int flag = GameController.HPRate();
                if (flag == 1)
                {
                    if (EnemyNum >= 1)
                    {
                        for (int i = 0; i < EnemyNum; i++)
                        {
                            Enemies[i].SendMessage("Damage1");
                            // The timer restarts only from inside the loop, so only when at least
                            // one enemy received the message.
                            ButtleInterval = 0;
                        }
                    }
                    // This return skips the nowHP death check at the bottom for the frame.
                    return;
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
                    return;
                }

            }
        }
        // Once nowHP is at or below zero, each frame pushes the body left and up, stops walking
        // and fighting, and fires Dead.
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
        // Width follows HP left: HP 8, HPscale 1 and nowHP 2 give 0.25.
        HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y, 1);
        // Below zero the width is set to 0 so the bar cannot turn negative.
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
            // A collider named "yyyy" is recorded as its parent, the same object OnTriggerExit2D
            // then searches for.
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
            // Swap-remove: the last counted entry moves into the departed enemy's slot and
            // EnemyNum drops by one.
            Enemies[gone] = Enemies[--EnemyNum];
            // Only when no enemy overlaps are the timers cleared and walking restarted.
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
        // Three rows of ten at indexes 1 to 30 are searched, so allPanels needs at least 31
        // entries, and a match needs exact equality of x and y.
        for (int i = 1; i <= 30; i++)
        {
            if (transform.position.x == allPanels[i].transform.position.x)
            {
                if (transform.position.y == allPanels[i].transform.position.y)
                {
                    // A unit on panel 10, 20 or 30 is at a row's end and stays there.
                    if (i % 10 != 0)
                    {
                        transform.position = new Vector3(allPanels[i + 1].transform.position.x, allPanels[i + 1].transform.position.y, transform.position.z);
                        Interval = 0;
                        // Moving onto a row's last panel, such as from 19 to 20, sends "Win".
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
