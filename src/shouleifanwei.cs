/*
 * Takes ATshoulei from each enemy entering its trigger and plays SB2; the instance named
 * shouleifanwei, the aiming marker, follows the mouse every frame.
 */
using UnityEngine;

public class shouleifanwei : MonoBehaviour
{
    // Start is called before the first frame update

    public float touzhijuli = 300;
    public float ATshoulei = 300;
    Vector3 shubiao;
    GameObject playr;
    public AudioClip SB2;
    void Start()
    {
        playr = GameObject.Find("Player");
    }
    private void OnTriggerEnter2D(Collider2D a)
    {

        if (a.gameObject.tag == "guaiwu")
        {
            a.GetComponent<guaiwu>().life -= ATshoulei;
            AudioSource.PlayClipAtPoint(SB2, transform.position);

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Copies made with Instantiate get a name suffix, so they stay where they spawn.
        if (name == "shouleifanwei")
        {
            shubiao = Input.mousePosition;
            shubiao.z = 0;
            Vector3 mouseOnPlane = Camera.main.ScreenToWorldPoint(shubiao);
            mouseOnPlane.z = 0;
            transform.position = mouseOnPlane;
        }
    }
}
