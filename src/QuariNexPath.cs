/*
 * Keeps the data directory and an ordered list of UI search paths, and converts between plain
 * paths and file urls. SetDataPath stores the directory and appends its assets/ui folder to the
 * search list. Adding and removing match paths by exact string, so a path already in the list is
 * not added twice.
 */
using System;
using System.Collections.Generic;
using QuariNex;

public class QuariNexPath
{
    internal static string DataPath;

    public static void SetDataPath(string dataPath)
    {
        DataPath = dataPath;

        AddFairyGUISearchPath(dataPath + "/assets/ui/", false);    //在data目录后面加上\assets\ui的路径
    }

    public QuariNexPath() { }

    internal static List<string> searchPaths = new List<string>();

    public static bool AddFairyGUISearchPath(string path, bool front = false)
    {
        int i = searchPaths.IndexOf(path);
        if (i < 0)
        {
            // With front set the path goes ahead of all others and is searched first.
            if (front) 
                searchPaths.Insert(0, path);
            else  
                searchPaths.Add(path);
            return true;
        }
        else
            return false;
    }

    public static bool RemoveFairyGUISearchPath(string path)
    {
        int i = searchPaths.IndexOf(path);
        if (i >= 0)
        {
            searchPaths.RemoveAt(i);
            return true;
        }
        else
            return false;
    }

    public static string GetWWWStreamPath(string path)
    {
        string urlpath = "";
        if (path.Contains("jar:file://"))
        {
            urlpath = path;
        }
        else
        {
            urlpath = "file:///" + path;
        }
        return urlpath;//获取到了这个路径
    }

    public static string GetNormalPath(string path)
    {
        string urlpath = "";
        if (path.Contains("file:///"))
        {
            urlpath = path.Replace("file:///", "");
        }
        else
        {
            urlpath = path;
        }
        return urlpath;
    }
}
