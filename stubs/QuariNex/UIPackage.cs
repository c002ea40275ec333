// Stand-in for the QuariNex UI library: packages read from plain XML, the object factory and the
// strings source. Written from what the project calls; it is not the library's code.
//
// A package "Dir/Name" is the file Dir/Name.xml found through QuariNexPath.searchPaths:
//   <package>
//     <component name="Item" type="button" width="100" height="40">
//       <controller name="button"/>
//       <component name="inner"> ...children... </component>
//       <image name="a"/> <loader name="b"/> <text name="c" text="..."/> <graph name="d"/>
//     </component>
//   </package>
// Children take name, x, y, width and height; type="button" makes a GButton.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;

namespace QuariNex
{
    public class UIPackage
    {
        static readonly Dictionary<string, UIPackage> s_packages = new Dictionary<string, UIPackage>();
        static readonly Dictionary<string, string> s_strings = new Dictionary<string, string>();
        internal static string s_localFlag;
        readonly Dictionary<string, XmlElement> m_items = new Dictionary<string, XmlElement>();

        UIPackage(XmlElement root)
        {
            foreach (XmlElement item in root.ChildNodes.OfType<XmlElement>())
                m_items[item.GetAttribute("name")] = item;
        }

        /// <summary>The first search path holding the file wins; an added package is kept.</summary>
        public static UIPackage AddPackage(string descFilePath)
        {
            string packageName = Path.GetFileName(descFilePath);
            UIPackage package;
            if (s_packages.TryGetValue(packageName, out package))
                return package;
            foreach (string searchPath in QuariNexPath.searchPaths)
            {
                string file = Path.Combine(searchPath, descFilePath + ".xml");
                if (File.Exists(file))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.Load(file);
                    return s_packages[packageName] = new UIPackage(doc.DocumentElement);
                }
            }
            Debug.LogError("UIPackage: no search path holds " + descFilePath + ".xml");
            return null;
        }

        static XmlElement FindItem(string pkgName, string resName)
        {
            UIPackage package;
            XmlElement item;
            if (s_packages.TryGetValue(pkgName, out package) && package.m_items.TryGetValue(resName, out item))
                return item;
            return null;
        }

        /// <summary>Null while the package or the item is unknown.</summary>
        public static string GetItemURL(string pkgName, string resName)
        {
            return FindItem(pkgName, resName) != null ? "ui://" + pkgName + "/" + resName : null;
        }

        /// <summary>
        /// The class comes from the item's extension, else from the XML; the strings source is
        /// applied and then ConstructFromXML is called. Null for an unknown item.
        /// </summary>
        public static GObject CreateObject(string pkgName, string resName)
        {
            XmlElement item = FindItem(pkgName, resName);
            if (item == null)
                return null;
            Type extension = UIObjectFactory.GetExtension(GetItemURL(pkgName, resName));
            GComponent component = (GComponent)(extension != null ? Activator.CreateInstance(extension) : NewObject(item));
            Build(component, item);
            component.TranslateComponent();
            component.ConstructFromXML(new Utils.XML(item));
            return component;
        }

        static GObject NewObject(XmlElement element)
        {
            switch (element.Name)
            {
                case "component":
                    return element.GetAttribute("type") == "button" ? new GButton() : new GComponent();
                case "image":
                    return new GImage();
                case "loader":
                    return new GLoader();
                case "text":
                    return new GTextField { text = element.GetAttribute("text") };
                case "graph":
                    return new GGraph();
            }
            return null;
        }

        static GObject Build(GObject obj, XmlElement element)
        {
            obj.name = element.GetAttribute("name");
            obj.gameObjectName = obj.name;
            obj.SetXY(Number(element, "x"), Number(element, "y"));
            obj.SetSize(Number(element, "width"), Number(element, "height"));
            obj.sourceWidth = obj.width;
            obj.sourceHeight = obj.height;
            GComponent component = obj as GComponent;
            foreach (XmlElement childElement in element.ChildNodes.OfType<XmlElement>())
            {
                GObject child = NewObject(childElement);
                if (childElement.Name == "controller")
                    component.m_controllers.Add(new Controller(childElement.GetAttribute("name")));
                else if (child != null)
                    component.AddChild(Build(child, childElement));
            }
            return obj;
        }

        static float Number(XmlElement element, string attribute)
        {
            string value = element.GetAttribute(attribute);
            return value.Length > 0 ? float.Parse(value, System.Globalization.CultureInfo.InvariantCulture) : 0f;
        }

        /// <summary>Takes &lt;resources&gt;&lt;string name="Component.child"&gt;text&lt;/string&gt;&lt;/resources&gt;.</summary>
        public static void SetStringsSource(Utils.XML source)
        {
            s_strings.Clear();
            foreach (XmlElement element in source.m_element.ChildNodes.OfType<XmlElement>().Where(e => e.Name == "string"))
                s_strings[element.GetAttribute("name")] = element.InnerText;
        }

        public static void SetLocalFlag(string localFlag)
        {
            s_localFlag = localFlag;
        }

        /// <summary>Applies the strings source again to every component on the stage.</summary>
        public static void ReTranslateComponent()
        {
            TranslateTree(GRoot.inst);
        }

        static void TranslateTree(GComponent component)
        {
            component.TranslateComponent();
            foreach (GComponent child in component.m_children.OfType<GComponent>())
                TranslateTree(child);
        }

        internal static void Translate(GComponent component)
        {
            string text;
            foreach (GTextField field in component.m_children.OfType<GTextField>())
            {
                if (s_strings.TryGetValue(component.name + "." + field.name, out text))
                    field.text = text;
            }
        }
    }

    public class UIObjectFactory
    {
        static readonly Dictionary<string, Type> s_extensions = new Dictionary<string, Type>();

        public static void SetPackageItemExtension(string url, Type type)
        {
            s_extensions[url] = type;
        }

        internal static Type GetExtension(string url)
        {
            Type type;
            return url != null && s_extensions.TryGetValue(url, out type) ? type : null;
        }
    }
}

namespace QuariNex.Utils
{
    public class XML
    {
        internal readonly XmlElement m_element;

        public XML(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            m_element = doc.DocumentElement;
        }

        internal XML(XmlElement element)
        {
            m_element = element;
        }
    }
}
