/*
 * Holds a singleton table of UI strings keyed by unsigned id, filled from the Strings section of a
 * per-language ini file. Load clears the table before reading, so it holds one language at a time.
 * GetStr and GetUnit then look strings up by id or by text. ConfigPath falls back to a folder
 * under streamingAssetsPath until SetStringConfigPath gives it a value; Load does not use it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuariNex;

/// <summary>
/// UI上的字符串的数据结构只允许这样的方式获取
/// </summary>
public class UIStringData //数据结构
{
    private static UIStringData m_Ins;
    private Dictionary<UInt32, string> m_dicString = new Dictionary<UInt32, string>();

    public static UIStringData Instance
    {
        get
        {
            if (m_Ins == null)
            {
                m_Ins = new UIStringData();
            }
            return m_Ins;
        }
    }

    /// <summary>
    /// Private, so Instance is the only way to obtain the table.
    /// </summary>
    private UIStringData() { }

    /// <summary>
    /// Static, so SetStringConfigPath on the instance changes ConfigPath for every caller.
    /// </summary>
    private static string m_StringConfigPath = string.Empty;
    /// <summary>
    /// 暂时废弃 20180323 修改为加载NoAB 到对应的文件中
    /// </summary>
    public static string ConfigPath
    {
        get 
        {
            //最好不要在读vs2005字符转换的时候，做加载
            if (string.IsNullOrEmpty(m_StringConfigPath))
            {
                            return Application.streamingAssetsPath + @"/data/config";
            }
            else //private field'ConfigPath'的赋值
            {
                return m_StringConfigPath;
            }
        }
    }

    public void SetStringConfigPath(string path)
    {
        m_StringConfigPath = path;
    }

    /// <summary>
    /// 载入 一段代码 适应不同的语言  当前要读取的语言路径 有一点乱 需要重新纠正这个加载数据的方式
    /// </summary>
    /// <returns></returns>
    public bool Load(string fairyGuiDefaultLanguage)
    {
        //清除存放的原来的语言的字符
        m_dicString.Clear();

        // A relative path; a language value of "en" reads Locale/en/strres.ini.
        string strPath = "Locale/" + fairyGuiDefaultLanguage + "/strres.ini";

        //通过文本文件读取
        CIniFile iniFile = new CIniFile();
        iniFile.LoadFromFile(strPath);
        CIniSection section = iniFile.FindSection("Strings");
        if (section != null)
        {
            Dictionary<string, string> dict = section.GetKeyValueDictionary();
            if (dict != null)
            {
                foreach (var item in dict)
                {
                    UInt32 nKeyID = 0;
                    // Keys that do not parse as UInt32, such as "abc" or "-1", are skipped; "01"
                    // and "1" both parse to 1, and whichever comes first in the section keeps the
                    // slot.
                    if (UInt32.TryParse(item.Key, out nKeyID) == false)
                    {
                        continue;
                    }
                    if (m_dicString.ContainsKey(nKeyID))
                    {
                        continue;
                    }
                    // The two characters /n in the file become a real line break.
                    string strKeyTmp = item.Value.Replace(@"/n", "\n");
                    m_dicString.Add(nKeyID, strKeyTmp);
                }
            }
        }

        // Returns true even when the section is missing and the table stays empty.
        return true;
    }


    /// <summary>
    /// Empties the table; the singleton stays, and Load can fill it again.
    /// </summary>
    public void Destroy()
    {
        m_dicString.Clear();
    }


    public string GetStr(UInt32 id)
    {
        string strRet;
        if (m_dicString.TryGetValue(id, out strRet) == true)
        {
            return strRet;
        }
        else
        {
            // A missing id yields a marker rather than null, so id 42 gives "SE:42".
            strRet = "SE:" + id.ToString();
            return strRet;
        }
    }

    public UInt32 GetUnit(string str)
    {
        // Linear scan that returns the key of the first matching value; 0 is returned when nothing
        // matches, although 0 can also be a real id.
        foreach (var item in m_dicString)
        {
            if (item.Value == str)
            {
                return item.Key;
            }
        }
        return 0;
    }
}
