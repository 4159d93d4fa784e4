// Stand-in for DevExpress WinForms: a tile control that paints its groups' tiles in a row, each tile's
// elements as lines of text; click selects a tile and raises ItemClick; the tile order and visibility
// save to and restore from a plain XML layout.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum TileItemSize
    {
        Default,
        Small,
        Medium,
        Wide,
        Large,
    }

    public class TileItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Selected { get; } = new AppearanceObject();
    }

    public class TileItemElement
    {
        private string _text;

        internal TileItem Owner;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                Owner?.Invalidate();
            }
        }

        public TileItemAppearances Appearance { get; } = new TileItemAppearances();
    }

    public class TileItemElementCollection : Collection<TileItemElement>
    {
        private readonly TileItem _owner;

        public TileItemElementCollection(TileItem owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, TileItemElement item)
        {
            item.Owner = _owner;
            base.InsertItem(index, item);
            _owner.Invalidate();
        }
    }

    public class TileItemEventArgs : EventArgs
    {
        public TileItemEventArgs(TileItem item)
        {
            Item = item;
        }

        public TileItem Item { get; }
    }

    public delegate void TileItemClickEventHandler(object sender, TileItemEventArgs e);

    public class TileItem : Component
    {
        private bool _visible = true;
        private bool _enabled = true;

        public TileItem()
        {
            Elements = new TileItemElementCollection(this);
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public int Id { get; set; }
        public TileItemSize ItemSize { get; set; } = TileItemSize.Medium;
        public TileItemElementCollection Elements { get; }
        public TileItemAppearances AppearanceItem { get; } = new TileItemAppearances();
        public TileGroup Group { get; internal set; }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                Control?.PerformLayout();
                Invalidate();
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Invalidate();
            }
        }

        public TileControl Control => Group?.Control;

        public event TileItemClickEventHandler ItemClick;

        internal Rectangle Bounds { get; set; }

        internal void RaiseItemClick()
        {
            ItemClick?.Invoke(this, new TileItemEventArgs(this));
        }

        internal void Invalidate()
        {
            Control?.Invalidate();
        }
    }

    public class TileItemCollection : Collection<TileItem>
    {
        private readonly TileGroup _owner;

        public TileItemCollection(TileGroup owner)
        {
            _owner = owner;
        }

        public void AddRange(TileItem[] items)
        {
            foreach (TileItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, TileItem item)
        {
            item.Group = _owner;
            base.InsertItem(index, item);
            _owner.Control?.Invalidate();
        }
    }

    public class TileGroup : Component
    {
        public TileGroup()
        {
            Items = new TileItemCollection(this);
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public TileItemCollection Items { get; }
        public TileControl Control { get; internal set; }
    }

    public class TileGroupCollection : Collection<TileGroup>
    {
        private readonly TileControl _owner;

        public TileGroupCollection(TileControl owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, TileGroup item)
        {
            item.Control = _owner;
            base.InsertItem(index, item);
            _owner.Invalidate();
        }
    }

    public class TileControl : BaseControl, ISupportInitialize
    {
        private TileItem _selectedItem;

        public TileControl()
        {
            Groups = new TileGroupCollection(this);
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
        }

        public TileGroupCollection Groups { get; }
        public bool AllowSelectedItem { get; set; } = true;
        public bool AllowDrag { get; set; }
        public int ItemSize { get; set; } = 110;
        public int IndentBetweenItems { get; set; } = 8;
        public AppearanceObject AppearanceItem { get; } = new AppearanceObject();

        public TileItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                Invalidate();
            }
        }

        public IEnumerable<TileItem> Items => Groups.SelectMany(g => g.Items);

        public event TileItemClickEventHandler ItemClick;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        // Layout: <TileLayout><Item Name=".." Group=".." Index="n" Visible="true|false" /></TileLayout>
        public void SaveLayoutToStream(Stream stream)
        {
            var root = new XElement("TileLayout");
            foreach (TileGroup group in Groups)
            {
                for (int i = 0; i < group.Items.Count; i++)
                {
                    TileItem item = group.Items[i];
                    if (string.IsNullOrEmpty(item.Name))
                    {
                        continue;
                    }
                    root.Add(new XElement("Item", new XAttribute("Name", item.Name ?? string.Empty),
                        new XAttribute("Group", group.Name ?? string.Empty), new XAttribute("Index", i),
                        new XAttribute("Visible", item.Visible)));
                }
            }
            new XDocument(root).Save(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            XDocument document = XDocument.Load(stream);
            foreach (XElement element in document.Root.Elements("Item").OrderBy(e => (int)e.Attribute("Index")))
            {
                TileItem item = Items.FirstOrDefault(i => i.Name == (string)element.Attribute("Name"));
                TileGroup group = Groups.FirstOrDefault(g => g.Name == (string)element.Attribute("Group")) ?? item?.Group;
                if (item == null || group == null)
                {
                    continue;
                }
                item.Group.Items.Remove(item);
                int index = Math.Min((int)element.Attribute("Index"), group.Items.Count);
                group.Items.Insert(index, item);
                item.Visible = (bool)element.Attribute("Visible");
            }
            Invalidate();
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

        // Tiles go left to right, starting a new row when the row is full and another row fits.
        private void ArrangeItems()
        {
            int x = Padding.Left + IndentBetweenItems;
            int y = Padding.Top + IndentBetweenItems;
            foreach (TileItem item in Items.Where(i => i.Visible))
            {
                int width = item.ItemSize == TileItemSize.Wide || item.ItemSize == TileItemSize.Large ? ItemSize * 2 + IndentBetweenItems : ItemSize;
                bool roomBelow = y + 2 * (ItemSize + IndentBetweenItems) <= Height;
                if (x + width > Width && x > Padding.Left + IndentBetweenItems && roomBelow)
                {
                    x = Padding.Left + IndentBetweenItems;
                    y += ItemSize + IndentBetweenItems;
                }
                item.Bounds = new Rectangle(x, y, width, ItemSize);
                x += width + IndentBetweenItems;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ArrangeItems();
            foreach (TileItem item in Items.Where(i => i.Visible))
            {
                Color back = item.AppearanceItem.Normal.BackColor != Color.Empty ? item.AppearanceItem.Normal.BackColor : Color.SteelBlue;
                if (!item.Enabled)
                {
                    back = Color.Gray;
                }
                using (var brush = new SolidBrush(back))
                {
                    e.Graphics.FillRectangle(brush, item.Bounds);
                }
                if (item == _selectedItem && AllowSelectedItem)
                {
                    using (var pen = new Pen(Color.Orange, 3))
                    {
                        e.Graphics.DrawRectangle(pen, Rectangle.Inflate(item.Bounds, -1, -1));
                    }
                }
                int lineY = item.Bounds.Top + 4;
                foreach (TileItemElement element in item.Elements)
                {
                    if (string.IsNullOrEmpty(element.Text))
                    {
                        continue;
                    }
                    Font font = element.Appearance.Normal.GetFont(Font);
                    Color fore = element.Appearance.Normal.ForeColor != Color.Empty ? element.Appearance.Normal.ForeColor : Color.White;
                    var lineBounds = new Rectangle(item.Bounds.Left + 4, lineY, item.Bounds.Width - 8, font.Height);
                    TextRenderer.DrawText(e.Graphics, element.Text, font, lineBounds, fore, TextFormatFlags.EndEllipsis);
                    lineY += font.Height + 1;
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            var args = DXMouseEventArgs.GetMouseArgs(e);
            base.OnMouseDown(args);
            if (args.Handled || e.Button != MouseButtons.Left)
            {
                return;
            }
            TileItem item = Items.FirstOrDefault(i => i.Visible && i.Bounds.Contains(e.Location));
            if (item == null || !item.Enabled)
            {
                return;
            }
            if (AllowSelectedItem)
            {
                SelectedItem = item;
            }
            item.RaiseItemClick();
            ItemClick?.Invoke(this, new TileItemEventArgs(item));
        }
    }
}
