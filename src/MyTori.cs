/*
 * Moves a unit along allPanels one panel per IntervalRange frames and holds it in place to fight
 * while anything tagged "Enemy" overlaps its trigger. Update checks for death first, then advances
 * the walk counter or the attack counter depending on which flag the trigger callbacks last set.
 * Attacks send "Damage1" or "Damage2" to every enemy in Enemies, choosing between them with
 * GameController.HPRate. While walking, this unit fires the "stay" animation trigger each frame.
 * GoAhead covers panels 1 to 20 and never reports a win.
 */
using UnityEngine;

public class MyTori : MonoBehaviour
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
        // The starting x scale of the bar is kept as the width that means full HP.
        HPscale = HPbar.transform.localScale.x;
        battleEnemyNum = 0;
        audiosource = gameObject.GetComponent<AudioSource>();
        // SEVolume is read as a percentage, so 100 means full volume.
        audiosource.volume = (float)optionstatus.SEVolume / 100;
        WinLose = GameObject.Find("WinLose");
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

        // Death is tested first: below 1 HP the body is pushed left and up every frame, both modes
        // stop, and the Dead trigger fires.
        if (nowHP < 1)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.right * -30);
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 10);
            ifButtle = false;
            ifGoAhead = false;
            animator.SetTrigger("Dead");
        }
        // A KAIHUKU result of 2 resets nowHP to HP and the bar to full width, but only for a unit
        // that still has HP.
        if (GameController.KAIHUKU() == 2 && nowHP > 0)
        {
            nowHP = HP;
            HPbar.transform.localScale = new Vector3(HPscale, HPbar.transform.localScale.y, 1);
        }
        // Stops the physics body from going to sleep.
        GetComponent<Rigidbody2D>().WakeUp();
        if (ifGoAhead)
        {
            animator.SetTrigger("stay");
            // Interval counts walking frames, so with IntervalRange 45 the unit steps on the 46th
            // frame. It keeps rising whenever GoAhead finds no matching panel.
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
                // HPRate's result picks the message: 1 means "Damage1" and 2 means "Damage2", each
                // sent to every listed enemy.
                int flag = GameController.HPRate();
                if (flag == 1)
                {
                    if (EnemyNum >= 1)
                    {
                        for (int i = 0; i < EnemyNum; i++)
                        {
                            Enemies[i].SendMessage("Damage1");
                            // The reset only happens inside the loop, that is, when at least one
                            // enemy was hit.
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
        // The width is HPscale scaled by nowHP over HP, so HP 5, HPscale 2 and nowHP 2 give 0.8.
        HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y, 1);
        // Once nowHP drops below zero the ratio would go negative, so the width is fixed at 0.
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
            // For a collider named "yyyy" the parent object is stored instead, matching the lookup
            // done on exit.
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
            // The last listed enemy fills the hole: [A, B, C] losing A becomes [C, B, C] with
            // EnemyNum 2.
            Enemies[gone] = Enemies[--EnemyNum];
            // With no overlapping enemies left, both timers restart and the unit goes back to
            // walking.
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
        // Panels 1 to 20 are scanned, which needs at least 21 entries in allPanels. A panel
        // matches only when its x and y equal the unit's exactly.
        for (int i = 1; i <= 20; i++)
        {
            if (transform.position.x == allPanels[i].transform.position.x)
            {
                if (transform.position.y == allPanels[i].transform.position.y)
                {
                    // Panels 10 and 20 close a row, so a unit there does not advance.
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
