/*
 * Keeps this object alive across scene loads by calling DontDestroyOnLoad in Awake.
 */
using UnityEngine;

public class C_DontDestroyOnLoad : MonoBehaviour
{

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

}
