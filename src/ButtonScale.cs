/*
 * Gives a button a pressed look by shrinking its transform to 0.93 and setting it back to unit
 * scale. It does this either as a 0.13 second pulse or through separate down and up calls.
 */
using UnityEngine;
using System.Collections;

public class buttonScale : MonoBehaviour 
{

	void Start ()
	{
		transform.localScale = Vector3.one;
	}
    IEnumerator presScele()
    {
        transform.localScale = new Vector3(0.93f, 0.93f, 1);
        yield return new WaitForSeconds(0.13f);
        transform.localScale = Vector3.one;
    }
	public void buttonClick()
	{
		StartCoroutine ("presScele");
	}
    public buttonScale f_ButtonDown()
    {
        transform.localScale = new Vector3(0.93f,0.93f,0.93f);
        return this;
    }
    public void f_buttonUp()
    {
        transform.localScale = Vector3.one;
    }
}
