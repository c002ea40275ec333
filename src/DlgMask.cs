using QuariNex;

/// <summary>
/// 遮罩: the screen shade that WindowManager.SetMaskLayer keeps just under the topmost shaded
/// window. Its container is named DlgMask_base.
/// </summary>
[Window(8011)]
public class DlgMask : WindowBase<GComponent>
{
    public DlgMask()
    {
        mPackageName = "Common";
        mComponentName = "DlgMask";
    }

    public override void Init() { }

    public override void Realse() { }

    protected override void InitWidget() { }

    protected override void RealseWidget() { }

    protected override void OnAddListener() { }

    protected override void OnRemoveListener() { }

    public override void OnEnable() { }

    public override void OnDisable() { }

    public override void OnShow() { }

    public override void OnHide() { }
}
