using UnityEngine;

/// <summary>
/// Walks the player left while isL and right while isR, at speed units a second, while canMove holds.
/// The castle's on-screen buttons call SetLeft and SetRight on press (true) and release (false).
/// </summary>
public class SidescrollControl2 : MonoBehaviour
{
    public float speed = 5;
    public bool canMove = true;
    public bool isL;
    public bool isR;
    public bool isChatr;

    void Update()
    {
        if (!canMove)
            return;
        if (isL)
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        if (isR)
            transform.Translate(Vector3.right * speed * Time.deltaTime);
    }

    public void SetLeft(bool pressed)
    {
        isL = pressed;
    }

    public void SetRight(bool pressed)
    {
        isR = pressed;
    }
}
