using UnityEngine;

/// <summary>
/// Screen fader: a full-screen black sprite whose alpha goes between clear and black in 1 s. The
/// newest fade asked for wins, and its action runs once the screen gets there.
/// </summary>
public class C_Dark : MonoBehaviour
{
    public static C_Dark instance;
    public SpriteRenderer msr_Dark;
    private float m_Alpha;
    private System.Action m_Then;

    void Awake()
    {
        instance = this;
        m_Alpha = msr_Dark.color.a;
    }

    void Update()
    {
        Color _color = msr_Dark.color;
        _color.a = Mathf.MoveTowards(_color.a, m_Alpha, Time.deltaTime);
        msr_Dark.color = _color;
        if (_color.a == m_Alpha && m_Then != null)
        {
            System.Action _then = m_Then;
            m_Then = null;
            _then();
        }
    }

    private void f_Fade(float _alpha, System.Action _then)
    {
        m_Alpha = _alpha;
        m_Then = _then;
    }

    /// <summary>
    /// Black to clear.
    /// </summary>
    public void f_StarScene()
    {
        f_Fade(0, null);
    }

    /// <summary>
    /// Clear to black, then loads the scene of that index.
    /// </summary>
    public void f_EndLvl(int _lvl)
    {
        f_Fade(1, () => Application.LoadLevel(_lvl));
    }

    /// <summary>
    /// Clear to black, switches the finished location off, starts the next round, back to clear.
    /// </summary>
    public void f_zatemnenie(GameObject _loc, object _next)
    {
        f_Fade(1, () =>
        {
            _loc.SetActive(false);
            C_Game.instanse.f_InitLevel();
            f_StarScene();
        });
    }
}
