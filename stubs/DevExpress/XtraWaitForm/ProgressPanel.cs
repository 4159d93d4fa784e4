// Stand-in for DevExpress WinForms: a "working" panel with a caption, a description and a marquee bar.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    public class ProgressPanel : Panel
    {
        private readonly Label _caption = new Label { Dock = DockStyle.Top, Height = 18, Font = new Font(Control.DefaultFont, FontStyle.Bold) };
        private readonly Label _description = new Label { Dock = DockStyle.Top, Height = 16 };

        public ProgressPanel()
        {
            Controls.Add(new ProgressBar { Dock = DockStyle.Top, Height = 10, Style = ProgressBarStyle.Marquee });
            Controls.Add(_description);
            Controls.Add(_caption);
            Caption = "Please Wait";
            Description = "Loading ...";
        }

        public string Caption
        {
            get { return _caption.Text; }
            set { _caption.Text = value; }
        }

        public string Description
        {
            get { return _description.Text; }
            set { _description.Text = value; }
        }
    }
}
