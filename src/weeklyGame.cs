/*
 * Holds isWeekly, a static flag shared by all code in the process.
 */
using UnityEngine;

public class weeklyGame : MonoBehaviour
{
    public static bool isWeekly;
}
