// Stand-in for FairyGUI: windows, components built from the package description in Resources, text
// fields and buttons; only the members the project calls.
using System.Collections.Generic;
using System.Linq;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();

    public class EventListener
    {
        readonly List<EventCallback0> m_callbacks = new List<EventCallback0>();

        public void Add(EventCallback0 callback) => m_callbacks.Add(callback);

        /// <summary>Calls every callback, as a click does.</summary>
        public void Call() => m_callbacks.ToList().ForEach(c => c());
    }

    public enum RelationType { Size }

    public class UIContentScaler
    {
        public enum ScreenMatchMode { MatchWidthOrHeight }
    }

    public class GObject
    {
        public string name;
        public bool visible = true;
        public GComponent parent { get; internal set; }
        public GComponent asCom => this as GComponent;
        public GTextField asTextField => this as GTextField;
        public GButton asButton => this as GButton;
    }

    public class GTextField : GObject
    {
        public string text = "";
    }

    public class GComponent : GObject
    {
        readonly List<GObject> m_children = new List<GObject>();

        public int numChildren => m_children.Count;
        public GObject GetChildAt(int index) => m_children[index];
        public GObject GetChild(string name) => m_children.FirstOrDefault(c => c.name == name);

        public void AddChild(GObject child)
        {
            child.parent?.RemoveChild(child);
            m_children.Add(child);
            child.parent = this;
        }

        public void RemoveChild(GObject child)
        {
            m_children.Remove(child);
            child.parent = null;
        }
    }

    public class GButton : GComponent
    {
        public readonly EventListener onClick = new EventListener();
    }

    /// <summary>The root of the UI; a persistent behaviour gives each shown window its OnUpdate once a frame.</summary>
    public class GRoot : GComponent
    {
        static GRoot s_inst;
        GameObject m_stage;

        public static GRoot inst
        {
            get
            {
                if (s_inst == null || !s_inst.m_stage)
                {
                    s_inst = new GRoot { m_stage = new GameObject("Stage") };
                    Object.DontDestroyOnLoad(s_inst.m_stage);
                    s_inst.m_stage.AddComponent<StageEngine>();
                }
                return s_inst;
            }
        }

        /// <summary>
        /// Ignored here; FairyGUI scales the UI to this design size.
        /// </summary>
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode) { }

        class StageEngine : MonoBehaviour
        {
            void Update()
            {
                for (int i = inst.numChildren - 1; i >= 0; i--)
                    (inst.GetChildAt(i) as Window)?.OnUpdate();
            }
        }
    }

    public class Window : GComponent
    {
        public GComponent contentPane;
        public int sortingOrder;
        bool m_inited;

        public bool isShowing => parent != null;

        /// <summary>Calls OnInit at the first Show, OnShown at each.</summary>
        public void Show()
        {
            if (!m_inited)
            {
                m_inited = true;
                OnInit();
            }
            GRoot.inst.AddChild(this);
            OnShown();
        }

        public void Hide() => parent?.RemoveChild(this);

        /// <summary>
        /// Leaves the size unchanged; FairyGUI sizes the window to the root.
        /// </summary>
        public void MakeFullScreen() { }

        /// <summary>
        /// No relation is kept, so the window does not follow the root's size as in FairyGUI.
        /// </summary>
        public void AddRelation(GObject target, RelationType relationType) { }

        protected virtual void OnInit() { }

        protected virtual void OnShown() { }

        protected internal virtual void OnUpdate() { }
    }

    /// <summary>A package is the XML description in Resources: each component with its named children.</summary>
    public class UIPackage
    {
        static readonly Dictionary<string, XML> s_packages = new Dictionary<string, XML>();

        public static UIPackage AddPackage(string assetPath)
        {
            XML xml = new XML(((TextAsset)Resources.Load(assetPath, typeof(TextAsset))).text);
            s_packages[xml.GetAttribute("name")] = xml;
            return new UIPackage();
        }

        public static GObject CreateObject(string pkgName, string resName)
        {
            GComponent com = new GComponent { name = resName };
            foreach (XML child in s_packages[pkgName].Elements().First(e => e.GetAttribute("name") == resName).Elements())
            {
                GObject obj = child.name == "text" ? new GTextField() : child.name == "button" ? new GButton() : child.name == "component" ? new GComponent() : new GObject();
                obj.name = child.GetAttribute("name");
                com.AddChild(obj);
            }
            return com;
        }
    }
}

namespace FairyGUI.Utils
{
    /// <summary>Reads the package description.</summary>
    public class XML
    {
        readonly System.Xml.Linq.XElement m_element;

        public XML(string text) : this(System.Xml.Linq.XElement.Parse(text)) { }

        XML(System.Xml.Linq.XElement element) => m_element = element;

        public string name => m_element.Name.LocalName;

        public string GetAttribute(string attrName) => (string)m_element.Attribute(attrName);

        public IEnumerable<XML> Elements() => m_element.Elements().Select(e => new XML(e));
    }
}
