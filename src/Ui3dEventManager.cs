/*
 * Keeps a process-wide registry that maps each Ui3dModel to its event items by type name, and the
 * click dispatcher reads it. Each model is itself a manager: GetEventItem works on that model's
 * own Dic, and AddEventListener, called on the singleton, files the resulting item under the model
 * in DicHandler. The singleton is created lazily on the first Instance call.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Ui3dEventManager
{

    private static Ui3dEventManager _instance;            //静态单例

    //PIVOT This stores an instance of a class and its event types - for later firing.
    //方便修改
    public Dictionary<Ui3dModel, Dictionary<string, Ui3dEventItem>> DicHandler;

    protected Ui3dEventManager()
    {
        DicHandler = new Dictionary<Ui3dModel, Dictionary<string, Ui3dEventItem>>();
    }

    //单例创建函数
    public static Ui3dEventManager Instance()
    {
        return _instance ?? (_instance = new Ui3dEventManager());
    }

    internal Dictionary<string, Ui3dEventItem> Dic;
    /// <summary>
    /// Returns the item for strType from this instance's Dic, creating and storing it on first
    /// request, so repeated calls for the same type share one item.
    /// </summary>
    internal Ui3dEventItem GetEventItem(string strType)
    {
        if (Dic == null) Dic = new Dictionary<string, Ui3dEventItem>();
        Ui3dEventItem current;

        if (!Dic.TryGetValue(strType, out current))
        {
            current = new Ui3dEventItem(this);
            Dic[strType] = current;
        }
        return current;
    }

    //注册信息
    public void AddEventListener(string type, Ui3dEventManager uiModel, Ui3dEventItem item)
    {
        if (Dic == null) Dic = new Dictionary<string, Ui3dEventItem>();

        Dictionary<string, Ui3dEventItem> dicSingle = new Dictionary<string, Ui3dEventItem>();

        if (Instance().DicHandler.Keys.Contains((Ui3dModel)uiModel))
        {
            if (Instance().DicHandler.TryGetValue((Ui3dModel)uiModel, out dicSingle))
            {
                Ui3dEventItem eventItem;
                if (dicSingle.TryGetValue(type, out eventItem))
                {
                    dicSingle[type] = item;
                }
                else
                {
                    dicSingle.Add(type, item);
                }
            }
            Instance().DicHandler[(Ui3dModel)uiModel] = dicSingle;
        }
        else
        {
            dicSingle.Add(type, item);
            Instance().DicHandler.Add((Ui3dModel)uiModel, dicSingle);
        }
        
    }

    /// <summary>
    /// 清除事件，慎用
    /// </summary>
    public void ClearEventListener()
    {
        if (DicHandler != null)
            DicHandler.Clear();
    }
}
