using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// Asks before the default power plans are restored; OK restores them.
    /// </summary>
    public class FormRestorePowerSchemesSubmit : XtraForm
    {
        public FormRestorePowerSchemesSubmit()
        {
            Text = "Restore default power plans";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(384, 120);
            var message = new Label
            {
                Text = "Windows' default power plans (Balanced, High performance, Power saver) will be restored and the plans you created removed. Continue?",
                Location = new Point(12, 12),
                Size = new Size(360, 60)
            };
            var btnOk = new Button { Text = "Restore", DialogResult = DialogResult.OK, Location = new Point(206, 84), Size = new Size(80, 26) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(292, 84), Size = new Size(80, 26) };
            Controls.AddRange(new Control[] { message, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }
    }
}
