/*
 * Gives the particle renderer the sorting layer and order set in the inspector at Start, so the
 * particles sort among sprites.
 */
using UnityEngine;

public class C_SetRender : MonoBehaviour {

    public string sortLayer;
    public int OrderinLayer;

	void Start() 
    {
        gameObject.GetComponent<ParticleSystem>().renderer.sortingLayerName = sortLayer;
        gameObject.GetComponent<ParticleSystem>().renderer.sortingOrder = OrderinLayer;
	}
	
}
