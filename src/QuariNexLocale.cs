/*
 * Records the target and default language file names in one static LocaleData, shared across
 * calls, and hands that same object to WindowManager as its default on every call.
 */
using QuariNex;
public class QuariNexLocale
{
    static LocaleData localeData = new LocaleData();
    /// <summary>
    /// 设置语言包的数据
    /// </summary>
    /// <param name="fairyGuiLanguageXml">目标语言的配置文件名，例如"fairygui_language_zh_cn"</param>
    /// <param name="fairyGuiDefaultLanguage">默认语言文件的名称，例如"fairygui_language"</param>
    public static void SetLocaleData(string fairyGuiLanguageXml, string fairyGuiDefaultLanguage)
    {
        localeData.fairyGuiLanguageXml = fairyGuiLanguageXml;
        localeData.fairyGuiDefaultLanguage = fairyGuiDefaultLanguage;
        WindowManager.Instance.setDefault(localeData);
    }
}
