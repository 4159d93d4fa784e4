// Stand-in for DevExpress WinForms: bar items as ToolStrip menu items (button, check, sub-menu, static text),
// their links in bars, sub-menus and popup menus, and the ItemClick event data.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarItemVisibility
    {
        Always,
        Never,
    }

    public enum BarItemPaintStyle
    {
        Standard,
        Caption,
        CaptionGlyph,
        CaptionInMenu,
    }

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class BarItemImageOptions
    {
        private readonly BarItem _owner;
        private Image _image;

        public BarItemImageOptions(BarItem owner)
        {
            _owner = owner;
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                _owner.Image = value;
            }
        }

        public Image LargeImage { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class BarItem : ToolStripMenuItem
    {
        private SuperToolTip _superTip;

        public BarItem()
        {
            ImageOptions = new BarItemImageOptions(this);
        }

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        public BarItemVisibility Visibility
        {
            get { return Available ? BarItemVisibility.Always : BarItemVisibility.Never; }
            set
            {
                Available = value == BarItemVisibility.Always;
                Owner?.PerformLayout();
            }
        }

        public int Id { get; set; }
        public BarItemImageOptions ImageOptions { get; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarManager Manager { get; internal set; }
        public string Hint { get; set; }

        // The place this item shows in; a ToolStrip item has one place.
        public BarItemLink Link { get; internal set; }

        public SuperToolTip SuperTip
        {
            get { return _superTip; }
            set
            {
                _superTip = value;
                ToolTipText = value?.ToString();
            }
        }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick(BarItemLink link)
        {
            OnItemClick(new ItemClickEventArgs(this, link ?? Link));
        }

        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
            Manager?.RaiseItemClick(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (!HasDropDownItems)
            {
                PerformClick(Link);
            }
        }

        internal virtual BarItemLink CreateLink()
        {
            return new BarItemLink(this);
        }
    }

    public class BarButtonItem : BarItem
    {
    }

    public class BarStaticItem : BarItem
    {
        public XtraEditors.Controls.BorderStyles Border { get; set; }
    }

    public class BarCheckItem : BarItem
    {
        public BarCheckItem()
        {
            CheckOnClick = true;
        }

        public new event ItemClickEventHandler CheckedChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            CheckedChanged?.Invoke(this, new ItemClickEventArgs(this, Link));
        }

        internal override BarItemLink CreateLink()
        {
            return new BarCheckItemLink(this);
        }
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            ItemLinks = new BarItemLinkCollection(DropDownItems, this);
            LinksPersistInfo = new LinksInfo(ItemLinks);
        }

        public BarItemLinkCollection ItemLinks { get; }
        public LinksInfo LinksPersistInfo { get; }

        public BarItemLink AddItem(BarItem item)
        {
            return ItemLinks.Add(item);
        }

        public void AddItems(BarItem[] items)
        {
            foreach (BarItem item in items)
            {
                ItemLinks.Add(item);
            }
        }
    }

    public class BarItemLink
    {
        public BarItemLink(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; set; }

        // The sub-menu item holding this link; null for a link on a bar or a popup menu.
        public BarItem OwnerItem { get; internal set; }
        public BarItemLinkCollection Links { get; internal set; }

        public string Caption => Item.Caption;
        public bool Visible => Item.Available;
    }

    public class BarCheckItemLink : BarItemLink
    {
        public BarCheckItemLink(BarCheckItem item)
            : base(item)
        {
        }

        public new BarCheckItem Item => (BarCheckItem)base.Item;
    }

    // Links in the order they show; the ToolStrip items (with a separator before each group) follow it.
    public class BarItemLinkCollection : Collection<BarItemLink>
    {
        private readonly ToolStripItemCollection _target;
        private readonly BarItem _ownerItem;

        public BarItemLinkCollection(ToolStripItemCollection target, BarItem ownerItem)
        {
            _target = target;
            _ownerItem = ownerItem;
        }

        public string OwnerName { get; internal set; }

        public BarItemLink Add(BarItem item)
        {
            return Add(item, false);
        }

        public BarItemLink Add(BarItem item, bool beginGroup)
        {
            BarItemLink link = item.CreateLink();
            link.BeginGroup = beginGroup;
            Add(link);
            return link;
        }

        public void Move(BarItemLink link, int index)
        {
            base.RemoveItem(IndexOf(link));
            base.InsertItem(Math.Min(index, Count), link);
            Rebuild();
        }

        protected override void InsertItem(int index, BarItemLink item)
        {
            item.Item.Link?.Links?.Remove(item.Item.Link);
            item.OwnerItem = _ownerItem;
            item.Links = this;
            item.Item.Link = item;
            base.InsertItem(index, item);
            Rebuild();
        }

        protected override void RemoveItem(int index)
        {
            BarItemLink link = this[index];
            base.RemoveItem(index);
            if (link.Item.Link == link)
            {
                link.Item.Link = null;
                _target.Remove(link.Item);
            }
            Rebuild();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Rebuild();
        }

        private void Rebuild()
        {
            _target.Clear();
            foreach (BarItemLink link in this)
            {
                if (link.BeginGroup && _target.Count > 0)
                {
                    _target.Add(new ToolStripSeparator());
                }
                _target.Add(link.Item);
            }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
            : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }
    }

    // The designer's way of filling a link collection.
    public class LinksInfo
    {
        private readonly BarItemLinkCollection _links;

        public LinksInfo(BarItemLinkCollection links)
        {
            _links = links;
        }

        public void AddRange(LinkPersistInfo[] infos)
        {
            foreach (LinkPersistInfo info in infos)
            {
                _links.Add(info.Item, info.BeginGroup);
            }
        }

        public void Add(LinkPersistInfo info)
        {
            _links.Add(info.Item, info.BeginGroup);
        }
    }
}
