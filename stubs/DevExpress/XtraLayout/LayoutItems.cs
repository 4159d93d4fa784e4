// Stand-in for DevExpress WinForms: layout items (control items, groups, empty space, splitters) placed at
// the location and size a designer gives them.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;
using Padding = DevExpress.XtraLayout.Utils.Padding;

namespace DevExpress.XtraLayout
{
    public enum SizeConstraintsType
    {
        Default,
        Custom,
    }

    public abstract class BaseLayoutItem : System.ComponentModel.Component, System.ComponentModel.ISupportInitialize
    {
        private LayoutVisibility _visibility;

        public string Name { get; set; }
        public string Text { get; set; }
        public bool TextVisible { get; set; } = true;
        public Size TextSize { get; set; }
        private Point _location;

        public virtual Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Padding Padding { get; set; } = new Padding(2);
        public bool AllowHotTrack { get; set; }
        public VertAlignment ContentVertAlignment { get; set; }
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();
        public LayoutControlGroup Parent { get; internal set; }

        public LayoutVisibility Visibility
        {
            get { return _visibility; }
            set
            {
                _visibility = value;
                Owner?.PerformLayout();
            }
        }

        public int Width => Size.Width;
        public int Height => Size.Height;

        public virtual LayoutControl Owner => Parent?.Owner;

        // Where the item was last placed on its layout control.
        internal Rectangle ViewBounds { get; set; }

        internal void SetBoundsCore(Point location, Size size)
        {
            _location = location;
            Size = size;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        // Moves this item next to another item of the same group, shifting the items it passes.
        public void Move(BaseLayoutItem target, InsertType insertType)
        {
            LayoutControlGroup group = target?.Parent;
            if (group == null || target == this)
            {
                return;
            }
            if (Parent != group)
            {
                Parent?.Items.Remove(this);
                group.Items.Add(this);
            }
            bool vertical = insertType == InsertType.Top || insertType == InsertType.Bottom;
            int extent = vertical ? Height : Width;
            int oldStart = vertical ? Location.Y : Location.X;
            foreach (BaseLayoutItem other in group.Items.Where(i => i != this))
            {
                if ((vertical ? other.Location.Y : other.Location.X) > oldStart)
                {
                    other.SetBoundsCore(vertical ? new Point(other.Location.X, other.Location.Y - extent) : new Point(other.Location.X - extent, other.Location.Y), other.Size);
                }
            }
            int start = insertType == InsertType.Bottom ? target.Location.Y + target.Height
                : insertType == InsertType.Right ? target.Location.X + target.Width
                : vertical ? target.Location.Y : target.Location.X;
            foreach (BaseLayoutItem other in group.Items.Where(i => i != this))
            {
                if ((vertical ? other.Location.Y : other.Location.X) >= start)
                {
                    other.SetBoundsCore(vertical ? new Point(other.Location.X, other.Location.Y + extent) : new Point(other.Location.X + extent, other.Location.Y), other.Size);
                }
            }
            SetBoundsCore(vertical ? new Point(target.Location.X, start) : new Point(start, target.Location.Y), Size);
            Owner?.PerformLayout();
        }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
        public EmptySpaceItem()
        {
            TextVisible = false;
        }
    }

    public class SplitterItem : BaseLayoutItem
    {
        public DefaultBoolean ShowSplitGlyph { get; set; }

        // A splitter lying across its group moves up and down, otherwise left and right.
        internal bool IsHorizontal => Width >= Height;

        // Moving a placed splitter resizes the items that touch it.
        public override Point Location
        {
            get { return base.Location; }
            set
            {
                Point old = base.Location;
                base.Location = value;
                if (Parent == null || Size.IsEmpty || old == value)
                {
                    return;
                }
                int delta = IsHorizontal ? value.Y - old.Y : value.X - old.X;
                foreach (BaseLayoutItem other in Parent.Items.Where(i => i != this))
                {
                    int otherStart = IsHorizontal ? other.Location.Y : other.Location.X;
                    int otherEnd = otherStart + (IsHorizontal ? other.Height : other.Width);
                    int oldStart = IsHorizontal ? old.Y : old.X;
                    int oldEnd = oldStart + (IsHorizontal ? Height : Width);
                    if (otherEnd == oldStart)
                    {
                        other.SetBoundsCore(other.Location, IsHorizontal ? new Size(other.Width, other.Height + delta) : new Size(other.Width + delta, other.Height));
                    }
                    else if (otherStart == oldEnd)
                    {
                        other.SetBoundsCore(IsHorizontal ? new Point(other.Location.X, other.Location.Y + delta) : new Point(other.Location.X + delta, other.Location.Y),
                            IsHorizontal ? new Size(other.Width, other.Height - delta) : new Size(other.Width - delta, other.Height));
                    }
                }
                Owner?.PerformLayout();
            }
        }

        public event EventHandler<EventArgs> PositionChanged;

        internal void RaisePositionChanged()
        {
            PositionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class LayoutItemCollection : Collection<BaseLayoutItem>
    {
        private readonly LayoutControlGroup _owner;

        public LayoutItemCollection(LayoutControlGroup owner)
        {
            _owner = owner;
        }

        public void AddRange(BaseLayoutItem[] items)
        {
            foreach (BaseLayoutItem item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, BaseLayoutItem item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        internal LayoutControl RootOwner;

        public LayoutControlGroup()
        {
            Items = new LayoutItemCollection(this);
        }

        public LayoutItemCollection Items { get; }
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }

        public override LayoutControl Owner => RootOwner ?? base.Owner;
    }
}
