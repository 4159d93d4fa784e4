// Stand-in for DevExpress WinForms: a bordered panel, and a group panel with a caption bar.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public new BorderStyles BorderStyle { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            EditorAppearance.Apply(this, Appearance);
        }
    }

    public class GroupControl : PanelControl
    {
        private const int CaptionHeight = 20;

        public GroupControl()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            Padding = new System.Windows.Forms.Padding(2, CaptionHeight + 2, 2, 2);
        }

        public bool ShowCaption { get; set; } = true;

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var caption = new Rectangle(0, 0, Width, CaptionHeight);
            e.Graphics.FillRectangle(SystemBrushes.Control, caption);
            if (ShowCaption)
            {
                TextRenderer.DrawText(e.Graphics, Text, new Font(Font, FontStyle.Bold), Rectangle.Inflate(caption, -4, 0), ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }
    }
}
