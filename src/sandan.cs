/*
 * A shotgun blast trigger that hits only the first enemy it touches while test is above zero,
 * pushing it back and taking sandanAT from its life.
 */
using UnityEngine;

public class sandan : MonoBehaviour
{
    // Start is called before the first frame update
    public float sandanAT = 50;
    public float sandanjituijuli;
    Vector3 cha;
    GameObject qiangkou;
    public int test=1;
    void Start()
    {
        qiangkou = GameObject.Find("Canvas/player/qiangkou");
    }
    private void OnTriggerEnter2D(Collider2D a)
    {
        Debug.Log("test");
        if (a.tag == "guaiwu" && test > 0)
        {
            // cha points from the enemy to the muzzle, so subtracting it moves the enemy
            // sandanjituijuli further away.
            cha = qiangkou.transform.position - a.transform.position;
            a.transform.position -= cha.normalized * sandanjituijuli;
            a.gameObject.GetComponent<guaiwu>().life -= sandanAT;
            print(a.gameObject.GetComponent<guaiwu>().life + "life");
            test--;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
