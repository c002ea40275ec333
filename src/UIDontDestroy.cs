using UnityEngine;

/// <summary>
/// Keeps its object across scene loads.
/// </summary>
public class UIDontDestroy : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
