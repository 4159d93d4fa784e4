// Stand-in for DevExpress WinForms: the dock manager of a form's dock panels; it raises the panel events
// and saves/restores each panel's parent, order, dock side, size and visibility as plain XML keyed by Name.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking
{
    public class DockPanelCollection
    {
        private readonly DockManager _manager;

        public DockPanelCollection(DockManager manager)
        {
            _manager = manager;
        }

        public int Count => _manager.RootPanelList.Count;

        public DockPanel this[int index] => _manager.RootPanelList[index];

        public void Add(DockPanel panel)
        {
            _manager.Register(panel);
            _manager.RootPanelList.Add(panel);
        }

        public void AddRange(DockPanel[] panels)
        {
            foreach (DockPanel panel in panels)
            {
                Add(panel);
            }
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        private Control _form;
        private bool _initialized;
        private readonly List<DockPanel> _registered = new List<DockPanel>();

        public DockManager()
        {
        }

        public DockManager(IContainer container)
        {
            container?.Add(this);
        }

        internal List<DockPanel> RootPanelList { get; } = new List<DockPanel>();

        public DockPanelCollection RootPanels => new DockPanelCollection(this);
        public List<string> TopZIndexControls { get; } = new List<string>();
        public string LayoutVersion { get; set; } = string.Empty;
        public DockPanel ActivePanel { get; private set; }

        // Every panel of the manager: the root panels and the panels inside containers.
        public IEnumerable<DockPanel> Panels => RootPanelList.SelectMany(Flatten);

        public Control Form
        {
            get { return _form; }
            set
            {
                _form = value;
                if (value is Form form)
                {
                    form.Load += (s, e) => OnLoad();
                }
                else if (value is UserControl userControl)
                {
                    userControl.Load += (s, e) => OnLoad();
                }
                else if (value != null)
                {
                    value.HandleCreated += (s, e) => OnLoad();
                }
            }
        }

        public event EventHandler Load;
        public event VisibilityChangedEventHandler VisibilityChanged;
        public event DockPanelEventHandler ClosedPanel;
        public event ActivePanelChangedEventHandler ActivePanelChanged;
        public event DockPanelEventHandler RegisterDockPanel;
        public event LayoutUpgradeEventHandler LayoutUpgrade;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ForceInitialize();
        }

        public void ForceInitialize()
        {
            _initialized = true;
            foreach (DockPanel panel in Panels.ToList())
            {
                Register(panel);
            }
            ArrangeDocking();
        }

        // WinForms docks the last child first: bar dock controls go outermost, then the panels,
        // and a control filling the form goes innermost.
        private void ArrangeDocking()
        {
            if (_form == null)
            {
                return;
            }
            foreach (Control control in _form.Controls.Cast<Control>().Where(c => c is BarDockControl).ToList())
            {
                control.SendToBack();
            }
            foreach (Control control in _form.Controls.Cast<Control>().Where(c => c.Dock == DockStyle.Fill && !(c is DockPanel)).ToList())
            {
                control.BringToFront();
            }
        }

        // Creates a panel docked to a side of the form.
        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = new DockPanel { Name = "dockPanel" + (Panels.Count() + 1) };
            RootPanels.Add(panel);
            _form?.Controls.Add(panel);
            panel.Dock = dock;
            return panel;
        }

        internal void Register(DockPanel panel)
        {
            panel.Manager = this;
            foreach (DockPanel child in panel.Controls.OfType<DockPanel>())
            {
                child.Manager = this;
            }
            if (_initialized && !_registered.Contains(panel))
            {
                _registered.Add(panel);
                RegisterDockPanel?.Invoke(this, new DockPanelEventArgs(panel));
            }
        }

        internal void ClosePanel(DockPanel panel)
        {
            panel.Visibility = DockVisibility.Hidden;
            ClosedPanel?.Invoke(this, new DockPanelEventArgs(panel));
        }

        internal void Activate(DockPanel panel)
        {
            if (ActivePanel == panel)
            {
                return;
            }
            DockPanel old = ActivePanel;
            ActivePanel = panel;
            ActivePanelChanged?.Invoke(this, new ActivePanelChangedEventArgs(panel, old));
        }

        internal void RaiseVisibilityChanged(DockPanel panel, DockVisibility visibility, DockVisibility old)
        {
            VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(panel, visibility, old));
        }

        private void OnLoad()
        {
            ForceInitialize();
            Load?.Invoke(this, EventArgs.Empty);
        }

        private static IEnumerable<DockPanel> Flatten(DockPanel panel)
        {
            yield return panel;
            foreach (DockPanel child in panel.Controls.OfType<DockPanel>().ToList())
            {
                foreach (DockPanel inner in Flatten(child))
                {
                    yield return inner;
                }
            }
        }

        // Layout: <DockLayout Version="..">
        //   <Panel Name="dockPanel1" Parent="" Index="0" Dock="Left" Visibility="Visible" Width="250" Height="400" FloatX="0" FloatY="0" />
        // </DockLayout>
        // Parent is the name of the container panel holding the panel, empty for a panel on the form;
        // Index orders the panels that share a parent: on the form 0 is docked outermost, in a container
        // 0 is the top (left/right docked container) or left (top/bottom docked container) one.
        public void SaveLayoutToStream(Stream stream)
        {
            var root = new XElement("DockLayout", new XAttribute("Version", LayoutVersion ?? string.Empty));
            foreach (DockPanel panel in Panels.Where(p => !string.IsNullOrEmpty(p.Name)))
            {
                Size size = panel.FullSize;
                Point floatLocation = panel.FloatForm?.Location ?? panel.FloatLocation;
                root.Add(new XElement("Panel",
                    new XAttribute("Name", panel.Name ?? string.Empty),
                    new XAttribute("Parent", panel.ParentPanel?.Name ?? string.Empty),
                    new XAttribute("Index", SiblingPanels(panel).IndexOf(panel)),
                    new XAttribute("Dock", panel.Dock),
                    new XAttribute("Visibility", panel.Visibility),
                    new XAttribute("Width", size.Width),
                    new XAttribute("Height", size.Height),
                    new XAttribute("FloatX", floatLocation.X),
                    new XAttribute("FloatY", floatLocation.Y)));
            }
            new XDocument(root).Save(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            XDocument document = XDocument.Load(stream);
            var entries = document.Root.Elements("Panel")
                .Where(e => !string.IsNullOrEmpty((string)e.Attribute("Name")))
                .Select(e => new { Element = e, Panel = Panels.FirstOrDefault(p => p.Name == (string)e.Attribute("Name")) })
                .Where(x => x.Panel != null)
                .ToList();
            foreach (var entry in entries)
            {
                string parentName = (string)entry.Element.Attribute("Parent") ?? string.Empty;
                Control parent = parentName.Length > 0 ? Panels.FirstOrDefault(p => p.Name == parentName) : _form;
                if (parent != null && entry.Panel.Parent != parent && entry.Panel.FloatForm == null)
                {
                    if (parentName.Length == 0 && !RootPanelList.Contains(entry.Panel))
                    {
                        RootPanelList.Add(entry.Panel);
                    }
                    else if (parentName.Length > 0)
                    {
                        RootPanelList.Remove(entry.Panel);
                    }
                    parent.Controls.Add(entry.Panel);
                }
            }
            foreach (var entry in entries)
            {
                XElement e = entry.Element;
                entry.Panel.FloatLocation = new Point((int?)e.Attribute("FloatX") ?? 0, (int?)e.Attribute("FloatY") ?? 0);
                entry.Panel.Visibility = DockVisibility.Visible;
                entry.Panel.Size = new Size((int)e.Attribute("Width"), (int)e.Attribute("Height"));
                entry.Panel.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), (string)e.Attribute("Dock"));
            }
            foreach (var group in entries.GroupBy(x => x.Panel.Parent).Where(g => g.Key != null))
            {
                Control parent = group.Key;
                List<DockPanel> placed = PlacementOrder(parent);
                var wanted = group.OrderBy(x => (int)x.Element.Attribute("Index")).Select(x => x.Panel).ToList();
                wanted.AddRange(placed.Except(wanted));
                List<int> slots = placed.Select(p => parent.Controls.GetChildIndex(p)).ToList();
                List<Control> order = parent.Controls.Cast<Control>().ToList();
                for (int i = 0; i < slots.Count; i++)
                {
                    order[slots[i]] = wanted[i];
                }
                for (int i = 0; i < order.Count; i++)
                {
                    parent.Controls.SetChildIndex(order[i], i);
                }
            }
            foreach (var entry in entries)
            {
                entry.Panel.Visibility = (DockVisibility)Enum.Parse(typeof(DockVisibility), (string)entry.Element.Attribute("Visibility"));
            }
            ArrangeDocking();
            _form?.PerformLayout();
            string version = (string)document.Root.Attribute("Version") ?? string.Empty;
            if (version != (LayoutVersion ?? string.Empty))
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

        // The dock panels of a parent in the order they are placed: on the form the first is docked outermost
        // (WinForms docks the highest child index first); in a container the first is at the top or left.
        private static List<DockPanel> PlacementOrder(Control parent)
        {
            var panels = parent.Controls.OfType<DockPanel>();
            return parent is DockPanel
                ? panels.OrderBy(p => parent.Controls.GetChildIndex(p)).ToList()
                : panels.OrderByDescending(p => parent.Controls.GetChildIndex(p)).ToList();
        }

        private static List<DockPanel> SiblingPanels(DockPanel panel)
        {
            return panel.Parent == null ? new List<DockPanel> { panel } : PlacementOrder(panel.Parent);
        }
    }
}
