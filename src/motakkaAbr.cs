/*
 * Scrolls left at speed units per second and jumps 25 right once x passes -12.
 */
using UnityEngine;

public class motakkaAbr : MonoBehaviour
{
    public float speed;

    void Start()
    {
    }
    void Update()
    {
        transform.Translate(Vector2.left * Time.deltaTime * speed);

        if (transform.position.x < -12)
            transform.Translate(Vector2.right * 25);
    }
}
