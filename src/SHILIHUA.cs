/*
 * Drives the player's five weapons from one Update loop. The static zidan.wuqi picks the active
 * weapon, whose icon is shown while the others are hidden, and Fire1 spawns bullets, sandbags,
 * grenades or mines while lowering the shared counters. Several of these shots clear the fashecan
 * gate, and the timer at the end of Update reopens it once fashetime has passed since uptime.
 * Pressing Q advances wuqi, wrapping 5 back to 1, and sets that weapon's fashetime and range
 * marker. Start must run first, as it caches the prefab zidan components and resets every counter.
 */
using UnityEngine;

public class SHILIHUA : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject jiqiangtupian;
    public GameObject jujiqiangyupian;
    public GameObject shouleitupian;
    public GameObject dileitupian;
    public GameObject shabaotupian;

    public Rigidbody2D juji;
    public GameObject jiqiang;
    public AudioClip AK;
    public AudioClip AWP;
    /// <summary>
    /// These counters are static, so every instance shares them; Start puts them back to 100 and 5
    /// each.
    /// </summary>
    public static float numzidanjuji = 100;
    static public float numshabao = 5;
    static public float numshuolei = 5;
    static public float numdilei = 5;
    /// <summary>
    /// Cached in Start from the jiqiang and juji prefabs; the Q switch calls into them.
    /// </summary>
    zidan qiang;
    zidan jujiqiang;
    sandan sandana;
    private GameObject shouleifanwei;
    /// <summary>
    /// Time the gate last reopened; it starts at 0 and only the timer in Update resets it.
    /// </summary>
    float uptime;
    GameObject sandanqiang;
    public float fashetime = 0.15f;
    /// <summary>
    /// Lets Q change weapon; it is cleared when Fire1 goes down on weapon 1 and set again only on a
    /// weapon-1 frame with Fire1 released.
    /// </summary>
    bool qie_can = true;
    public GameObject shoulei;
    public GameObject shouleifanweia;
    /// <summary>
    /// Target point for the grenade and sandbag paths: Update copies a marker position here, then
    /// shouleion or shabao spawn at it.
    /// </summary>
    Vector3 zuobiao;
    public GameObject shouleitouzhi;
    /// <summary>
    /// Read only in the weapon-4 branch, which spawns one explosion and clears it.
    /// </summary>
    public bool zha;
    public GameObject dileiaa;
    public qiangzhuangtai qieqiangUI;
    public float sandan_xianshitime = 0.3f;
    public float sandan_ATjiangetime = 1f;
    bool fashecan = true;
    public GameObject shabao_obj;
    public GameObject shabao_fanwei;
    void Start()
    {
        // Found by its scene path; jitui and jihuo_off only toggle its active state.
        sandanqiang = GameObject.Find("Canvas/player/sandanqiang");

        print("numjuji" + numzidanjuji);
        print("wuqi" + zidan.wuqi);
        qiang = jiqiang.gameObject.GetComponent<zidan>();
        jujiqiang = juji.gameObject.GetComponent<zidan>();
        shouleifanwei = shouleifanweia;
        zidan.wuqi = 1;
        numzidanjuji = 100;
        numshabao = 5;
        numshuolei = 5;
        numdilei = 5;
    }
    void jihuo_off() {

        sandanqiang.SetActive(false);
    }
    void jitui()
    {
        sandanqiang.SetActive(true);
        // Hides it again after sandan_xianshitime, 0.3 s by default.
        Invoke("jihuo_off", sandan_xianshitime);
    }
    void shouleion()
    {
        GameObject objp = Instantiate(shoulei, zuobiao, transform.rotation);
        objp.SetActive(true);
        // The explosion object lives for one second, so its trigger has that long to hit enemies.
        Destroy(objp, 1f);
    }
    void dilei()
    {
        GameObject dileib = Instantiate(dileiaa, transform.position, transform.rotation);
        dileib.SetActive(true);
    }
    void shabao() {
        Instantiate(shabao_obj, zuobiao, transform.rotation);
    }
    // Update is called once per frame
    void Update()
    {
        if (fashecan)
        {
            if (zidan.wuqi == 1)
            {
                // On the press frame only the sound plays and Q is locked; bullets come from the
                // held branch on later frames, each clearing fashecan, so at fashetime 0.15 at
                // most one spawns per timer period.
                jiqiangtupian.SetActive(true); if (Input.GetButtonDown("Fire1"))
                {
                    AudioSource.PlayClipAtPoint(AK, transform.position);
                    qie_can = false;
                }
                else if (Input.GetButton("Fire1"))
                {
                    AudioSource.PlayClipAtPoint(AK, transform.position);
                    fashecan = false;
                    Instantiate(jiqiang, transform.position, transform.rotation);

                }
                else { qie_can = true; } jujiqiangyupian.SetActive(false);
                shouleitupian.SetActive(false);
                dileitupian.SetActive(false);
                shabaotupian.SetActive(false);





            }
            else if (zidan.wuqi == 2)
            {
                jiqiangtupian.SetActive(false);
                jujiqiangyupian.SetActive(false);
                shouleitupian.SetActive(false);
                dileitupian.SetActive(false);
                shabaotupian.SetActive(true);
                if (Input.GetButtonDown("Fire1"))
                {
                    // Placed at the marker that follows the mouse; this path leaves fashecan set.
                    if (numshabao > 0)
                    {
                        zuobiao = shabao_fanwei.transform.position;
                        shabao();
                        numshabao--;
                    }
                }
            }
            else if (zidan.wuqi == 3)
            {
                jiqiangtupian.SetActive(false);
                jujiqiangyupian.SetActive(true);
                shouleitupian.SetActive(false);
                dileitupian.SetActive(false);
                shabaotupian.SetActive(false);

                if (Input.GetButtonDown("Fire1"))
                {
                    // Cleared even with no ammo left, so a dry click also waits for the timer.
                    fashecan = false;
                    if (numzidanjuji > 0)
                    {
                        AudioSource.PlayClipAtPoint(AWP, transform.position);
                        Instantiate(juji, transform.position, transform.rotation);

                        numzidanjuji--;
                        print("numjuji" + numzidanjuji);
                    }
                    else
                        print("子弹=0");
                }
            }
            else if (zidan.wuqi == 4)
            { jiqiangtupian.SetActive(false);
                jujiqiangyupian.SetActive(false);
                shouleitupian.SetActive(true);
                dileitupian.SetActive(false);
                shabaotupian.SetActive(false);
                if (Input.GetButtonDown("Fire1") && numshuolei > 0)
                {
                    zuobiao = shouleifanweia.transform.position;
                    numshuolei--;
                    fashecan = false;
                    // The thrown grenade gets the target in its a field; the blast at zuobiao
                    // comes later through zha.
                    GameObject objp = Instantiate(shouleitouzhi, transform.position, transform.rotation);
                    objp.GetComponent<shouleixuanzhuan>().a = zuobiao;
                    print("zuobiao" + zuobiao);


                }
                if (zha)
                {
                    shouleion();
                    zha = false;
                }
            }
            else if (zidan.wuqi == 5)
            {
                jiqiangtupian.SetActive(false);
                jujiqiangyupian.SetActive(false);
                shouleitupian.SetActive(false);
                dileitupian.SetActive(true);
                shabaotupian.SetActive(false);


                if (Input.GetButtonDown("Fire1")&&numdilei>0)
                {
                   dilei();
                    numdilei--;


                }
            }
        }
        // Runs every frame whatever was fired, so the gate reopens on a fixed cadence: with
        // fashetime 1.2 it opens at 1.2, 2.4 and so on, and a shot at 1.5 waits until 2.4.
        if (Time.time - uptime >= fashetime)
        {
            uptime = Time.time;
            fashecan = true;
        }
        if (Input.GetKeyDown("q"))
        {
            // When Q is locked the index stays put, but the wrap check and the switch below still
            // run for the current weapon.
            if (qie_can)
            {
                zidan.wuqi++;
                qieqiangUI.qie();}

            if (zidan.wuqi > 5)
            {

               // Wraps 6 back to 1.
               zidan.wuqi = 1;
            }
            print("wuqi" + zidan.wuqi);
            switch (zidan.wuqi)
            {
                case 1:
                    qiang.qiang(qiang.zidanat, qiang.zidanv);
                    fashetime = 0.15f;
                    break;
                case 2:
                    fashetime = 0.1f;
                    shabao_fanwei.SetActive(true);
                    break;
                case 3:
                    shabao_fanwei.SetActive(false);
                    // ju sets the shared per-hit damage loss to 30% of the sniper round's zidanat:
                    // with 30 that is 9, so a piercing round deals 30, 21, 12 and 3, then is
                    // destroyed.
                    jujiqiang.jujiqiang();
                    jujiqiang.ju();

                    fashetime = 1.2f;
                    break;
                case 4:
                    if (shouleifanwei != null)
                    {
                        shouleifanwei.SetActive(true);
                    }
                    else
                    { print("null"); }
                    // Case 5 sets no fashetime, so mines keep this 1.8.
                    fashetime = 1.8f;
                    break;
                case 5:
                    print("地雷");
                    shouleifanwei.SetActive(false);
                    break;
            }
        }




    }
}
