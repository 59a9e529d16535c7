using UnityEngine;

/// <summary>
/// Plays the given animation state immediately on start.
/// </summary>
public class mainAnimPlayer : MonoBehaviour {

    public string animName;

	// Use this for initialization
	void Start () {
        GetComponent<Animator>().CrossFade(animName, 0);
	}

}
