/*
 * A figure that, on player contact, plays its strike, freezes the controller and places the player
 * 7 units to its facing side. If a coin animation is set, it plays at 1 s and the shake at 1.7 s
 * also sends GetCoin -10; otherwise only the shake runs at 1.7 s. Control returns at 2 s, and
 * Update keeps the figure turned toward the player.
 */
using UnityEngine;

public class jalladGhasr : MonoBehaviour 
{
	public SidescrollControl2 controller;
    public 	Animator 	coinAnim;
	public 	bool 		isChah;
    public bool isGhasr;
    public AudioClip[] akhClips;
	// Use this for initialization
	void Start () 
	{
        if(isGhasr)
            GetComponent<Animator>().CrossFade("idel4",0);
    }
	
	void OnTriggerEnter(Collider obj)
	{
		if(obj.tag == "Player")
		{
			GetComponent<Animator>().CrossFade("zarbe_zadan2",0);
			controller.isL = false;
			controller.isR = false;
			controller.canMove = false;
			controller.isChatr = false;
            controller.gameObject.transform.GetChild(myBacktory.myChar).GetComponent<Animator>().CrossFade("zarbe_khordan3",0);
            // Update sets yaw 0 when the player is to the left, so the player lands 7 units left;
            // at yaw 180 the player lands 7 units right.
            if (transform.eulerAngles.y == 0)
            {
                controller.transform.position = new Vector3(transform.position.x - 7, transform.position.y, controller.transform.position.z);
            }
            else
            {
                controller.transform.position = new Vector3(transform.position.x + 7, transform.position.y, controller.transform.position.z);
            }
            if (coinAnim)
            {
                Invoke("coins", 1);
            }
            else
            {
                Invoke("CameraShake",1.7f);
            }
			Invoke("EndZarbe",2);
		}
	}

    void coins()
    {
        coinAnim.transform.position = controller.transform.position;
        coinAnim.gameObject.SetActive(true);
        coinAnim.CrossFade("zarbe",0);
        Invoke("endCoins",1.7f);
        Invoke("CameraShake", 0.7f);
    }

    void endCoins()
    {
        coinAnim.gameObject.SetActive(false);
    }

	void CameraShake()
	{
        GameObject.Find("Main Camera").SendMessage("DoShake");
        if(coinAnim)
            GameObject.Find("manager").SendMessage("GetCoin", -10);
        // The clip is chosen per character only when logged in; otherwise the AudioSource's
        // current clip plays.
        if (myBacktory.isLogin)
            GetComponent<AudioSource>().clip = akhClips[myBacktory.myChar];
        GetComponent<AudioSource>().Play();
	}
	
	public void EndZarbe()
	{
        if (transform.eulerAngles.y == 0)
        {
            controller.transform.localPosition -= new Vector3(1, 0, 0);
        }
        else
        {
            controller.transform.localPosition -= new Vector3(-1, 0, 0);
        }
        controller.canMove = true;
		// An isChah figure plays its death animation, drops its collider and after 2 s sends
		// RedoOne to its parent.
		if(isChah)
		{
			GetComponent<Animator>().CrossFade("dood_shodan",0);
			GetComponent<BoxCollider>().enabled = false;
			Invoke("reset",2);
		}
	}

	void reset()
	{
		transform.parent.SendMessage("RedoOne");
	}

    void Update()
    {
        if (controller.transform.position.x < transform.position.x)
        {
            transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            transform.eulerAngles = new Vector3(0, 180, 0);
        }
    }
}
