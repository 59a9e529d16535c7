/*
 * StartPull sets nadoManager.canPull and then starts its pull animation.
 */
using UnityEngine;

public class nadoKing : MonoBehaviour
{

    public norunMain nadoManager;
    // Use this for initialization
    void Start()
    {
    }

    public void StartPull()
    {
        nadoManager.canPull = true;
        nadoManager.PullAnim();
    }
}
