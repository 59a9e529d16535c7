using UnityEngine;

/// <summary>
/// Removes its game object two seconds after it starts.
/// </summary>
public class destroy : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Destroy(gameObject, 2);
	}
}
