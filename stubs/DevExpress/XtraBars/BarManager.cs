// Stand-in for DevExpress WinForms: bar manager, bars as ToolStrips in their dock controls, and popup
// menus; the bars' links (order, group start, visibility) save to and restore from a plain XML layout.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle
    {
        None,
        Left,
        Top,
        Right,
        Bottom,
    }

    public class BarOptions
    {
        public bool DisableClose { get; set; }
        public bool UseWholeRow { get; set; }
        public bool AllowQuickCustomization { get; set; } = true;
    }

    public class Bar : Component
    {
        private BarDockStyle _dockStyle = BarDockStyle.Top;
        private bool _visible = true;

        public Bar()
        {
            ToolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Top };
            ItemLinks = new BarItemLinkCollection(ToolStrip.Items, null);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public string BarName
        {
            get { return ToolStrip.Name; }
            set
            {
                ToolStrip.Name = value;
                ItemLinks.OwnerName = value;
            }
        }

        public string Text
        {
            get { return ToolStrip.Text; }
            set { ToolStrip.Text = value; }
        }

        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }
        public BarManager Manager { get; internal set; }
        public ToolStrip ToolStrip { get; }

        public BarDockStyle DockStyle
        {
            get { return _dockStyle; }
            set
            {
                _dockStyle = value;
                ToolStrip.Dock = value == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom
                    : value == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left
                    : value == BarDockStyle.Right ? System.Windows.Forms.DockStyle.Right : System.Windows.Forms.DockStyle.Top;
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                ToolStrip.Visible = value;
            }
        }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        // Back to the bar as the designer made it: shown, on its side, every link shown.
        public void Reset()
        {
            Visible = true;
            foreach (BarItemLink link in ItemLinks)
            {
                link.Item.Available = true;
            }
        }
    }

    public class BarDockControl : Panel
    {
        public BarManager Manager { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            Manager?.PlaceBars();
        }
    }

    public class BarManagerOptionsLayout
    {
        public string LayoutVersion { get; set; } = string.Empty;
    }

    public class BarManager : Component, ISupportInitialize
    {
        private Control _form;

        public BarManager()
        {
        }

        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        public BarCollection Bars => new BarCollection(this);
        public BarItemCollection Items => new BarItemCollection(this);
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public BarManagerOptionsLayout OptionsLayout { get; } = new BarManagerOptionsLayout();
        public int MaxItemId { get; set; }
        public bool AllowCustomization { get; set; } = true;
        public bool AllowShowToolbarsPopup { get; set; } = true;
        public bool AllowQuickCustomization { get; set; } = true;
        public Docking.DockManager DockManager { get; set; }
        public Bar StatusBar { get; set; }

        internal List<Bar> BarList { get; } = new List<Bar>();
        internal List<BarItem> ItemList { get; } = new List<BarItem>();

        public Control Form
        {
            get { return _form; }
            set { _form = value; }
        }

        public event ItemClickEventHandler ItemClick;
        public event LayoutUpgradeEventHandler LayoutUpgrade;

        internal void RaiseItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            PlaceBars();
        }

        public void ForceInitialize()
        {
            PlaceBars();
        }

        // The stand-in keeps no menu usage statistics, so there is nothing to reset.
        public void ResetUsageData()
        {
        }

        // Puts each bar's ToolStrip into the dock control on its side, or straight onto the form.
        internal void PlaceBars()
        {
            foreach (Bar bar in BarList)
            {
                DockStyle side = bar.ToolStrip.Dock;
                Control host = DockControls.FirstOrDefault(d => d.Dock == side) ?? _form;
                if (host == null || bar.ToolStrip.Parent == host)
                {
                    continue;
                }
                host.Controls.Add(bar.ToolStrip);
                if (host is BarDockControl)
                {
                    FitDockControl((BarDockControl)host);
                }
            }
        }

        private static void FitDockControl(BarDockControl dock)
        {
            var strips = dock.Controls.OfType<ToolStrip>().ToList();
            if (dock.Dock == DockStyle.Top || dock.Dock == DockStyle.Bottom)
            {
                dock.Height = strips.Sum(s => s.PreferredSize.Height);
            }
            else
            {
                dock.Width = strips.Sum(s => s.PreferredSize.Width);
            }
        }

        // Layout: <BarLayout Version="..">
        //   <Bar Name="barName" Visible="true" DockStyle="Top" />
        //   <Link Owner="barName or sub item name" Item="itemName" Index="n" BeginGroup="false" Visible="true" />
        // </BarLayout>
        public void SaveLayoutToStream(Stream stream)
        {
            var root = new XElement("BarLayout", new XAttribute("Version", OptionsLayout.LayoutVersion ?? string.Empty));
            foreach (Bar bar in BarList)
            {
                root.Add(new XElement("Bar", new XAttribute("Name", bar.BarName ?? string.Empty),
                    new XAttribute("Visible", bar.Visible), new XAttribute("DockStyle", bar.DockStyle)));
            }
            foreach (BarItemLinkCollection links in LinkCollections())
            {
                for (int i = 0; i < links.Count; i++)
                {
                    if (string.IsNullOrEmpty(links[i].Item.Name))
                    {
                        continue;
                    }
                    root.Add(new XElement("Link", new XAttribute("Owner", links.OwnerName ?? string.Empty),
                        new XAttribute("Item", links[i].Item.Name ?? string.Empty), new XAttribute("Index", i),
                        new XAttribute("BeginGroup", links[i].BeginGroup), new XAttribute("Visible", links[i].Item.Available)));
                }
            }
            new XDocument(root).Save(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            XDocument document = XDocument.Load(stream);
            foreach (XElement element in document.Root.Elements("Bar"))
            {
                Bar bar = BarList.FirstOrDefault(b => b.BarName == (string)element.Attribute("Name"));
                if (bar != null)
                {
                    bar.DockStyle = (BarDockStyle)Enum.Parse(typeof(BarDockStyle), (string)element.Attribute("DockStyle"));
                    bar.Visible = (bool)element.Attribute("Visible");
                }
            }
            var collections = LinkCollections().ToList();
            foreach (XElement element in document.Root.Elements("Link").OrderBy(e => (int)e.Attribute("Index")))
            {
                BarItemLinkCollection owner = collections.FirstOrDefault(c => c.OwnerName == (string)element.Attribute("Owner"));
                string itemName = (string)element.Attribute("Item");
                BarItem item = string.IsNullOrEmpty(itemName) ? null : ItemList.FirstOrDefault(i => i.Name == itemName);
                if (owner == null || item == null)
                {
                    continue;
                }
                BarItemLink link = item.Link;
                if (link == null || link.Links != owner)
                {
                    link = owner.Add(item, (bool)element.Attribute("BeginGroup"));
                }
                link.BeginGroup = (bool)element.Attribute("BeginGroup");
                owner.Move(link, (int)element.Attribute("Index"));
                item.Available = (bool)element.Attribute("Visible");
            }
            PlaceBars();
            string version = (string)document.Root.Attribute("Version") ?? string.Empty;
            if (version != (OptionsLayout.LayoutVersion ?? string.Empty))
            {
                LayoutUpgrade?.Invoke(this, new LayoutUpgradeEventArgs(version));
            }
        }

        public void SaveLayoutToXml(string path)
        {
            using (var stream = File.Create(path))
            {
                SaveLayoutToStream(stream);
            }
        }

        public void RestoreLayoutFromXml(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                RestoreLayoutFromStream(stream);
            }
        }

        private IEnumerable<BarItemLinkCollection> LinkCollections()
        {
            foreach (Bar bar in BarList)
            {
                yield return bar.ItemLinks;
            }
            foreach (BarSubItem subItem in ItemList.OfType<BarSubItem>().Where(i => !string.IsNullOrEmpty(i.Name)))
            {
                subItem.ItemLinks.OwnerName = subItem.Name;
                yield return subItem.ItemLinks;
            }
        }
    }

    public class BarCollection
    {
        private readonly BarManager _manager;

        public BarCollection(BarManager manager)
        {
            _manager = manager;
        }

        public int Count => _manager.BarList.Count;

        public Bar this[int index] => _manager.BarList[index];

        public void Add(Bar bar)
        {
            bar.Manager = _manager;
            _manager.BarList.Add(bar);
        }

        public void AddRange(Bar[] bars)
        {
            foreach (Bar bar in bars)
            {
                Add(bar);
            }
        }
    }

    public class BarItemCollection
    {
        private readonly BarManager _manager;

        public BarItemCollection(BarManager manager)
        {
            _manager = manager;
        }

        public int Count => _manager.ItemList.Count;

        public BarItem this[int index] => _manager.ItemList[index];

        public void Add(BarItem item)
        {
            item.Manager = _manager;
            _manager.ItemList.Add(item);
        }

        public void AddRange(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                Add(item);
            }
        }
    }

    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
            {
                Add(item);
            }
        }
    }

    public class PopupMenu : ContextMenuStrip
    {
        public PopupMenu()
        {
            ItemLinks = new BarItemLinkCollection(Items, null);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public PopupMenu(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public BarManager Manager { get; set; }
        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        // Shows the menu at a screen point.
        public void ShowPopup(System.Drawing.Point point)
        {
            Show(point);
        }
    }
}
