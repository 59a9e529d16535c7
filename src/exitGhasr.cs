/*
 * A component whose only state is the public flag levelUIIsopen.
 */
using UnityEngine;

public class exitGhasr : MonoBehaviour
{
    public bool levelUIIsopen;
}
