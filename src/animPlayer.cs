/*
 * Jumps the Animator straight to the state named by animName when the object starts.
 */
using UnityEngine;

public class animPlayer : MonoBehaviour
{
	public string animName;

	void Start()
	{
		GetComponent<Animator>().CrossFade(animName, 0f);
	}
}
