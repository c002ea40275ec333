/*
 * Plain data holders for a 3D UI configuration: one root entry with its transform, plus a list of
 * item entries, each naming a model resource and its transform.
 */
using System.Collections.Generic;
using UnityEngine;


namespace CYBEVIO.Common
{
    public class Cfg3dui
    {
        //3DUI的Parent
        //位置相对于该Parent的位置，需要单独处理
        public string UiParentName { get; set; }
        /// <summary>
        /// Transform values are kept as strings; nothing in these classes parses them.
        /// </summary>
        public string LocalPosition { set; get; }
        public string LocalEuler { set; get; }
        public string LocalScale { set; get; }

        /// <summary>
        /// Starts as an empty list, so it is non-null until assigned otherwise.
        /// </summary>
        public List<Cfg3duiItem> ItemList { set; get; } = new List<Cfg3duiItem>();
    }

    public class Cfg3duiItem
    {
        //item的名字
        public string Name { get; set; }
        public string ModelParentName { get; set; }
        //模型完整显示path
        public string ResPath { set; get; }

        //模型相对于ModelParent的位置  
        public string LocalPosition { set; get; }
        public string LocalEuler { set; get; }
        public string LocalScale { set; get; }
    }
}
