// Stand-in for DevExpress WinForms: galleries of captioned items in groups (used for the skin and palette pickers).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon.Gallery;

namespace DevExpress.XtraBars.Ribbon
{
    public class GalleryItem
    {
        public GalleryItem()
        {
        }

        public GalleryItem(string caption, object value)
        {
            Caption = caption;
            Value = value;
        }

        public string Caption { get; set; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool Checked { get; set; }
    }

    public class GalleryItemCollection : Collection<GalleryItem>
    {
        public void AddRange(GalleryItem[] items)
        {
            foreach (GalleryItem item in items)
            {
                Add(item);
            }
        }
    }

    public class GalleryItemGroup
    {
        public string Caption { get; set; }
        public bool Visible { get; set; } = true;
        public GalleryItemCollection Items { get; } = new GalleryItemCollection();
    }

    public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
    {
    }

    public class GalleryItemClickEventArgs : EventArgs
    {
        public GalleryItemClickEventArgs(GalleryItem item)
        {
            Item = item;
        }

        public GalleryItem Item { get; }
    }

    public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);

    public class GalleryControl : Control
    {
        public GalleryControlGallery Gallery { get; } = new GalleryControlGallery();
    }

    public class GalleryDropDown : Component
    {
        public InDropDownGallery Gallery { get; } = new InDropDownGallery();
        public BarManager Manager { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
    public class BaseGallery
    {
        public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();

        public event GalleryItemClickEventHandler ItemClick;

        public List<GalleryItem> GetAllItems()
        {
            return Groups.SelectMany(g => g.Items).ToList();
        }

        public void PerformItemClick(GalleryItem item)
        {
            ItemClick?.Invoke(this, new GalleryItemClickEventArgs(item));
        }

        // Menu items for the shown groups: a disabled caption line per group, then its shown items.
        internal void FillMenu(ToolStripItemCollection target)
        {
            target.Clear();
            foreach (GalleryItemGroup group in Groups.Where(g => g.Visible))
            {
                if (!string.IsNullOrEmpty(group.Caption))
                {
                    target.Add(new ToolStripMenuItem(group.Caption) { Enabled = false });
                }
                foreach (GalleryItem item in group.Items.Where(i => i.Visible))
                {
                    var menuItem = new ToolStripMenuItem(item.Caption) { Enabled = item.Enabled, Checked = item.Checked };
                    GalleryItem clicked = item;
                    menuItem.Click += (s, e) => PerformItemClick(clicked);
                    target.Add(menuItem);
                }
            }
        }
    }

    public class GalleryControlGallery : BaseGallery
    {
    }

    public class InDropDownGallery : BaseGallery
    {
    }
}
