// Stand-in for DevExpress WinForms: label and hyperlink label built on the WinForms Label.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        private string _toolTip;

        public LabelControl()
        {
            AutoSize = true;
            Appearance = CreateAppearance();
        }

        public AppearanceObject Appearance { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public IStyleController StyleController { get; set; }
        public new BorderStyles BorderStyle { get; set; }
        public SuperToolTip SuperTip { get; set; }

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                EditorAppearance.SetToolTip(this, value);
            }
        }

        protected virtual AppearanceObject CreateAppearance()
        {
            return new AppearanceObject();
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            EditorAppearance.Apply(this, Appearance);
            if (Appearance.Options.UseTextOptions)
            {
                TextAlign = EditorAppearance.ToContentAlignment(Appearance.TextOptions.HAlignment, Appearance.TextOptions.VAlignment);
            }
        }
    }

    public class HyperlinkAppearanceObject : AppearanceObject
    {
        private Color _linkColor;

        internal Action Changed;

        public Color LinkColor
        {
            get { return _linkColor; }
            set
            {
                _linkColor = value;
                Changed?.Invoke();
            }
        }
    }

    public class HyperlinkLabelControl : LabelControl
    {
        private Color _normalColor;

        public HyperlinkLabelControl()
        {
            Cursor = Cursors.Hand;
            ForeColor = Color.RoyalBlue;
            Appearance.Changed = () => ForeColor = Appearance.LinkColor;
        }

        public new HyperlinkAppearanceObject Appearance => (HyperlinkAppearanceObject)base.Appearance;
        public AppearanceObject AppearanceHovered { get; } = new AppearanceObject();

        public event HyperlinkClickEventHandler HyperlinkClick;

        protected override AppearanceObject CreateAppearance()
        {
            return new HyperlinkAppearanceObject();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _normalColor = ForeColor;
            if (Enabled && AppearanceHovered.ForeColor != Color.Empty)
            {
                ForeColor = AppearanceHovered.ForeColor;
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (_normalColor != Color.Empty)
            {
                ForeColor = _normalColor;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (Enabled)
            {
                HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Text = Text, Link = Text });
            }
        }
    }
}
