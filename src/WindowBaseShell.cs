/*
 * A component linking a scene object to its window: destroying the object hides the window, unless
 * Empty has cleared the references first. EnableInspector simply reads and writes
 * m_bEnableInspector.
 */
using UnityEngine;

using QuariNex;

public class WindowBaseShell : MonoBehaviour
{
    /// <summary>
    /// 是否设置2d界面
    /// </summary>
    public bool EnableInspector
    {
        get
        {
            return m_bEnableInspector;
        }
        set
        {
            m_bEnableInspector = value;
        }
    }


    public GameObject goWindow = null;
    public WindowBase<GComponent> gcWindowBase = null;

    public int m_nWindowWidth = 0;
    public int m_nWindowHeight = 0;
    public int m_nUIWidth = 0;
    public int m_nUIHeight = 0;
    public bool m_bEnableInspector = false;

    public void OnDestroy()
    {
        if (gcWindowBase != null)
            gcWindowBase.Hide();
 
    }

    public void Empty()
    {
        goWindow = null;
        gcWindowBase = null;
    }
}
