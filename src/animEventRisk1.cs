/*
 * Relays StartMove and EndMove to StartMove1 and EndMove1 on the manager object's mini6.
 */
using UnityEngine;

public class animEventRisk1 : MonoBehaviour
{
	mini6 manager;
	void Start()
	{
		manager = GameObject.Find("manager").GetComponent<mini6>();
	}
	public void StartMove()
	{
		manager.StartMove1();
	}
	public void EndMove()
	{
		manager.EndMove1();
	}
}
