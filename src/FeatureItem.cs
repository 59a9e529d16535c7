using UnityEngine;

/// <summary>
/// A hidden thing on the board: type is "stone", "trap" or "hole".
/// </summary>
public class FeatureItem : MonoBehaviour
{
    public string type;
    public int lastPosRow;
    public int lastPosCol;

    public void uncover()
    {
        GetComponent<SpriteRenderer>().enabled = true;
    }
}
