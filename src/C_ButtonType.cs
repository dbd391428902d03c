/*
 * Tags a menu button with its ButtonType and shrinks it while it is held. On release it restores
 * the scale captured in Start and returns the type to the caller.
 */
using UnityEngine;

public class C_ButtonType : MonoBehaviour
{
    public C_Enums.ButtonType me_ButtonType;
    private Vector3 m_Scale;
    void Start()
    {
        m_Scale = transform.localScale;
    }

    public C_ButtonType f_StartScaleDown()
    {
        transform.localScale = new Vector3(0.9f, 0.9f, 0);
        return this;
    }

    public C_Enums.ButtonType f_StartScaleUp()
    {
        transform.localScale = m_Scale;
        return me_ButtonType;
    }
}
