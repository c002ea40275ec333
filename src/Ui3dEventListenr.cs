/// <summary>
/// Ties an owner to one event type: Add gets the owner's item for that type, attaches the callback,
/// and registers the item with the singleton under that owner.
/// </summary>
public class Ui3dEventListenr
{
    readonly Ui3dEventManager _owner;
    Ui3dEventItem _item;
    readonly string _type;

    public void Add(Ui3dEventCallback callback)
    {
        if (_item == null)
            _item = _owner.GetEventItem(_type);
        _item.Add(callback);


        Ui3dEventManager.Instance().AddEventListener(_type, _owner, _item);
    }


    public Ui3dEventListenr(Ui3dEventManager model, string type)
    {
        _owner = model;
        _type = type;
    }
}
