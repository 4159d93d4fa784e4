// Stand-in for DevExpress WinForms: a panel that places its controls where its layout items say, scaled to
// its size, with item captions as labels; item positions and visibility save to and restore from plain XML.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout
{
    public class OptionsCustomizationForm
    {
        public Rectangle DesignTimeCustomizationFormPositionAndSize { get; set; }
    }

    public class LayoutControlOptionsView
    {
        public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
    }

    public class LayoutControl : Panel, IStyleController, ISupportInitialize
    {
        private readonly Dictionary<BaseLayoutItem, Label> _captions = new Dictionary<BaseLayoutItem, Label>();
        private readonly HashSet<Control> _hiddenByLayout = new HashSet<Control>();
        private LayoutControlGroup _root;
        private float _scaleX = 1f;
        private float _scaleY = 1f;
        private SplitterItem _dragSplitter;
        private Point _dragStart;
        private Point _dragOrigin;

        public LayoutControl()
        {
            Root = new LayoutControlGroup { Name = "Root" };
        }

        public bool AllowCustomization { get; set; } = true;
        public OptionsCustomizationForm OptionsCustomizationForm { get; } = new OptionsCustomizationForm();
        public LayoutControlOptionsView OptionsView { get; } = new LayoutControlOptionsView();

        public LayoutControlGroup Root
        {
            get { return _root; }
            set
            {
                _root = value;
                if (_root != null)
                {
                    _root.RootOwner = this;
                }
                PerformLayout();
            }
        }

        public IEnumerable<BaseLayoutItem> Items => AllItems(Root);

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            PerformLayout();
        }

        public LayoutControlItem GetItemByControl(Control control)
        {
            return Items.OfType<LayoutControlItem>().FirstOrDefault(i => i.Control == control);
        }

        // Layout: <LayoutControlLayout><Item Name=".." X="" Y="" Width="" Height="" Visible="true|false" /></LayoutControlLayout>
        public void SaveLayoutToStream(Stream stream)
        {
            var root = new XElement("LayoutControlLayout");
            foreach (BaseLayoutItem item in Items.Where(i => !string.IsNullOrEmpty(i.Name)))
            {
                root.Add(new XElement("Item", new XAttribute("Name", item.Name), new XAttribute("X", item.Location.X),
                    new XAttribute("Y", item.Location.Y), new XAttribute("Width", item.Size.Width),
                    new XAttribute("Height", item.Size.Height), new XAttribute("Visible", item.Visibility == LayoutVisibility.Always)));
            }
            new XDocument(root).Save(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            XDocument document = XDocument.Load(stream);
            foreach (XElement element in document.Root.Elements("Item"))
            {
                BaseLayoutItem item = Items.FirstOrDefault(i => i.Name == (string)element.Attribute("Name"));
                if (item == null)
                {
                    continue;
                }
                item.SetBoundsCore(new Point((int)element.Attribute("X"), (int)element.Attribute("Y")),
                    new Size((int)element.Attribute("Width"), (int)element.Attribute("Height")));
                item.Visibility = (bool)element.Attribute("Visible") ? LayoutVisibility.Always : LayoutVisibility.Never;
            }
            PerformLayout();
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

        private static IEnumerable<BaseLayoutItem> AllItems(LayoutControlGroup group)
        {
            if (group == null)
            {
                yield break;
            }
            foreach (BaseLayoutItem item in group.Items)
            {
                yield return item;
                if (item is LayoutControlGroup child)
                {
                    foreach (BaseLayoutItem inner in AllItems(child))
                    {
                        yield return inner;
                    }
                }
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (Root == null)
            {
                return;
            }
            Size design = Root.Size;
            _scaleX = design.Width > 0 && ClientSize.Width > 0 ? (float)ClientSize.Width / design.Width : 1f;
            _scaleY = design.Height > 0 && ClientSize.Height > 0 ? (float)ClientSize.Height / design.Height : 1f;
            PlaceGroup(Root, Point.Empty, Root.Visibility == LayoutVisibility.Always, _scaleX, _scaleY);
        }

        // A splitter item is dragged with the mouse; PositionChanged follows the drop.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _dragSplitter = Items.OfType<SplitterItem>().FirstOrDefault(s => s.ViewBounds.Contains(e.Location));
            if (_dragSplitter != null)
            {
                _dragStart = e.Location;
                _dragOrigin = _dragSplitter.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SplitterItem hover = _dragSplitter ?? Items.OfType<SplitterItem>().FirstOrDefault(s => s.ViewBounds.Contains(e.Location));
            Cursor = hover == null ? Cursors.Default : hover.IsHorizontal ? Cursors.HSplit : Cursors.VSplit;
            if (_dragSplitter != null)
            {
                _dragSplitter.Location = _dragSplitter.IsHorizontal
                    ? new Point(_dragOrigin.X, _dragOrigin.Y + (int)((e.Y - _dragStart.Y) / _scaleY))
                    : new Point(_dragOrigin.X + (int)((e.X - _dragStart.X) / _scaleX), _dragOrigin.Y);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SplitterItem splitter = _dragSplitter;
            _dragSplitter = null;
            if (splitter != null && splitter.Location != _dragOrigin)
            {
                splitter.RaisePositionChanged();
            }
        }

        private void PlaceGroup(LayoutControlGroup group, Point origin, bool visible, float scaleX, float scaleY)
        {
            foreach (BaseLayoutItem item in group.Items)
            {
                bool itemVisible = visible && item.Visibility == LayoutVisibility.Always;
                var location = new Point(origin.X + item.Location.X, origin.Y + item.Location.Y);
                if (item is LayoutControlGroup child)
                {
                    PlaceGroup(child, location, itemVisible, scaleX, scaleY);
                    continue;
                }
                var bounds = Rectangle.FromLTRB((int)(location.X * scaleX), (int)(location.Y * scaleY),
                    (int)((location.X + item.Size.Width) * scaleX), (int)((location.Y + item.Size.Height) * scaleY));
                item.ViewBounds = bounds;
                bounds = Rectangle.FromLTRB(bounds.Left + item.Padding.Left, bounds.Top + item.Padding.Top,
                    bounds.Right - item.Padding.Right, bounds.Bottom - item.Padding.Bottom);
                if (item is LayoutControlItem controlItem && controlItem.Control != null)
                {
                    bounds = PlaceCaption(controlItem, bounds, itemVisible);
                    if (!itemVisible && _hiddenByLayout.Add(controlItem.Control))
                    {
                        controlItem.Control.Visible = false;
                    }
                    else if (itemVisible && _hiddenByLayout.Remove(controlItem.Control))
                    {
                        controlItem.Control.Visible = true;
                    }
                    controlItem.Control.Bounds = new Rectangle(bounds.Location, new Size(Math.Max(bounds.Width, 0), Math.Max(bounds.Height, 0)));
                }
            }
        }

        // Puts the item's caption left of its control and returns the room left for the control.
        private Rectangle PlaceCaption(LayoutControlItem item, Rectangle bounds, bool visible)
        {
            bool show = item.TextVisible && !string.IsNullOrEmpty(item.Text);
            if (!show && !_captions.ContainsKey(item))
            {
                return bounds;
            }
            if (!_captions.TryGetValue(item, out Label caption))
            {
                caption = new Label { AutoSize = false, TextAlign = ContentAlignment.MiddleLeft };
                _captions[item] = caption;
                Controls.Add(caption);
            }
            caption.Text = item.Text;
            caption.Font = item.AppearanceItemCaption.GetFont(Font);
            caption.Visible = show && visible;
            if (!caption.Visible)
            {
                return bounds;
            }
            int width = item.TextSize.Width > 0 ? item.TextSize.Width : TextRenderer.MeasureText(item.Text, caption.Font).Width;
            caption.Bounds = new Rectangle(bounds.Left, bounds.Top, width, bounds.Height);
            return Rectangle.FromLTRB(bounds.Left + width + 4, bounds.Top, bounds.Right, bounds.Bottom);
        }
    }
}
