/*
 * Runs one puzzle session: Start activates a puzzle drawn at random, then parts are picked by a
 * raycast on mouse down, dragged while held, and on release either snapped to their slot or sent
 * back. Each puzzle index has its own list of target slots in md_Location, built in Start from the
 * fourteen ml_Loc lists. So list n must line up with ml_Puzzles[n], and a part's s_id indexes into
 * that list. Each placed part raises a counter, and when it equals the slot count the puzzle ends
 * with either scene 2 or a victory effect followed by a fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class C_Game : MonoBehaviour {

    public AudioClip m_ToPos;
    public AudioClip m_vic;

    public static C_Game instanse;
    public List<Sprite> ml_GameBG = new List<Sprite>();
    public List<GameObject> ml_Puzzles = new List<GameObject>();
    public List<GameObject> ml_Loc0 = new List<GameObject>();
    public List<GameObject> ml_Loc1 = new List<GameObject>();
    public List<GameObject> ml_Loc2 = new List<GameObject>();
    public List<GameObject> ml_Loc3 = new List<GameObject>();
    public List<GameObject> ml_Loc4 = new List<GameObject>();
    public List<GameObject> ml_Loc5 = new List<GameObject>();
    public List<GameObject> ml_Loc6 = new List<GameObject>();
    public List<GameObject> ml_Loc7 = new List<GameObject>();
    public List<GameObject> ml_Loc8 = new List<GameObject>();
    public List<GameObject> ml_Loc9 = new List<GameObject>();
    public List<GameObject> ml_Loc10 = new List<GameObject>();
    public List<GameObject> ml_Loc11 = new List<GameObject>();
    public List<GameObject> ml_Loc12 = new List<GameObject>();
    public List<GameObject> ml_Loc13 = new List<GameObject>();
    /// <summary>
    /// Maps a puzzle index to its target slots; it stays empty until f_InitDict runs in Start.
    /// </summary>
    public Dictionary<int, List<GameObject>> md_Location = new Dictionary<int, List<GameObject>>();  

    /// <summary>
    /// Records drawn puzzle indices in draw order; it is sized to the puzzle count in Awake, so
    /// every entry starts at zero.
    /// </summary>
    private int [] m_usePuzzle;
    /// <summary>
    /// Number of puzzles drawn so far, and also the next write position in m_usePuzzle.
    /// </summary>
    private int m_LocCounter = 0;
    private C_Part mc_Part;
    private GameObject m_CurentLoc;
    private int m_CurentLocId;
    private int m_PuzzlePartCount=0;
    public ParticleSystem ms_PartSys;
    public SpriteRenderer m_Sky;
    public Transform m_panel;
    void Awake()
    {
        instanse = this;
        // Must run before Start calls f_InitLevel, which writes into this array.
        m_usePuzzle = new int[ml_Puzzles.Count];
    }

	private void Start () 
    {
        GoogleAnalytics.Instance.LogScreen("game");
        // The dictionary has to be filled before any drop looks up a destination slot.
        f_InitDict();
        f_InitLevel(); 
        C_Dark.instance.f_StarScene();
           
	}

    private void f_InitDict()
    {
        md_Location[0] = ml_Loc0;
        md_Location[1] = ml_Loc1;
        md_Location[2] = ml_Loc2;
        md_Location[3] = ml_Loc3;
        md_Location[4] = ml_Loc4;
        md_Location[5] = ml_Loc5;
        md_Location[6] = ml_Loc6;
        md_Location[7] = ml_Loc7;
        md_Location[8] = ml_Loc8;
        md_Location[9] = ml_Loc9;
        md_Location[10] = ml_Loc10;
        md_Location[11]=ml_Loc11;
        md_Location[12]=ml_Loc12;
        md_Location[13]=ml_Loc13;       
    }

	private void Update()
    {
        f_Click();
	}

    private void f_Click()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }
        // A part is picked on the press frame; the else-if branches below only run on later
        // frames, so holding drags the part and release drops it.
        if (Input.GetMouseButtonDown(0))
        {
            f_GetItem();
        }
        else if (Input.GetMouseButton(0) && mc_Part !=null)
        {
            mc_Part.f_Move();
        }
        else if (Input.GetMouseButtonUp(0) && mc_Part != null)
        {
            // A drop counts when the part lies within one world unit of the slot whose index is
            // the part's s_id.
            if (f_isDest(mc_Part.f_GetPos(), f_GetDestPos(mc_Part.s_id).position))
            {
                AudioSource.PlayClipAtPoint(m_ToPos, Vector3.zero);
                mc_Part.f_SetToDest(f_GetDestPos(mc_Part.s_id));
                m_PuzzlePartCount++;
                f_IsFin();
            }
            else
            {
                mc_Part.f_SetToStartPos();
            }
            // Clearing the held part ends the drag whether the part was placed or sent back.
            mc_Part = null;
        }
    }

    private void f_IsFin()
    {
        
        // Example: with 5 slots in the current list, the fifth successful drop completes the
        // puzzle.
        if (m_PuzzlePartCount == md_Location[m_CurentLocId].Count)
        {
            C_MainMenu.f_StartInter();
            print("next");
            m_PuzzlePartCount = 0;
            // When the number of puzzles drawn reaches the dictionary size (14 once filled), the
            // final scene loads instead of the victory sequence.
            if (m_LocCounter == md_Location.Count)
            {
                Application.LoadLevel(2);
            }
            else
            {
                StartCoroutine(c_Fin());
            }
        }
    }

    /// <summary>
    /// Plays the victory sound and particles, then waits 7 seconds before asking C_Dark to fade out
    /// the finished puzzle object.
    /// </summary>
    IEnumerator c_Fin()
    {
        AudioSource.PlayClipAtPoint(m_vic, Vector3.zero);        
        ms_PartSys.Play();
        yield return new WaitForSeconds(7f);
        C_Dark.instance.f_zatemnenie(m_CurentLoc,null);
    }

    private void f_GetItem()
    {
        Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit _hitinfo;
        // Only colliders within 50 units that are tagged part are picked; f_ScaleUp returns the
        // part itself, so it becomes the held part.
        if (Physics.Raycast(_ray, out _hitinfo, 50))
        {
            if (_hitinfo.collider.CompareTag("part"))
            {
                mc_Part = _hitinfo.collider.GetComponent<C_Part>().f_ScaleUp();
            }
        }
    }

    private bool f_isDest(Vector3 one, Vector3 two)
    {
        // Inclusive test: a distance of exactly 1 still counts as on target.
        if (Vector3.Distance(one, two)<=1)
        {
            return true;
        }
        return false;
    }

    public void f_InitLevel()
    {
        m_CurentLocId = f_GetNumLocation();
        m_CurentLoc = ml_Puzzles[m_CurentLocId];
        m_CurentLoc.SetActive(true);
        // The integer overload of Random.Range excludes its upper bound, so any index from 0 to
        // Count-1 can be chosen.
        m_Sky.sprite = ml_GameBG[Random.Range(0, ml_GameBG.Count)];
    }

    private int f_GetNumLocation()
    {
        int _count = 0;
        // Draws again until f_getUseLvl accepts the index, then records that index at position
        // m_LocCounter.
        do
        {
            _count = Random.Range(0, ml_Puzzles.Count);
            print(_count);
        } while (!f_getUseLvl(_count));
        print(m_LocCounter);
        m_usePuzzle[m_LocCounter] = _count;
        m_LocCounter++;
        return _count;
    }

    private bool f_getUseLvl(int count)
    {
        if (m_usePuzzle !=null)
        {
            // Scans every recorded entry except the last one; a match means the index is rejected.
            for (int i = 0; i < m_usePuzzle.Length - 1; i++)
            {
                if (m_usePuzzle[i] == count)
                {
                    return false;
                }
            }
        }
        return true;
    }

    private Transform f_GetDestPos(int id)
    {
        return md_Location[m_CurentLocId][id].transform;
    }
    
}
