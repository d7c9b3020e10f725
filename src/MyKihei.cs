/*
 * Moves a unit one board panel at a time through allPanels. It stops to fight anything tagged
 * "Enemy" that touches its trigger, and walks on once the last of those has left. Update runs both
 * modes from frame counters: Interval paces steps through GoAhead, and ButtleInterval paces
 * attacks that send "Damage1" or "Damage2" to every listed enemy. The trigger callbacks flip
 * ifGoAhead and ifButtle and keep Enemies, EnemyNum and battleEnemyNum in step. Damage1 takes one
 * point of HP from outside and shrinks the bar, and stepping onto the last panel of a row of ten
 * sends "Win" to WinLose.
 */
using UnityEngine;

public class MyKihei : MonoBehaviour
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
    public AudioClip list;
    AudioSource audiosource;

    private void music()
    {
        audiosource.PlayOneShot(list);
    }
    /// <summary>
    /// Every enemy met is appended here and struck off when it leaves, so the list holds at most
    /// 30 enemies touching the unit at once.
    /// </summary>
    GameObject[] Enemies = new GameObject[30];

    /// <summary>
    /// Counts enemies overlapping right now, as EnemyNum does; the unit walks
    /// again only when this returns to zero.
    /// </summary>
    int battleEnemyNum;
    void Start()
    {
        nowHP = HP;
        // The bar's starting x scale is kept as the full-health width, and every later width is a
        // fraction of it.
        HPscale = HPbar.transform.localScale.x;
        battleEnemyNum = 0;
        audiosource = gameObject.GetComponent<AudioSource>();
        // SEVolume is read as a percentage, so a setting of 80 gives a volume of 0.8.
        audiosource.volume = (float)optionstatus.SEVolume / 100;
        // WinLose is looked up by object name here, replacing whatever was set on the field before
        // play.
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
        // A KAIHUKU result of 2 refills a living unit to full HP and full bar width, while a unit
        // at or below zero HP is left dead.
        if (GameController.KAIHUKU() == 2 && nowHP > 0)
        {
            nowHP = HP;
            HPbar.transform.localScale = new Vector3(HPscale, HPbar.transform.localScale.y, 1);
        }
        // Keeps the body from going to sleep while it sits still on a panel.
        GetComponent<Rigidbody2D>().WakeUp();
        if (ifGoAhead)
        {
            // Interval counts frames spent walking, so with IntervalRange 60 the step comes on the
            // 61st frame. GoAhead resets it only when it finds the panel the unit stands on.
            Interval++;
            animator.SetTrigger("Walk");
            if (Interval > IntervalRange && ifGoAhead)
            {
                GoAhead();
            }
        }

        if (ifButtle)
        {
            animator.SetTrigger("Buttle");
            ButtleInterval++;
            // Once ButtleInterval passes ButtleIntervalRange, the sound plays and
            // GameController.HPRate chooses which damage message every listed enemy gets.
            if (ButtleInterval > ButtleIntervalRange)
            {
                music();
                int flag = GameController.HPRate();
                if (flag == 1)
                {
                    if (EnemyNum >= 1)
                    {
                        for (int i = 0; i < EnemyNum; i++)
                        {
                            Enemies[i].SendMessage("Damage1");
                            // The reset sits inside the loop, so the attack timer restarts only
                            // when at least one enemy was sent the message.
                            ButtleInterval = 0;
                        }
                    }
                    // Returning here skips the death check at the end of Update for this frame.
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

        // While dead, each frame pushes the body left and up, turns off walking and fighting, and
        // fires the Dead trigger.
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
        // The bar width is HPscale times the share of HP left: HP 10, HPscale 2 and nowHP 7 give
        // 1.4.
        HPbar.transform.localScale = new Vector3(HPscale * (nowHP / HP), HPbar.transform.localScale.y, 1);
        // Below zero the ratio would turn negative, so the width is pinned at 0.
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
            // A collider named "yyyy" stands for its parent, so the parent is what gets stored,
            // and it is also what OnTriggerExit2D searches for.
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
            // With [A, B, C] and EnemyNum 3, B leaving gives gone 1, EnemyNum 2 and [A, C, C], of
            // which only the first two count.
            Enemies[gone] = Enemies[--EnemyNum];
            // After the last enemy leaves, both counters restart at zero, so the unit waits a full
            // IntervalRange before its next step.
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
        // Panels are read as rows of ten at indexes 1 to 30, so allPanels needs at least 31
        // entries. The unit's x and y must equal a panel's exactly, which holds because every step
        // copies panel coordinates.
        for (int i = 1; i <= 30; i++)
        {
            if (transform.position.x == allPanels[i].transform.position.x)
            {
                if (transform.position.y == allPanels[i].transform.position.y)
                {
                    // Indexes 10, 20 and 30 end a row, and a unit standing there does not move.
                    if (i % 10 != 0)
                    {
                        transform.position = new Vector3(allPanels[i + 1].transform.position.x, allPanels[i + 1].transform.position.y, transform.position.z);
                        Interval = 0;
                        // Stepping onto a row's last panel, for example from 9 to 10, reports a
                        // win.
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
