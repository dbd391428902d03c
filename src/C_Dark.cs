using UnityEngine;
using System.Collections;

/// <summary>
/// Screen fader: a full-screen black sprite whose alpha goes between clear and black in 1 s.
/// </summary>
public class C_Dark : MonoBehaviour
{
    public static C_Dark instance;
    public SpriteRenderer msr_Dark;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Black to clear.
    /// </summary>
    public void f_StarScene()
    {
        StartCoroutine(c_Fade(0, null));
    }

    /// <summary>
    /// Clear to black, then loads the scene of that index.
    /// </summary>
    public void f_EndLvl(int _lvl)
    {
        StartCoroutine(c_Fade(1, () => Application.LoadLevel(_lvl)));
    }

    /// <summary>
    /// Clear to black, switches the finished location off, starts the next round, back to clear.
    /// </summary>
    public void f_zatemnenie(GameObject _loc, object _next)
    {
        StartCoroutine(c_Fade(1, () =>
        {
            _loc.SetActive(false);
            C_Game.instanse.f_InitLevel();
            f_StarScene();
        }));
    }

    IEnumerator c_Fade(float _alpha, System.Action _then)
    {
        Color _color = msr_Dark.color;
        while (_color.a != _alpha)
        {
            _color.a = Mathf.MoveTowards(_color.a, _alpha, Time.deltaTime);
            msr_Dark.color = _color;
            yield return null;
        }
        if (_then != null)
        {
            _then();
        }
    }
}
