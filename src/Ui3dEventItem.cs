/*
 * Holds one event's multicast callback for its owning manager. Add unsubscribes a delegate before
 * subscribing it, so adding the same callback twice still leaves one invocation.
 */
using UnityEngine;

public delegate void Ui3dEventCallback();
public class Ui3dEventItem
{
    public Ui3dEventManager owner;
    public Ui3dEventCallback Callback;
    internal bool Dispatching;

    public Ui3dEventItem(Ui3dEventManager owner)
    {
        this.owner = owner;
    }

    public void Add(Ui3dEventCallback callback)
    {

        if (callback != null)
        {
            if (Callback != null)
                Callback -= callback;//PIVOT Don't add twice the same callback
            Callback += callback;
        }
    }
}
