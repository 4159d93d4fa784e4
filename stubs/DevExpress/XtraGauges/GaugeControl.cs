// Stand-in for DevExpress WinForms: the gauge control, which paints its gauges side by side.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGauges.Base;

namespace DevExpress.XtraGauges.Base
{
    public interface IGauge
    {
        string Name { get; set; }

        void Paint(Graphics graphics, Rectangle bounds, Font font);
    }
}

namespace DevExpress.XtraGauges.Win.Base
{
    // A gauge of a GaugeControl; it asks its control to repaint when its value changes.
    public abstract class BaseGaugeWin : Component, IGauge, ISupportInitialize
    {
        public string Name { get; set; }

        internal Control Owner { get; set; }

        public abstract void Paint(Graphics graphics, Rectangle bounds, Font font);

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected void Changed()
        {
            DevExpress.XtraGrid.BoundData.Post(Owner, () => Owner.Invalidate());
        }
    }
}

namespace DevExpress.XtraGauges.Win
{
    public class GaugeCollection : Collection<IGauge>
    {
        private readonly GaugeControl _owner;

        internal GaugeCollection(GaugeControl owner)
        {
            _owner = owner;
        }

        public void AddRange(IGauge[] gauges)
        {
            foreach (IGauge gauge in gauges)
            {
                Add(gauge);
            }
        }

        protected override void InsertItem(int index, IGauge item)
        {
            if (item is Base.BaseGaugeWin gauge)
            {
                gauge.Owner = _owner;
            }
            base.InsertItem(index, item);
            _owner.Invalidate();
        }
    }

    public class GaugeControl : Control, ISupportInitialize
    {
        public GaugeControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            Gauges = new GaugeCollection(this);
        }

        public GaugeCollection Gauges { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Gauges.Count == 0)
            {
                return;
            }
            int width = ClientSize.Width / Gauges.Count;
            for (int i = 0; i < Gauges.Count; i++)
            {
                Gauges[i].Paint(e.Graphics, new Rectangle(i * width, 0, width, ClientSize.Height), Font);
            }
        }
    }
}
