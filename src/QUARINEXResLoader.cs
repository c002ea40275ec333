using UnityEngine;

/// <summary>
/// Loads the UI's own resources, kept under Resources/QuariNex.
/// </summary>
public class QUARINEXResLoader
{
    private static QUARINEXResLoader m_oInstance;
    public static QUARINEXResLoader Instance
    {
        get
        {
            if (m_oInstance == null)
            {
                m_oInstance = new QUARINEXResLoader();
            }
            return m_oInstance;
        }
    }

    public string AB_NAME = "QuariNex";

    /// <summary>
    /// Null when the resource is missing or is not a T.
    /// </summary>
    public T LoadResByName<T>(string name) where T : Object
    {
        return Resources.Load(AB_NAME + "/" + name) as T;
    }
}
