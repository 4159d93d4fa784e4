// Stand-in for DevExpress WinForms: a digital gauge that shows its text, and a state indicator that shows its state as a coloured lamp.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Win.Base;

namespace DevExpress.XtraGauges.Core.Model
{
    public interface IIndicatorState
    {
        string Name { get; }
        Color Color { get; }
    }

    public class IndicatorState : IIndicatorState
    {
        public IndicatorState(string name, Color color)
        {
            Name = name;
            Color = color;
        }

        public string Name { get; set; }
        public Color Color { get; set; }
    }
}

namespace DevExpress.XtraGauges.Core.Base
{
    internal static class Lamp
    {
        // A filled round lamp with the state's name under it.
        public static void Paint(Graphics graphics, Rectangle bounds, Font font, Color color, string name)
        {
            int size = Math.Max(4, Math.Min(bounds.Width, bounds.Height - font.Height) - 8);
            var lamp = new Rectangle(bounds.X + (bounds.Width - size) / 2, bounds.Y + 4, size, size);
            using (var brush = new SolidBrush(color))
            {
                graphics.FillEllipse(brush, lamp);
            }
            graphics.DrawEllipse(Pens.DimGray, lamp);
            if (!string.IsNullOrEmpty(name))
            {
                using (var format = new StringFormat { Alignment = StringAlignment.Center })
                {
                    graphics.DrawString(name, font, Brushes.Black, new RectangleF(bounds.X, lamp.Bottom + 2, bounds.Width, font.Height + 2), format);
                }
            }
        }
    }
}

namespace DevExpress.XtraGauges.Win.Gauges.Digital
{
    public class DigitalGauge : BaseGaugeWin
    {
        private string _text = string.Empty;

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                Changed();
            }
        }

        public override void Paint(Graphics graphics, Rectangle bounds, Font font)
        {
            graphics.FillRectangle(Brushes.Black, bounds);
            float size = Math.Max(6, Math.Min(bounds.Height * 0.6f, bounds.Width / (float)Math.Max(2, _text.Length)));
            using (var digits = new Font(FontFamily.GenericMonospace, size, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            {
                graphics.DrawString(_text, digits, Brushes.LimeGreen, bounds, format);
            }
        }
    }
}

namespace DevExpress.XtraGauges.Win.Gauges.State
{
    public class StateIndicatorComponent : Component, ISupportInitialize
    {
        private int _stateIndex;

        public string Name { get; set; }
        public IndicatorStateCollection States { get; } = new IndicatorStateCollection();

        public int StateIndex
        {
            get { return _stateIndex; }
            set
            {
                _stateIndex = value;
                Gauge?.Refresh();
            }
        }

        internal StateIndicatorGauge Gauge { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class IndicatorStateCollection : Collection<IIndicatorState>
    {
        public void AddRange(IIndicatorState[] states)
        {
            foreach (IIndicatorState state in states)
            {
                Add(state);
            }
        }
    }

    public class StateIndicatorComponentCollection : Collection<StateIndicatorComponent>
    {
        private readonly StateIndicatorGauge _gauge;

        internal StateIndicatorComponentCollection(StateIndicatorGauge gauge)
        {
            _gauge = gauge;
        }

        public void AddRange(StateIndicatorComponent[] indicators)
        {
            foreach (StateIndicatorComponent indicator in indicators)
            {
                Add(indicator);
            }
        }

        protected override void InsertItem(int index, StateIndicatorComponent item)
        {
            item.Gauge = _gauge;
            base.InsertItem(index, item);
        }
    }

    // Each indicator is a lamp in the colour of its current state (grey when it has no such state), with the state's name under it.
    public class StateIndicatorGauge : BaseGaugeWin
    {
        public StateIndicatorGauge()
        {
            Indicators = new StateIndicatorComponentCollection(this);
        }

        public StateIndicatorComponentCollection Indicators { get; }

        internal void Refresh()
        {
            Changed();
        }

        public override void Paint(Graphics graphics, Rectangle bounds, Font font)
        {
            if (Indicators.Count == 0)
            {
                return;
            }
            int width = bounds.Width / Indicators.Count;
            for (int i = 0; i < Indicators.Count; i++)
            {
                StateIndicatorComponent indicator = Indicators[i];
                int state = indicator.StateIndex;
                IIndicatorState current = state >= 0 && state < indicator.States.Count ? indicator.States[state] : null;
                Lamp.Paint(graphics, new Rectangle(bounds.X + i * width, bounds.Y, width, bounds.Height), font, current?.Color ?? Color.Gray, current?.Name);
            }
        }
    }
}
