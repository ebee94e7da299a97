/*
 * Player health; HPjian subtracts damage with no floor at zero.
 */
using UnityEngine;

public class player : MonoBehaviour
{
    public float HP = 100;

    public void HPjian(float shanghai)
    {
        HP -= shanghai;
    }
}
