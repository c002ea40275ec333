using System.Collections.Generic;
using System.IO;

/// <summary>
/// INI file: [section] headers and key=value lines; lines starting with ; or # are comments.
/// Names, keys and values are trimmed, and the first of a repeated key is kept.
/// </summary>
public class CIniFile
{
    private List<CIniSection> m_listSection = new List<CIniSection>();

    /// <summary>
    /// False when the file does not exist.
    /// </summary>
    public bool LoadFromFile(string strPath)
    {
        m_listSection.Clear();
        if (!File.Exists(strPath))
        {
            return false;
        }
        CIniSection section = null;
        foreach (string strRaw in File.ReadAllLines(strPath))
        {
            string strLine = strRaw.Trim();
            if (strLine.Length == 0 || strLine[0] == ';' || strLine[0] == '#')
            {
                continue;
            }
            if (strLine[0] == '[' && strLine.EndsWith("]"))
            {
                section = new CIniSection(strLine.Substring(1, strLine.Length - 2).Trim());
                m_listSection.Add(section);
            }
            else if (section != null)
            {
                int nPos = strLine.IndexOf('=');
                if (nPos > 0)
                {
                    section.AddKeyValue(strLine.Substring(0, nPos).Trim(), strLine.Substring(nPos + 1).Trim());
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Null when there is no such section.
    /// </summary>
    public CIniSection FindSection(string strName)
    {
        return m_listSection.Find(x => x.Name == strName);
    }
}

public class CIniSection
{
    private Dictionary<string, string> m_dicKeyValue = new Dictionary<string, string>();

    public string Name { get; private set; }

    public CIniSection(string strName)
    {
        Name = strName;
    }

    public void AddKeyValue(string strKey, string strValue)
    {
        if (!m_dicKeyValue.ContainsKey(strKey))
        {
            m_dicKeyValue.Add(strKey, strValue);
        }
    }

    public Dictionary<string, string> GetKeyValueDictionary()
    {
        return m_dicKeyValue;
    }
}
