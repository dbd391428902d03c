/*
 * A draggable puzzle piece: it stores its start position and scale, then follows the pointer while
 * held. On release it either glides to a target, whitens it and destroys itself, or glides back
 * home; s_id selects its slot in C_Game.
 */
using UnityEngine;
using System.Collections;

public class C_Part : MonoBehaviour
{
    public int s_id
    {
        get { return m_id; }
        set { m_id = value; }
    }

    public int m_id;
    private Vector3 m_pos;
    private Vector3 m_posOnStart;
    private Vector3 m_startScale;
    void Start()
    {
        m_posOnStart = transform.position;
        m_startScale = transform.localScale;
    }

    public Vector3 f_GetPos()
    {
        return transform.position;
    }
    
    public C_Part f_ScaleUp()
    {

        // A piece mirrored at x = -1 stays mirrored when enlarged; any other x becomes unit scale.
        if (transform.localScale.x == -1)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = Vector3.one;
        }
        return this;
    }

    public void f_Move()
    {
        m_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Lerps toward the pointer by a factor of deltaTime*10 but keeps its own z, so its depth
        // does not change.
        transform.position = Vector3.Lerp(transform.position, new Vector3(m_pos.x, m_pos.y, transform.position.z), Time.deltaTime * 10);
       
    }

    public void f_SetToDest(Transform dest)
    {
        StartCoroutine(c_SetDest(dest));
    }
    IEnumerator c_SetDest(Transform dest)
    {
        // Moves at 15 units per second and stops within 0.2 units, then colours the slot sprite
        // white and removes the piece.
        while (Vector3.Distance(dest.position, transform.position) >= 0.2f)
        {
            transform.position = Vector3.MoveTowards(transform.position, dest.position, Time.deltaTime*15f);
            yield return null;
        }
        dest.GetComponent<SpriteRenderer>().color = Color.white;
        Destroy(this.gameObject);
    }

    public void f_SetToStartPos()
    {
        transform.localScale = m_startScale;
        StartCoroutine(c_GoToStart());
    }

    IEnumerator c_GoToStart()
    {
        // Loops until the piece sits exactly on its start point; MoveTowards lands on the target
        // once it is within one step.
        while (Vector3.Distance(m_posOnStart, transform.position) != 0)
        {
            transform.position = Vector3.MoveTowards(transform.position, m_posOnStart, Time.deltaTime*15f);
            yield return null;
        }
    }

    public void f_Disable()
    {
        this.gameObject.SetActive(false);
    }
}
