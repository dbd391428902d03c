/*
 * Runs the splash scene: it fades in, then after three seconds asks C_Dark to end the level and
 * load scene 1. It also maps the device language to a C_Enums.Local value, which the menu reads.
 */
using UnityEngine;

public class C_Start : MonoBehaviour
{
    void Start()
    {
        C_Dark.instance.f_StarScene();
        // Invoke finds f_LoadGame by its name string, so renaming that method silently stops the
        // scene load.
        Invoke("f_LoadGame", 3f);
    }

    private void f_InitGame()
    {

    }

    private void f_LoadGame()
    {
        C_Dark.instance.f_EndLvl(1);
    }

    /// <summary>
    /// Checks each supported language in turn and returns the first match; any language not listed
    /// falls back to ENG.
    /// </summary>
    public static C_Enums.Local f_GetLang()
    {
        if (Application.systemLanguage == SystemLanguage.French)
        {           
            return C_Enums.Local.FRA;
        }
        if (Application.systemLanguage == SystemLanguage.German)
        { 
            return C_Enums.Local.GER;
        }
        if (Application.systemLanguage == SystemLanguage.Polish)
        {            
            return C_Enums.Local.POL;
        }
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        { 
            return C_Enums.Local.PORT;
        }
        if (Application.systemLanguage == SystemLanguage.Russian)
        {            
            return C_Enums.Local.RUS;
        }
        // Ukrainian and Belarusian both map to RUS, so they get the Russian labels and clip in
        // C_RateUs.
        if (Application.systemLanguage == SystemLanguage.Ukrainian)
        {            
            return C_Enums.Local.RUS;
        }
        if (Application.systemLanguage == SystemLanguage.Belarusian)
        {            
            return C_Enums.Local.RUS;
        }
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            return C_Enums.Local.ISP;
        }
        if (Application.systemLanguage == SystemLanguage.Italian)
        {
            return C_Enums.Local.ITAL;
        }
        if (Application.systemLanguage == SystemLanguage.Greek)
        {
            return C_Enums.Local.GRES;
        }
        if (Application.systemLanguage == SystemLanguage.Chinese)
        {            
            return C_Enums.Local.CHI;
        }
        if (Application.systemLanguage == SystemLanguage.Czech)
        {
           return  C_Enums.Local.CHE;
        }        
        if (Application.systemLanguage == SystemLanguage.Danish)
        {
            return C_Enums.Local.DAU;
        }
        return C_Enums.Local.ENG;

    }
}
