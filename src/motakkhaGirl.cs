/*
 * StartAngry and EndAngry toggle motakka.isAngry, which blocks ButtonL taps while true.
 */
using UnityEngine;

public class motakkhaGirl : MonoBehaviour
{
    public motakka motakka;
    void Start()
    {
    }

    void StartAngry()
    {
        motakka.isAngry = true;
    }
    void EndAngry()
    {
        motakka.isAngry = false;
    }
}
