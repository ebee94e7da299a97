using UnityEngine;

/// <summary>
/// The thrown grenade: spins as it flies to a, then sets zha on the player's SHILIHUA and goes.
/// </summary>
public class shouleixuanzhuan : MonoBehaviour
{
    public Vector3 a;
    public float sudu = 10;
    public float xuanzhuansudu = 720;
    SHILIHUA judaima;

    void Start()
    {
        judaima = GameObject.Find("Player").GetComponent<SHILIHUA>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, a, sudu * Time.deltaTime);
        transform.Rotate(0, 0, xuanzhuansudu * Time.deltaTime);
        if ((transform.position - a).magnitude < 0.01f)
        {
            judaima.zha = true;
            Destroy(gameObject);
        }
    }
}
