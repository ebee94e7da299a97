using UnityEngine;

/// <summary>
/// A monster; the weapons take their damage off its life.
/// </summary>
public class guaiwu : MonoBehaviour
{
    public float life = 100;
}
