/*
 * Copies SortLayer into the attached Renderer's sortingOrder at start, also in edit mode; does
 * nothing without a Renderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RendererSortingLayer : MonoBehaviour {

    public int SortLayer;

	// Use this for initialization
	void Start () {

        Renderer renderer = gameObject.GetComponent<Renderer>();
        if(renderer != null)
        {
            renderer.sortingOrder = SortLayer;
        }
	}
}
