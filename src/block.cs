/*
 * Acts as one clickable board tile. Releasing the mouse on it, while mini6.onlineGameStarted is
 * set and the manager has no selection, sends its position and object to the manager. EndMove
 * resolves the tile for the given turn by type: 1 spawns through makeSoosi, removes the tile and
 * reports 0 and 1; 0 reports its row; 2 grants the reward before reporting its row. A tile named
 * bl0 also ends the game. Show briefly swaps the mesh for a soosi or reward prefab for 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class block : MonoBehaviour
{
	mini6 manager;

	public int type;

	public GameObject losePrefab;
	bool done;

	//soosi
	public int row;
	public int id;
	public GameObject soosi;

	public GameObject rewardPrefab;

	GameObject newSoosi;
	GameObject newReward;

	// Use this for initialization
	void Start()
	{
		manager = GameObject.Find("manager").GetComponent<mini6>();
	}


	void OnMouseDown()
	{
		if (!done && mini6.onlineGameStarted && !manager.selected)
		{
		}
	}

	void OnMouseUp()
	{
		if (!done && mini6.onlineGameStarted && !manager.selected)
		{

			manager.SendPos(transform.position, gameObject);
		}
	}

	public void EndMove(int turn)
	{
		GetComponent<Animator>().CrossFade("jumpon", 0f);
		if (type == 1)
		{
			manager.makeSoosi(transform.position);

			// Destroy takes effect at the end of the frame, so the turn report and the bl0 check
			// below still run.
			Destroy(gameObject);

			if (turn == 1)
			{
				manager.EndMove1(0, 1);

			}

			else if (turn == 2)
			{
				manager.EndMove2(0, 1);
			}

		}
		else if (type == 0)
		{

			if (turn == 1)
			{

				manager.EndMove1(row,0);
			}
			if (turn == 2)
			{

				manager.EndMove2(row,0);

			}
		}
		else if (type == 2)
		{

			if (turn == 1)
			{
				manager.GetReward1();

			}
			if (turn == 2)
			{
				manager.GetReward2();

			}


			if (turn == 1)
			{
				manager.EndMove1(row,0);

			}
			if (turn == 2)
			{
				manager.EndMove2(row,0);

			}


			// After 0.5 s the tile reverts to type 0, so a later landing on it reports only its
			// row.
			Invoke("RemoveReward", .5f);
		}


		//ENDGAME
		if (gameObject.name == "bl0")
		{
			manager.EndGame();

			Debug.Log("END ROUND!");
		}
	}

	void RemoveReward()
	{
		type = 0;
	}

	void GetRow(int r)
	{
		row = r;
	}

	void GetName(string name)
	{
		gameObject.name = name;
	}

	void GetType(int t)
	{
		type = t;
	}

	void Show()
	{

		if (type == 1)
		{
			GetComponent<MeshRenderer>( ).enabled = false;
			newSoosi = Instantiate(soosi, transform.position, Quaternion.identity);
			StartCoroutine( EndShow( ) );

		}
		else if (type == 2)
		{
			GetComponent<MeshRenderer>().enabled = false;
			newReward = Instantiate(rewardPrefab, transform.position, Quaternion.identity);
			StartCoroutine( EndShow( ) );

		}


	}

	IEnumerator EndShow()
	{
		yield return new WaitForSeconds( 3f );
		if ( newSoosi )
		{
			Destroy( newSoosi );
		}

		if ( newReward )
		{
			Destroy( newReward );
		}
		GetComponent<MeshRenderer>( ).enabled = true;
	}
}
