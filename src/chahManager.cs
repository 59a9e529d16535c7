using UnityEngine;

/// <summary>
/// The parent of a chah guard: RedoOne, sent by the guard 2 s after it died, brings it back.
/// </summary>
public class chahManager : MonoBehaviour
{
    public string idleState = "idel4";

    void RedoOne()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform guard = transform.GetChild(i);
            if (guard.GetComponent<jalladGhasr>() && !guard.GetComponent<BoxCollider>().enabled)
            {
                guard.GetComponent<BoxCollider>().enabled = true;
                guard.GetComponent<Animator>().CrossFade(idleState, 0);
            }
        }
    }
}
