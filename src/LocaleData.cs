/// <summary>
/// 语言包的数据, filled by QuariNexLocale.SetLocaleData.
/// </summary>
public class LocaleData
{
    /// <summary>
    /// The strings source of the target language, as XML text.
    /// </summary>
    public string fairyGuiLanguageXml;

    /// <summary>
    /// The language name; it also names the folder Locale/&lt;language&gt; of strres.ini.
    /// </summary>
    public string fairyGuiDefaultLanguage;
}
