/*
 * Runs a rate prompt shown on exit. f_Start localises the two labels, picks a voice clip and
 * counts launches in the RateUs preference. When Exit is pressed, f_ShowAtempt slides the panel to
 * y = 0 only if that count is exactly 2 and the rate button marker is not 666; otherwise it quits.
 * While the panel is open, clicks on Rate_Ok and Rate_Exit press a buttonScale and open the store
 * or quit, and mouse up releases it. Missing preference keys read as -1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class C_RateUs : MonoBehaviour
{
    [HideInInspector] public const string k_Rate = "RateUs";
    public const string k_RateButton = "RateButton";
    private AudioClip m_CurentClip;
    public static C_RateUs instance;

    private Ray m_ray;
    private RaycastHit m_RayCastHit;

    public List<AudioClip> ml_Clip = new List<AudioClip>();
    /// <summary>
    /// The prompt's two button colliders; they are disabled while the panel slides, so they cannot
    /// be hit mid-motion.
    /// </summary>
    public List<BoxCollider> ml_buttonList = new List<BoxCollider>();
    public BoxCollider m_BoxCollBlock;
    public SpriteRenderer msr_Mgla;
    public GameObject ms_RateUs;
    public TextMesh mt_Label0;
    public TextMesh mt_Label1;
    private buttonScale mc_ButtonScale;
    /// <summary>
    /// Set when a prompt button goes down, so that the next mouse up restores that button's scale.
    /// </summary>
    private bool m_buttonRateIsPress;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Call only after C_MainMenu has set me_Locale, since the labels depend on it.
    /// </summary>
    public void f_Start()
    {
        f_setTheLabel();
        f_setStartRate();
    }

    void Update()
    {
        f_Click();
    }

    private void f_Click()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(m_ray, out m_RayCastHit, 50))
            {
                if (m_RayCastHit.collider.CompareTag("Rate_Ok"))
                {
                    // f_ButtonDown returns the pressed buttonScale, which is kept so that mouse up
                    // can restore it.
                    mc_ButtonScale = m_RayCastHit.collider.GetComponent<buttonScale>().f_ButtonDown();
                    m_buttonRateIsPress = true;
                    Application.OpenURL("market://details?id=com.examplestudio.universe");
                }
                if (m_RayCastHit.collider.CompareTag("Rate_Exit"))
                {
                    mc_ButtonScale = m_RayCastHit.collider.GetComponent<buttonScale>().f_ButtonDown();
                    m_buttonRateIsPress = true;
                    Application.Quit();
                }
            }
        }
        // Release restores the stored button even if the pointer has moved away from it.
        if (Input.GetMouseButtonUp(0) && m_buttonRateIsPress)
        {
            mc_ButtonScale.f_buttonUp();
            m_buttonRateIsPress = false;
        }
    }

    private void f_setTheLabel()
    {
        // Uses ml_Clip indices 0 to 4, so the list needs five clips; a locale with no branch here
        // keeps the previous labels and clip.
        if (C_MainMenu.me_Locale == C_Enums.Local.RUS)
        {
            mt_Label0.text = "Тебе Понравилась игра?!";
            mt_Label1.text = "Оцени её!!!";
            m_CurentClip = ml_Clip[3];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.ENG)
        {
            mt_Label0.text = "Did you like the game?!";
            mt_Label1.text = "Please, rate it!!!";            
            m_CurentClip = ml_Clip[0];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.CHE)
        {
            mt_Label0.text = "Líbila se vám hra ?!";
            mt_Label1.text = "Prosím, hodnotit ji !!!";
            m_CurentClip =ml_Clip[0];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.CHI)
        {
            print("chi");
            mt_Label0.text = "你喜歡的遊戲？!";
            mt_Label1.text = "請評分！";            
            m_CurentClip = ml_Clip[0];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.DAU)
        {
            mt_Label0.text = "Kunne du lide spillet ?!";
            mt_Label1.text = "Please, bedømme det !!!";            
            m_CurentClip =ml_Clip[0];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.FRA)
        {
            mt_Label0.text = "Avez-vous aimé le jeu ?!";
            mt_Label1.text = "Se il vous plaît, noter !!!";            
            m_CurentClip =ml_Clip[1];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.GER)
        {
            mt_Label0.text = "Hat Dir das Spiel ?!";
            mt_Label1.text = "Bitte bewerten Sie es !!!";            
            m_CurentClip = ml_Clip[0];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.GRES)
        {
            mt_Label0.text = "Μήπως σας αρέσει το παιχνίδι ?!";
            mt_Label1.text = "Παρακαλώ, να το αξιολογήσουν !!!";            
            m_CurentClip = ml_Clip[0];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.ISP)
        {
            mt_Label0.text = "¿Te gustó el juego ?!";
            mt_Label1.text = "Por favor, clasificaría !!!!!!";            
            m_CurentClip = ml_Clip[4];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.ITAL)
        {
            mt_Label0.text = "Ti è piaciuto il gioco ?!";
            mt_Label1.text = "Per favore, vota it !!!";            
            m_CurentClip = ml_Clip[0];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.POL)
        {
            mt_Label0.text = "Czy lubisz gry ?!";
            mt_Label1.text = "Proszę, oceń go !!!";            
            m_CurentClip = ml_Clip[0];
        }
        else if (C_MainMenu.me_Locale == C_Enums.Local.PORT)
        {
            mt_Label0.text = "Você gostou do jogo ?!";
            mt_Label1.text = "Por favor, avaliá-lo !!!";            
            m_CurentClip = ml_Clip[2];
        }
    }

    /// <summary>
    /// Relocalises, plays the clip and disables both buttons, then moves the panel to y = 0 at 10
    /// units per second. The loop's exact-zero test relies on MoveTowards landing on the target.
    /// </summary>
    IEnumerator _Mgla(bool _MglaSwich)
    {
        f_setTheLabel();
        AudioSource.PlayClipAtPoint(m_CurentClip, Vector3.zero);
        ml_buttonList[0].enabled = false;
        ml_buttonList[1].enabled = false;
        m_BoxCollBlock.enabled = true;
        // With false there is no slide, and the buttons are enabled again at once; the block
        // collider stays enabled either way.
        if (_MglaSwich)
        {
            while (ms_RateUs.transform.position.y != 0)
            {
                ms_RateUs.transform.position = Vector3.MoveTowards(ms_RateUs.transform.position, new Vector3(0, 0,ms_RateUs.transform.position.z), Time.deltaTime * 10);
                yield return null;
            }
        }
        ml_buttonList[0].enabled = true;
        ml_buttonList[1].enabled = true;
    }

    public static void f_setStartRate()
    {
        // A missing key reads as -1 and is first stored as 0, so the first launch ends with a
        // count of 1.
        if (f_GetKey(k_Rate) < 0)
        {
                f_SetKey(k_Rate, 0);
        }
        // Example: the second launch reads 1 and stores 2, the only count at which f_ShowAtempt
        // shows the prompt.
        if (f_GetKey(k_Rate) >= 0)
        {
            int _cou = f_GetKey(k_Rate);
            _cou++;
            f_SetKey(k_Rate, _cou);
        }
    }

    public static void f_IsWillRate()
    {
        f_SetKey(k_RateButton, 666);
    }

    public void f_ShowAtempt()
    {
        print(f_GetKey(k_Rate));
        // On any launch other than the second, or once the marker is set, Exit quits directly.
        if (f_GetKey(k_Rate) == 2 && f_GetKey(k_RateButton) !=666)
        {
            print("show");
            // Enables the C_RateUs component on the panel object, so that component's Update
            // handles the prompt buttons.
            ms_RateUs.GetComponent<C_RateUs>().enabled = true;
            StartCoroutine(_Mgla(true));
        }
        else
        {
            Application.Quit();
        }

    }

    public static int f_SetKey(string _key, int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
        return _value;
    }

    public static int f_GetKey(string _key)
    {
        if (PlayerPrefs.HasKey(_key))
        {
            return PlayerPrefs.GetInt(_key);
        }
        
        return -1;

    }
}
