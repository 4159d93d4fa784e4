// Stand-in for DevExpress WinForms: applies an AppearanceObject's set values to a WinForms control.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    internal static class EditorAppearance
    {
        private static ToolTip _toolTip;

        public static void Apply(Control control, AppearanceObject appearance)
        {
            if (control == null || appearance == null)
            {
                return;
            }
            Font font = appearance.GetFont(control.Font);
            if (font != null && font != control.Font)
            {
                control.Font = font;
            }
            if (appearance.ForeColor != Color.Empty)
            {
                control.ForeColor = appearance.ForeColor;
            }
            if (appearance.BackColor != Color.Empty)
            {
                control.BackColor = appearance.BackColor;
            }
        }

        public static ContentAlignment ToContentAlignment(HorzAlignment horz, VertAlignment vert)
        {
            int column = horz == HorzAlignment.Center ? 1 : horz == HorzAlignment.Far ? 2 : 0;
            int row = vert == VertAlignment.Center ? 1 : vert == VertAlignment.Bottom ? 2 : 0;
            return (ContentAlignment)(1 << (row * 4 + column));
        }

        public static void SetToolTip(Control control, string text)
        {
            if (_toolTip == null)
            {
                _toolTip = new ToolTip();
            }
            _toolTip.SetToolTip(control, text ?? string.Empty);
        }
    }
}
