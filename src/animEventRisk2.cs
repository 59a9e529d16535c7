/*
 * Relays StartMove and EndMove to StartMove2 and EndMove2 on the manager object's mini6.
 */
using UnityEngine;

public class animEventRisk2 : MonoBehaviour
{
	mini6 manager;
	void Start()
	{
		manager = GameObject.Find("manager").GetComponent<mini6>();
	}
	public void StartMove()
	{
		manager.StartMove2();
	}
	public void EndMove()
	{
		manager.EndMove2();
	}
}
