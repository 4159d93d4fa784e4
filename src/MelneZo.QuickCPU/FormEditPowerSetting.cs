using DevExpress.XtraEditors;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelneZo.QuickCPU
{
    /// <summary>
    /// Dialog that edits the AC (plugged in) and DC (on battery) value of one setting of a power scheme
    /// and saves them through the power manager.
    /// </summary>
    public class FormEditPowerSetting : XtraForm
    {
        private readonly PowerScheme _scheme;
        private readonly PowerSetting _setting;
        private readonly ProcessorPowerManager _processorPowerManager = new ProcessorPowerManager();
        private readonly ILogger _logger = new Logger();

        private NumericUpDown spinValueAc;
        private NumericUpDown spinValueDc;
        private SimpleButton btnSave;
        private SimpleButton btnCancel;
        private LabelControl lblSettingName;
        private LabelControl lblDescription;

        public FormEditPowerSetting(PowerScheme scheme, PowerSetting setting)
        {
            _scheme = scheme;
            _setting = setting;
            InitializeComponent();
            lblSettingName.Text = string.Format("{0} ({1})", setting.SettingName, scheme.SchemeName);
            lblDescription.Text = setting.SettingDescription;
            if (setting.MaxValue > setting.MinValue)
            {
                spinValueAc.Minimum = spinValueDc.Minimum = setting.MinValue;
                spinValueAc.Maximum = spinValueDc.Maximum = setting.MaxValue;
            }
            spinValueAc.Value = Math.Min(spinValueAc.Maximum, Math.Max(spinValueAc.Minimum, setting.CurrentValueAc));
            spinValueDc.Value = Math.Min(spinValueDc.Maximum, Math.Max(spinValueDc.Minimum, setting.CurrentValueDc));
        }

        /// <summary>
        /// Writes both values to the scheme; true when both were saved.
        /// </summary>
        internal bool SaveValues(uint valueAc, uint valueDc)
        {
            try
            {
                MelneZo.CommonTypes.Response ac = _processorPowerManager.SavePowerSettingValue(_scheme.SchemeGuid, _setting.SubGroupId, _setting.PowerSettingId, valueAc, PowerStateType.AC);
                MelneZo.CommonTypes.Response dc = _processorPowerManager.SavePowerSettingValue(_scheme.SchemeGuid, _setting.SubGroupId, _setting.PowerSettingId, valueDc, PowerStateType.DC);

                if (!ac.Success || !dc.Success)
                {
                    _logger.Error("Power setting could not be saved.", ac.Success ? dc.Message : ac.Message, ac.Success ? dc.StackTrace : ac.StackTrace);
                    return false;
                }

                _setting.CurrentValueAc = valueAc;
                _setting.CurrentValueDc = valueDc;
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("Power setting could not be saved.", ex);
                return false;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (SaveValues((uint)spinValueAc.Value, (uint)spinValueDc.Value))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                XtraMessageBox.Show("The setting could not be saved.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            lblSettingName = new LabelControl();
            lblDescription = new LabelControl();
            spinValueAc = new NumericUpDown();
            spinValueDc = new NumericUpDown();
            btnSave = new SimpleButton();
            btnCancel = new SimpleButton();
            LabelControl lblValueAc = new LabelControl();
            LabelControl lblValueDc = new LabelControl();
            SuspendLayout();

            lblSettingName.Location = new Point(12, 12);
            lblSettingName.Size = new Size(400, 18);
            lblSettingName.Font = new Font(Font, FontStyle.Bold);
            lblDescription.Location = new Point(12, 36);
            lblDescription.Size = new Size(400, 48);

            lblValueAc.Text = "Plugged in (AC):";
            lblValueAc.Location = new Point(12, 96);
            lblValueAc.AutoSize = true;
            spinValueAc.Maximum = uint.MaxValue;
            spinValueAc.Location = new Point(160, 94);
            spinValueAc.Size = new Size(120, 20);

            lblValueDc.Text = "On battery (DC):";
            lblValueDc.Location = new Point(12, 126);
            lblValueDc.AutoSize = true;
            spinValueDc.Maximum = uint.MaxValue;
            spinValueDc.Location = new Point(160, 124);
            spinValueDc.Size = new Size(120, 20);

            btnSave.Text = "Save";
            btnSave.Location = new Point(256, 164);
            btnSave.Size = new Size(75, 25);
            btnSave.Click += btnSave_Click;
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(337, 164);
            btnCancel.Size = new Size(75, 25);
            btnCancel.Click += btnCancel_Click;

            AcceptButton = btnSave;
            CancelButton = btnCancel;
            ClientSize = new Size(424, 200);
            Controls.AddRange(new Control[] { lblSettingName, lblDescription, lblValueAc, spinValueAc, lblValueDc, spinValueDc, btnSave, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Name = "FormEditPowerSetting";
            Text = "Edit Power Setting";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
