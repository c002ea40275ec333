/// <summary>
/// Lazily created singleton that forwards name lookups to a function supplied through
/// SetFontDelegate, wrapping that Func into the private delegate type by binding its Invoke method.
/// GetSystemName returns null until a function is set.
/// </summary>
public class QuariNexFontData
{
    private delegate string GetNameDelegate(string id);

    private static QuariNexFontData inst;
    public static QuariNexFontData Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new QuariNexFontData();
            }
            return inst;
        }
    }

    private GetNameDelegate getNameDelegate;

    public string GetSystemName(string nameCN)
    {
        if (getNameDelegate != null) return getNameDelegate(nameCN);
        return null;
    }

    public void SetFontDelegate(System.Func<string, string> action)
    {
        getNameDelegate = action.Invoke;
    }
}
