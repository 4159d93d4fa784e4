using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Service.Message;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelneZo.QuickCPU
{
    /// <summary>
    /// Dialog that edits the automatic memory cleanup settings; Apply raises
    /// ApplyAutoCleanupMemorySettingsEvent with the chosen settings (MemoryAutoCleanupEventArgs).
    /// </summary>
    public class FormCleanMemorySettings : XtraForm
    {
        private static readonly MemoryAutoCleanupType[] _cleanupTypes =
        {
            MemoryAutoCleanupType.MemoryUsageCapacity, MemoryAutoCleanupType.TimeInterval, MemoryAutoCleanupType.Any
        };

        private CheckEdit checkEnabled;
        private CheckEdit checkWorkingSet;
        private CheckEdit checkSystemCache;
        private CheckEdit checkStandbyList;
        private ComboBoxEdit comboCleanupType;
        private NumericUpDown spinUsageAbove;
        private NumericUpDown spinTimeInterval;
        private SimpleButton btnApply;
        private SimpleButton btnCancel;

        public event EventHandler ApplyAutoCleanupMemorySettingsEvent;

        public FormCleanMemorySettings()
        {
            InitializeComponent();
            InitializeData();
        }

        internal MemoryCleanupSettings Settings
        {
            get
            {
                return new MemoryCleanupSettings(checkEnabled.Checked, checkWorkingSet.Checked, checkSystemCache.Checked, checkStandbyList.Checked,
                    _cleanupTypes[Math.Max(0, comboCleanupType.SelectedIndex)], (int)spinTimeInterval.Value, (int)spinUsageAbove.Value);
            }
        }

        private void InitializeData()
        {
            GetMemoryAutoCleanupSettingsResponse response = new ApplicationFeatureSettingService().GetMemoryAutoCleanupSettings();
            MemoryCleanupSettings settings = response.Success ? response.MemoryCleanupSettings : null;

            if (settings == null)
            {
                return;
            }

            if (!settings.IsValid())
            {
                settings.ResetAutoCleanupValuesToDefault();
            }

            checkEnabled.Checked = settings.MemoryAutoCleanupEnabled;
            checkWorkingSet.Checked = settings.MemoryAutoCleanupWorkingSet;
            checkSystemCache.Checked = settings.MemoryAutoCleanupSystemCache;
            checkStandbyList.Checked = settings.MemoryAutoCleanupStandbyList;
            comboCleanupType.SelectedIndex = Math.Max(0, Array.IndexOf(_cleanupTypes, settings.AutoCleanupType));
            spinUsageAbove.Value = Math.Min(spinUsageAbove.Maximum, Math.Max(spinUsageAbove.Minimum, settings.AutoCleanupAfterUsageIsAbove));
            spinTimeInterval.Value = Math.Min(spinTimeInterval.Maximum, Math.Max(spinTimeInterval.Minimum, settings.AutoCleanupAfterTimeInterval));
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            ApplyAutoCleanupMemorySettingsEvent?.Invoke(this, new MemoryAutoCleanupEventArgs(Settings));
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            checkEnabled = new CheckEdit();
            checkWorkingSet = new CheckEdit();
            checkSystemCache = new CheckEdit();
            checkStandbyList = new CheckEdit();
            comboCleanupType = new ComboBoxEdit();
            spinUsageAbove = new NumericUpDown();
            spinTimeInterval = new NumericUpDown();
            btnApply = new SimpleButton();
            btnCancel = new SimpleButton();
            LabelControl lblClean = new LabelControl();
            LabelControl lblWhen = new LabelControl();
            LabelControl lblUsageAbove = new LabelControl();
            LabelControl lblTimeInterval = new LabelControl();
            SuspendLayout();

            checkEnabled.Text = "Clean memory automatically";
            checkEnabled.Location = new Point(12, 12);
            checkEnabled.Size = new Size(300, 20);

            lblClean.Text = "Clean:";
            lblClean.Location = new Point(12, 42);
            lblClean.AutoSize = true;
            checkWorkingSet.Text = "Working sets of the processes";
            checkWorkingSet.Location = new Point(30, 62);
            checkWorkingSet.Size = new Size(280, 20);
            checkSystemCache.Text = "System file cache";
            checkSystemCache.Location = new Point(30, 86);
            checkSystemCache.Size = new Size(280, 20);
            checkStandbyList.Text = "Standby list";
            checkStandbyList.Location = new Point(30, 110);
            checkStandbyList.Size = new Size(280, 20);

            lblWhen.Text = "Clean when:";
            lblWhen.Location = new Point(12, 142);
            lblWhen.AutoSize = true;
            comboCleanupType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboCleanupType.Items.AddRange(new object[] { "Memory usage is above the limit", "The time interval has passed", "Either of both" });
            comboCleanupType.SelectedIndex = 0;
            comboCleanupType.Location = new Point(30, 162);
            comboCleanupType.Size = new Size(280, 21);

            lblUsageAbove.Text = "Memory usage above (%):";
            lblUsageAbove.Location = new Point(30, 196);
            lblUsageAbove.AutoSize = true;
            spinUsageAbove.Minimum = 1;
            spinUsageAbove.Maximum = 99;
            spinUsageAbove.Value = 60;
            spinUsageAbove.Location = new Point(230, 194);
            spinUsageAbove.Size = new Size(80, 20);

            lblTimeInterval.Text = "Time interval (minutes):";
            lblTimeInterval.Location = new Point(30, 226);
            lblTimeInterval.AutoSize = true;
            spinTimeInterval.Minimum = 1;
            spinTimeInterval.Maximum = 1440;
            spinTimeInterval.Value = 90;
            spinTimeInterval.Location = new Point(230, 224);
            spinTimeInterval.Size = new Size(80, 20);

            btnApply.Text = "Apply";
            btnApply.Location = new Point(154, 262);
            btnApply.Size = new Size(75, 25);
            btnApply.Click += btnApply_Click;
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(235, 262);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Click += btnCancel_Click;

            AcceptButton = btnApply;
            CancelButton = btnCancel;
            ClientSize = new Size(324, 300);
            Controls.AddRange(new Control[]
            {
                checkEnabled, lblClean, checkWorkingSet, checkSystemCache, checkStandbyList, lblWhen, comboCleanupType,
                lblUsageAbove, spinUsageAbove, lblTimeInterval, spinTimeInterval, btnApply, btnCancel
            });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Name = "FormCleanMemorySettings";
            Text = "Memory Auto Cleanup";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
