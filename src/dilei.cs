/*
 * A mine dropped at the player's position that waits for an enemy to touch it: 1.3 s after contact
 * it damages everything in its trigger, and 0.1 s later it shows the blast and is destroyed 0.25 s
 * after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class dilei : MonoBehaviour
{
    // Start is called before the first frame update
    public float ATdilei = 300;
    Vector3 weizhi;
    bool boom;
    GameObject playr;
    public AudioClip DB5;
    public GameObject baozha;
    void Start()
    {
        playr = GameObject.Find("Player");
        weizhi = playr.transform.position;
        transform.position = weizhi;
    }
    private void OnTriggerEnter2D(Collider2D a)
    {
        if (a.gameObject.tag=="guaiwu")
        {
            // Each entering enemy starts its own timers, and boom is never reset once set.
            StartCoroutine(boomt(1.3f));
            
            Invoke("xiaoshi", 1.4f);
        }
    }
    IEnumerator boomt(float waittime)
    {
        yield return new WaitForSeconds(waittime);
        
        boom = true;
    }

    void xiaoshi()
    {
        baozha.SetActive(true);
        Destroy(gameObject,0.25f);
        AudioSource.PlayClipAtPoint(DB5, transform.position);
    }


    private void OnTriggerStay2D(Collider2D b)
    {
        if (boom)
        {
            if (b.gameObject.tag == "guaiwu")
            {
                // Applied on every physics step while armed, so an enemy inside for the whole
                // window loses ATdilei many times.
                b.GetComponent<guaiwu>().life -= ATdilei;
            }
            else if (b.gameObject.tag == "Player")
            {
                playr.GetComponent<player>().HPjian(50);
            }
        }
    }
}
