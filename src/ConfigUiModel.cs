/*
 * Pairs a UI id and name with Cfg3dui and Cfg2dui placement data.
 */
using CYBEVIO.Common;


public class ConfigUiModel
{
    public int UIID { get; set; }

    public string UIName { get; set; }

    public Cfg3dui Cfg3Dui { get; set; }

    public Cfg2dui Cfg2Dui { get; set; }
}
