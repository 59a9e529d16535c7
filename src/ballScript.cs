using UnityEngine;

/// <summary>
/// The ball's cell on the 5 x 8 board; it starts on a random cell away from both goals.
/// </summary>
public class ballScript : MonoBehaviour
{
    public int lastPosRow;
    public int lastPosCol;

    void Awake()
    {
        determineFirstPos();
    }

    public void determineFirstPos()
    {
        lastPosRow = Random.Range(0, 5);
        lastPosCol = Random.Range(2, 6);
    }

    public void uncover()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
