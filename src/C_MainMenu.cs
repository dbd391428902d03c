/*
 * Drives the main menu: a raycast on mouse down finds a collider tagged menuItems and shrinks its
 * C_ButtonType. Mouse up restores that button and dispatches its ButtonType to an action. Start
 * sets the locale, counts the launch for the rate prompt, initialises ads and analytics, and fades
 * the scene in. The static f_StartInter shows a fullscreen ad at most once per 90 seconds,
 * measured from m_time.
 */
using KotLibrary;
using UnityEngine;
using System.Collections.Generic;

public class C_MainMenu : MonoBehaviour {

    public AudioClip m_Blink;
    /// <summary>
    /// Static time of the last fullscreen ad, or of menu start; C_Game shares it by calling
    /// f_StartInter.
    /// </summary>
    public static float m_time = 0;
    private C_ButtonType mc_ButType;
    public static C_Enums.Local me_Locale = C_Enums.Local.ENG;
    public CK_SpriteData mc_Sound = new CK_SpriteData ();
    private Dictionary<int, int> md_LoadScenes = new Dictionary<int, int>();


    private void Start()
    {
        // The locale must be set before C_RateUs.f_Start, which picks its labels and clip from it.
        me_Locale = C_Start.f_GetLang();
        C_RateUs.instance.f_Start();
        m_time=Time.time;
        ManagerGoogle.Instance.Init();
        GoogleAnalytics.Instance.LogScreen("menu");
        C_Dark.instance.f_StarScene();
        CK_Manager.f_InitSprite(mc_Sound, null);
        // Key 0 maps to scene 2, the scene the Play button passes to C_Dark.
        md_LoadScenes.Add(0,2);
    }

    void Update()
    {
        f_Click();
    }

    public static void f_StartInter()
    {
        // Example: with m_time at 10, an ad can only show once Time.time passes 100, and the clock
        // then restarts from that moment.
        if (m_time + 90 < Time.time)
        {
            m_time = Time.time;
            ManagerGoogle.Instance.ShowFullscreenBanner();
        }
    }

    private void f_Click()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
       
        if (Input.GetMouseButtonDown(0))
        {
            f_GetItem();
        }
        // Release fires the stored button even if the pointer moved off it, because only the
        // button held since mouse down is checked.
        if (Input.GetMouseButtonUp(0) && mc_ButType != null)
        {
            f_ButClick(mc_ButType.f_StartScaleUp());
            mc_ButType = null;
        }
    }

    private void f_GetItem()
    {
        Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit _hitinfo;
        if (Physics.Raycast(_ray, out _hitinfo, 50))
        {
            if (_hitinfo.collider.CompareTag("menuItems"))
            {
                mc_ButType = _hitinfo.collider.GetComponent<C_ButtonType>().f_StartScaleDown();
            }
        }
    }

    private void f_ButClick(C_Enums.ButtonType me_But)
    {
        AudioSource.PlayClipAtPoint(m_Blink, Vector3.zero);
        switch (me_But)
        {
            case C_Enums.ButtonType.eExit:
                // Exit goes through the rate prompt, which either shows itself or quits the app.
                C_RateUs.instance.f_ShowAtempt();
                print(C_Enums.ButtonType.eExit);
                break;

            case C_Enums.ButtonType.eMenu:
                print(C_Enums.ButtonType.eMenu);
                break;

            case C_Enums.ButtonType.ePro:
                Application.OpenURL("market://details?id=");
                print(C_Enums.ButtonType.ePro);
                break;

            case C_Enums.ButtonType.ePlay:
                print(C_Enums.ButtonType.ePlay );
                C_Dark.instance.f_EndLvl(md_LoadScenes[0]);
                break;

            case C_Enums.ButtonType.eSite:
                print(C_Enums.ButtonType.eSite);
                Application.OpenURL("market://search?q=pub:Example+Studio");
                break;

            case C_Enums.ButtonType.eRate:
                print(C_Enums.ButtonType.eRate);
                // Sets the rating marker, so a later Exit skips the prompt and quits.
                C_RateUs.f_IsWillRate();
                Application.OpenURL("market://details?id=com.examplestudio.universe");
                break;

            case C_Enums.ButtonType.eSound:
                print(C_Enums.ButtonType.eSound);
                CK_Manager.f_SoundChek();
                break;
            
            default:
                print("default");
                break;
        }
    }
}
