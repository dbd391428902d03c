/*
 * Holds the menu button kinds that C_MainMenu dispatches and the locale codes that
 * C_Start.f_GetLang returns.
 */
using UnityEngine;

public class C_Enums : MonoBehaviour
{
    public enum ButtonType
    {
        eEmpty, ePlay, eSite, eRate, ePro, eMenu, eBack, eSound, eExit 
    }

    public enum Local
    {
        ENG,  ISP,  ITAL,  GER,  POL,  PORT,  RUS, FRA,  GRES,  CHI,  CHE,  DAU, 
        none
    }
}
