/*
 * Registers the shared Common UI package and binds five of its item URLs to custom component
 * classes. Once built from its XML, each class caches named children, and the bag and facelift
 * items also hide their used, new and tip markers.
 */
using QuariNex;
using UnityEngine;
class WindowCommon
{
    public void Init()
    {
        // Init adds the package first; the following lines then resolve item URLs by the package
        // name Common.
        UIPackage.AddPackage("Common/Common");
        UIObjectFactory.SetPackageItemExtension(UIPackage.GetItemURL("Common", "lb_reward"), typeof(GBoxItem));
        UIObjectFactory.SetPackageItemExtension(UIPackage.GetItemURL("Common", "btn_Facelift"), typeof(GFaceliftItem));
        UIObjectFactory.SetPackageItemExtension(UIPackage.GetItemURL("Common", "btn_clothesNew"), typeof(GEquipNewItem));
        UIObjectFactory.SetPackageItemExtension(UIPackage.GetItemURL("Common", "btn_goods"), typeof(GInventoryItem));
        UIObjectFactory.SetPackageItemExtension(UIPackage.GetItemURL("Common", "btn_bag"), typeof(GBagItem));
    }
}

/// <summary>
/// 箱子item
/// </summary>
public class GBagItem : GButton
{
    public Controller button;
    public GLoader icon;
    private GImage img_haveBeenUsed;
    private GImage img_isNew;
    private GComponent lb_iconMask;
    private GComponent btn_haveBeenUsed;
    private GTextField usedTip;

    /// <summary>
    /// Calls the base construction first, then fetches children by name. The icon sits inside the
    /// lb_iconMask sub-component, so that component is found before the icon. img_equipment is
    /// stored as img_haveBeenUsed, and it, img_isNew and tf_tip all start hidden.
    /// </summary>
    public override void ConstructFromXML(QuariNex.Utils.XML xml)
    {
        base.ConstructFromXML(xml);
        button = GetControllerAt(0);
        lb_iconMask = GetChild("lb_iconMask").asCom;
        icon = (GLoader)lb_iconMask.GetChild("icon");
        img_haveBeenUsed = GetChild("img_equipment").asImage;
        img_haveBeenUsed.visible = false;
        img_isNew = GetChild("img_isNew").asImage;
        img_isNew.visible = false;
        usedTip = GetChild("tf_tip").asTextField;
        usedTip.visible = false;
    }
}
/// <summary>
/// 道具item
/// </summary>
public class GInventoryItem : GButton
{
    GLoader loader;
    GImage img_new;
    GTextField tf_num;

    /// <summary>
    /// Caches the goods loader, new marker and count text by name; nothing is hidden or changed
    /// here.
    /// </summary>
    public override void ConstructFromXML(QuariNex.Utils.XML xml)
    {
        base.ConstructFromXML(xml);
        loader = GetChild("ldr_goods").asLoader;
        img_new = GetChild("img_new").asImage;
        tf_num = GetChild("tf_num").asTextField;
    }
}

/// <summary>
/// 换装item， 单件
/// </summary>
public class GEquipNewItem : GButton
{
    Controller button;
    GImage img_bgUp;
    GImage img_bgDown;
    GImage img_bgDownFrame;
    public GLoader icon;
    public GLoader originalIcon;

    /// <summary>
    /// Takes the first controller, the original-icon loader and the icon child, which is cast
    /// directly to GLoader rather than read through asLoader.
    /// </summary>
    public override void ConstructFromXML(QuariNex.Utils.XML xml)
    {
        base.ConstructFromXML(xml);

        button = GetControllerAt(0);
        originalIcon = GetChild("ldr_originalIcon").asLoader;
        icon = (GLoader)GetChild("icon");
    }
}

/// <summary>
/// 脸型item
/// </summary>
public class GFaceliftItem : GButton
{
    public Controller button;
    public GLoader icon;
    private GImage img_haveBeenUsed;
    private GImage img_isNew;
    private GComponent lb_iconMask;
    private GComponent btn_haveBeenUsed;
    private GTextField usedTip;

    /// <summary>
    /// Same lookups and hidden markers as GBagItem.
    /// </summary>
    public override void ConstructFromXML(QuariNex.Utils.XML xml)
    {
        base.ConstructFromXML(xml);
        button = GetControllerAt(0);
        lb_iconMask = GetChild("lb_iconMask").asCom;
        icon = (GLoader)lb_iconMask.GetChild("icon");
        img_haveBeenUsed = GetChild("img_equipment").asImage;
        img_haveBeenUsed.visible = false;
        img_isNew = GetChild("img_isNew").asImage;
        img_isNew.visible = false;
        usedTip = GetChild("tf_tip").asTextField;
        usedTip.visible = false;
    }
}
/// <summary>
/// item
/// </summary>
public class GBoxItem : GComponent
{
    public GLoader icon;
    public GTextField count;

    /// <summary>
    /// Caches the icon loader and the title text field, which is stored as count.
    /// </summary>
    public override void ConstructFromXML(QuariNex.Utils.XML xml)
    {
        icon = GetChild("icon").asLoader;
        count = GetChild("title").asTextField;
    }
}
