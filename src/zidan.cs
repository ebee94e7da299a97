using UnityEngine;

public class zidan : MonoBehaviour
{
    /// <summary>
    /// Selected weapon index, 1 to 5, shared with SHILIHUA.
    /// </summary>
    public static int wuqi = 1;
    GameObject juobj;
    public SHILIHUA judaima;
    /// <summary>
    /// Static, so all rounds share one loss, 0 until the rifle is first chosen.
    /// </summary>
    static float zidanjianshaozhi;
    public float zidanv = 10;
    public float zidanat = 30;
    /// <summary>
    /// The weapon this round was fired from, taken when it starts.
    /// </summary>
    int zhonglei;

    // Start is called before the first frame update
    void Start()
    {
        juobj = GameObject.Find("Player");
        zhonglei = wuqi;
       
              judaima = juobj.GetComponent<SHILIHUA>();
       
        
        
    }
    public void qiang(float a,float b)
    {
        zidanat = a;
        zidanv = b;
    }
    public void jujiqiang()
    {
       qiang(zidanat,zidanv);
    }
    public void ju()
    {
        zidanjianshaozhi = zidanat * 0.3f;
        print(zidanjianshaozhi+"zidanjianshaozhi");

    }

    void OnCollisionEnter2D(Collision2D a)
    {
        // Reads the round's kind, not the weapon selected at hit time.
        if (zhonglei == 1)
        {
            if (a.gameObject.tag == "guaiwu")
            {
                a.gameObject.GetComponent<guaiwu>().life -=  zidanat;
                print("" + a.gameObject.GetComponent<guaiwu>().life);
                Destroy(gameObject);
            }

            else { Destroy(gameObject); }
        }

    }
    private void OnTriggerEnter2D(Collider2D b)
    {
        if (b.gameObject.tag == "guaiwu")
        {
            
                b.gameObject.GetComponent<guaiwu>().life -= zidanat;
            // Piercing: with 30 damage and a loss of 9, hits deal 30, 21, 12 and 3, then the round
            // goes.
            zidanat -= zidanjianshaozhi;
            if (zidanat<=0)
            {
                Destroy(gameObject);
            }
            print(b.gameObject.GetComponent<guaiwu>().life+"life");
            print(zidanat + "at");
        }
    }
    // Update is called once per frame
    void Update()
    {

        transform.Translate(Time.deltaTime * Vector3.down * zidanv);
    }
}
