/*
 * Shows a promotional panel on first run: Start opens it when the stored promo key is not 42, then
 * stores 42. Clicks on a collider tagged promoclose hide the panel, and clicks on one tagged
 * promoactive open a store page.
 */
using UnityEngine;

public class C_Promo : MonoBehaviour {

    public GameObject promo;
    private Ray m_Ray;
    private RaycastHit m_RayCastHit;
    private string k_Promp = "promo";

	void Start () 
    {
        print(f_GetKey(k_Promp));
        if (f_GetKey(k_Promp) !=42)
        {
            print("42");
            promo.SetActive(true);
            f_SetKey(k_Promp, 42);
        }        
	}

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_Ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_Ray, out m_RayCastHit, 50))
            {
                if (m_RayCastHit.collider.CompareTag("promoclose"))
                {
                    promo.SetActive(false);
                }
                if (m_RayCastHit.collider.CompareTag("promoactive"))
                {
                    print("url");
                    Application.OpenURL("market://details?id=com.examplestudio.TestYourMemory");
                }
            }
        }
    }

    /// <summary>
    /// Returns the stored value so calls can be chained.
    /// </summary>
    public static int f_SetKey(string _key, int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
        return _value;
    }

    /// <summary>
    /// A missing key returns -1, so a fresh install never matches 42.
    /// </summary>
    public static int f_GetKey(string _key)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            return PlayerPrefs.GetInt(_key);
        }

        return -1;

    }
}
