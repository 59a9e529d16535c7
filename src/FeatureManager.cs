using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the board's features, each hidden on its own random cell of the 5 x 8 board, never on a
/// player's start cell (row 2, column 0 or 7).
/// </summary>
public class FeatureManager : MonoBehaviour
{
    public GameObject[] features;

    public void startFeatureManager()
    {
        worldController.Row[] rows = FindObjectOfType<worldController>().rows;
        List<int> taken = new List<int> { 2 * 8 + 0, 2 * 8 + 7 };
        foreach (GameObject f in features)
        {
            int cell;
            do
            {
                cell = Random.Range(0, 5 * 8);
            } while (taken.Contains(cell));
            taken.Add(cell);

            FeatureItem item = f.GetComponent<FeatureItem>();
            item.lastPosRow = cell / 8;
            item.lastPosCol = cell % 8;
            f.transform.position = rows[item.lastPosRow].Coloumn[item.lastPosCol].transform.position;
            f.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
