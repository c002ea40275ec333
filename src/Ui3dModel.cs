/*
 * Pairs a scene object with an OnClick listener whose event type is the string OnClick.
 */
using UnityEngine;

public class Ui3dModel : Ui3dEventManager
{
    public GameObject Target;

    /// <summary>
    /// 可供点击讯息注册
    /// </summary>
    public Ui3dEventListenr OnClick { get; set; }

    //CONSTRUCTOR
    public Ui3dModel()
    {
        OnClick = new Ui3dEventListenr(this, "OnClick");
    }
}
