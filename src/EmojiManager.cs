using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class SmileyConfig
{
	public string id;
	public string shortcuts;
	public string thumbnail;
	public string filename;
}

public class SmileysGroupConfig
{
	public string groupId;
	public string thumb_ext;
	public string smiley_ext;
	public string type;
	public string selected_img;
	public string normal_image;
	public string name_en;
}

public class EmojiManager
{
    /// <summary>
    /// Created when the class is first used; InitEmoji still has to be called before any lookup.
    /// </summary>
    public static EmojiManager inst = new EmojiManager();
    internal const string GIFURL_PREFIX = "gif://";

    private bool isInitEmoji = false;
    private SmileysGroupConfig smileysCon = null;
    private Dictionary<string, SmileyConfig> smileyDics = new Dictionary<string, SmileyConfig>();

    public void InitEmoji()
    {
        if (!isInitEmoji)
        {
            // The flag is set before loading, so a load that throws is not retried by a later
            // InitEmoji.
            isInitEmoji = true;
            LoadDefaultSmiley();
        }
    }

    public Dictionary<string, SmileyConfig> GetSmileyDic()
    {
        return smileyDics;
    }

    public string GetGifItemUrl(string _tagname)
    {
        string name = _tagname.Substring(4).ToLower();
        return GIFURL_PREFIX + name;
    }

    public bool IsEmojiGif(string _tagname)
    {
        return _tagname.StartsWith("sys:");
    }

    public bool IsGifIdVisible(string _gifId)
    {
        return smileyDics.ContainsKey(_gifId);
    }

    public string GetSmileyGifResPathById(string _smileyId)
    {
        // An id not in the dictionary makes the indexer throw KeyNotFoundException; IsGifIdVisible
        // can be checked first.
        return string.Format("{0}/../data/smiley_default/res/{1}.{2}", Application.dataPath, smileyDics[_smileyId].filename, this.smileysCon.smiley_ext);
    }

    public string GetSmileyThumbnaliResPathById(string _smileyId)
    {
        return string.Format("{0}/../data/smiley_default/thumbnail_res/{1}.{2}", Application.dataPath, smileyDics[_smileyId].thumbnail, this.smileysCon.thumb_ext);
    }

    private void LoadDefaultSmiley()
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.IgnoreComments = true;//忽略文档里面的注释
        using (XmlReader reader = XmlReader.Create(GetDefalutSmileyXMLPath(), settings))
            xmlDoc.Load(reader);
        XmlNode xn = xmlDoc.SelectSingleNode("smileys");

        smileysCon = new SmileysGroupConfig();
        // Only the first child of smileys is read as the group; any later groups are not loaded.
        XmlElement groupEle = (XmlElement)xn.FirstChild;
        smileysCon.groupId = groupEle.GetAttribute("id");
        smileysCon.thumb_ext = groupEle.GetAttribute("thumb_ext");
        smileysCon.smiley_ext = groupEle.GetAttribute("smiley_ext");
        smileysCon.type = groupEle.GetAttribute("type");
        smileysCon.selected_img = groupEle.GetAttribute("selected_img");
        smileysCon.normal_image = groupEle.GetAttribute("normal_img");
        smileysCon.name_en = groupEle.GetAttribute("name_en");

        // Every child of the group element becomes one smiley; Add throws on a repeated id, which
        // stops the load and leaves later smileys out.
        foreach (XmlElement xel in groupEle)
        {
            SmileyConfig smileyCon = new SmileyConfig();
            smileyCon.id = xel.GetAttribute("id");
            smileyCon.shortcuts = xel.GetAttribute("shortcuts");
            smileyCon.thumbnail = xel.GetAttribute("thumbnail");
            smileyCon.filename = xel.GetAttribute("filename");
            smileyDics.Add(smileyCon.id, smileyCon);
        }
    }

    private string GetDefalutSmileyXMLPath()
    {
        // Relies on QuariNexPath.SetDataPath having set DataPath before InitEmoji runs.
        return QuariNexPath.DataPath + "/smiley_default/smiley.xml";
    }
}
