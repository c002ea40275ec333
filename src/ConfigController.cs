using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// UI placement config: reads, once, the JSON array of ConfigUiModel in
/// QuariNexPath.DataPath + "/config/ConfigUi.json"; a missing file gives no entries.
/// </summary>
public class ConfigController
{
    private static ConfigController m_oInst;
    public static ConfigController Inst
    {
        get
        {
            if (m_oInst == null)
            {
                m_oInst = new ConfigController();
            }
            return m_oInst;
        }
    }

    private List<ConfigUiModel> m_listUiModel = new List<ConfigUiModel>();

    private ConfigController()
    {
        string strPath = QuariNexPath.DataPath + "/config/ConfigUi.json";
        if (File.Exists(strPath))
        {
            m_listUiModel = JsonConvert.DeserializeObject<List<ConfigUiModel>>(File.ReadAllText(strPath));
        }
    }

    /// <summary>
    /// The entry whose UIName equals uiName, else null.
    /// </summary>
    public ConfigUiModel GetConfigJsonUiModel(string uiName)
    {
        return m_listUiModel.Find(x => x.UIName == uiName);
    }
}
