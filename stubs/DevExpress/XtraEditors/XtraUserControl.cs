// Stand-in for DevExpress WinForms: the base user control and form, and the base of painted editors.
using System.Windows.Forms;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    public class XtraForm : Form
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }

    public class BaseControl : Control
    {
        private string _toolTip;

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                EditorAppearance.SetToolTip(this, value);
            }
        }
    }

    // A style source for editors (a LayoutControl is one).
    public interface IStyleController
    {
    }
}
