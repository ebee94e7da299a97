/*
 * A sandbag whose health, lowered through hpjianshabao, sets its height and destroys it at zero or
 * below; the object named shabaofanwei also tracks the mouse.
 */
using UnityEngine;

public class shabao : MonoBehaviour
{
    // Start is called before the first frame update
    public float liftshabao = 100;
    Vector3 shubiao;
    void Start()
    {

    }

    public void hpjianshabao(float shanghaia)
    {
        liftshabao -= shanghaia;
    }
    // Update is called once per frame
    void Update()
    {
        // Height is 1% of health: 100 gives 1.0, 40 gives 0.4.
        transform.localScale = new Vector3(0.6f, 0.01f *liftshabao, 0);
        if (liftshabao <= 0)
        {
            Destroy(gameObject);
        }

        if (name == "shabaofanwei")
        {
            shubiao = Input.mousePosition;
            shubiao.z = 0;
            Vector3 mouseOnPlane = Camera.main.ScreenToWorldPoint(shubiao);
            mouseOnPlane.z = 0;
            transform.position = mouseOnPlane;
        }
    }
}
