// FairyGUI replacement, no drawing: UIPackage reads the package description from the desc bundle and
// builds its components as objects with names, texts, visibility, controllers and click events.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace FairyGUI
{
    public delegate void EventCallback0();
    public delegate void EventCallback1(EventContext context);
    public delegate void ListItemRenderer(int index, GObject item);

    public class EventContext
    {
        public object sender;
        public object data;
    }

    public class EventListener
    {
        private readonly GObject owner;
        private EventCallback1 callbacks;

        public EventListener(GObject owner)
        {
            this.owner = owner;
        }

        public void Add(EventCallback0 callback)
        {
            // Each Add appends another call, so adding the same callback twice runs it twice;
            // FairyGUI's listener keeps a callback only once.
            callbacks += context => callback();
        }

        public void Add(EventCallback1 callback)
        {
            callbacks += callback;
        }

        public void Call(object data = null)
        {
            callbacks?.Invoke(new EventContext { sender = owner, data = data });
        }
    }

    public class Controller
    {
        public string name;
        /// <summary>
        /// A plain field here: setting it changes no visibility or text, unlike FairyGUI, where the
        /// setter fires onChanged and applies the controller's gears.
        /// </summary>
        public int selectedIndex;
    }

    public class GObject
    {
        public string name;
        public bool visible = true;
        /// <summary>
        /// A plain field on every object; in FairyGUI a button's or label's text is its title, here
        /// a separate value.
        /// </summary>
        public string text;
        public readonly EventListener onClick;

        public GObject()
        {
            onClick = new EventListener(this);
        }

        public GButton asButton { get { return this as GButton; } }
        public GLabel asLabel { get { return this as GLabel; } }
        public GList asList { get { return this as GList; } }
        public GTextField asTextField { get { return this as GTextField; } }
    }

    public class GTextField : GObject
    {
        private readonly Dictionary<string, string> vars = new Dictionary<string, string>();
        private string template;

        public GTextField SetVar(string name, string value)
        {
            vars[name] = value;
            return this;
        }

        //把 {名=默认值} 换成变量的值
        public void FlushVars()
        {
            template ??= text;
            text = Regex.Replace(template, @"\{(\w+)=([^}]*)\}", m => vars.TryGetValue(m.Groups[1].Value, out string value) ? value : m.Groups[2].Value);
        }
    }

    public class GComponent : GObject
    {
        internal readonly List<GObject> children = new List<GObject>();
        internal readonly List<Controller> controllers = new List<Controller>();

        public int numChildren { get { return children.Count; } }

        //按钮和标签的标题是子对象 title 的文字
        public string title
        {
            get { return GetChild("title")?.text; }
            // With no child named title this throws, unlike FairyGUI's button and label, which
            // then only keep the value.
            set { GetChild("title").text = value; }
        }

        public GObject GetChild(string name)
        {
            return children.Find(child => child.name == name);
        }

        public GObject GetChildAt(int index)
        {
            return children[index];
        }

        public int GetChildIndex(GObject child)
        {
            return children.IndexOf(child);
        }

        public Controller GetController(string name)
        {
            return controllers.Find(controller => controller.name == name);
        }
    }

    public class GButton : GComponent
    {
    }

    public class GLabel : GComponent
    {
    }

    public class GList : GComponent
    {
        internal UIPackage package;
        internal string itemName;
        public ListItemRenderer itemRenderer;
        public readonly EventListener onClickItem;

        public GList()
        {
            onClickItem = new EventListener(this);
        }

        //生成所有条目并逐个渲染; 点击条目时 onClickItem 的 data 是该条目
        public int numItems
        {
            set
            {
                children.Clear();
                for (int i = 0; i < value; i++)
                {
                    GButton item = new GButton();
                    package.Build(itemName, item);
                    item.onClick.Add(() => onClickItem.Call(item));
                    children.Add(item);
                    itemRenderer(i, item);
                }
            }
        }

        //不绘制, 没有滚动: 条目都已生成, 序号相同
        public void SetVirtual()
        {
        }

        public int ChildIndexToItemIndex(int index)
        {
            return index;
        }
    }

    public class UIPackage
    {
        private static readonly Dictionary<string, UIPackage> packages = new Dictionary<string, UIPackage>();
        private readonly Dictionary<string, List<string[]>> components = new Dictionary<string, List<string[]>>();

        //描述每行一项: "package 名", "component 名", "controller 名 页数", 或子对象 "名 类型(text/button/label/list) [组件或文字]"
        public static UIPackage AddPackage(AssetBundle desc, AssetBundle res)
        {
            UIPackage package = new UIPackage();
            List<string[]> component = null;
            foreach (string line in desc.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] item = line.Split(' ', 3);
                if (item[0] == "package")
                    packages[item[1]] = package;
                else if (item[0] == "component")
                    package.components[item[1]] = component = new List<string[]>();
                else
                    component.Add(item);
            }
            return package;
        }

        public static GObject CreateObject(string pkgName, string resName)
        {
            GComponent com = new GComponent();
            // An unknown package or component throws KeyNotFoundException here, where FairyGUI's
            // CreateObject returns null; the result is always a plain GComponent, not the
            // component's own type.
            packages[pkgName].Build(resName, com);
            return com;
        }

        internal void Build(string resName, GComponent com)
        {
            foreach (string[] item in components[resName])
            {
                if (item[0] == "controller")
                {
                    com.controllers.Add(new Controller { name = item[1] });
                    continue;
                }
                string extra = item.Length > 2 ? item[2] : null;
                GObject child = item[1] == "text" ? new GTextField { text = extra ?? "" }
                    : item[1] == "list" ? new GList { package = this, itemName = extra }
                    : item[1] == "label" ? new GLabel() : new GButton();
                child.name = item[0];
                if (extra != null && child is GComponent sub && !(child is GList))
                    Build(extra, sub);
                com.children.Add(child);
            }
        }
    }

    public class UIPanel : MonoBehaviour
    {
        public string packageName;
        public string componentName;
        public GComponent ui;

        //不绘制: 没有层次
        public void SetSortingOrder(int value, bool apply)
        {
        }

        public void CreateUI()
        {
            ui = (GComponent)UIPackage.CreateObject(packageName, componentName);
        }
    }
}
