using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Settings;
using MelneZo.QuickCPU.Service;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// Edits the idle-state monitor: after how many idle seconds which power plan is activated.
    /// Apply raises ApplyIddleStateMonitorSettingsEvent with IddleStateMonitorEventArgs; the main window keeps the settings.
    /// </summary>
    public class FormIddleStateSettings : XtraForm
    {
        private readonly CheckBox checkEnabled = new CheckBox { Text = "Switch the power plan while the system is idle", Location = new Point(12, 12), Size = new Size(360, 22) };
        private readonly ComboBox comboPowerPlan = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "SchemeName", Location = new Point(160, 44), Size = new Size(212, 22) };
        private readonly NumericUpDown spinSeconds = new NumericUpDown { Minimum = 10, Maximum = 86400, Value = 300, Location = new Point(160, 76), Size = new Size(100, 22) };
        private readonly CheckBox checkLogging = new CheckBox { Text = "Log the power plan switches", Location = new Point(12, 108), Size = new Size(360, 22) };
        private readonly Label lblError = new Label { ForeColor = Color.Firebrick, Location = new Point(12, 136), Size = new Size(360, 20) };

        internal event EventHandler ApplyIddleStateMonitorSettingsEvent;

        public FormIddleStateSettings()
        {
            Text = "Idle-state power plan";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(384, 200);
            var btnApply = new Button { Text = "Apply", Location = new Point(206, 164), Size = new Size(80, 26) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(292, 164), Size = new Size(80, 26) };
            btnApply.Click += btnApply_Click;
            Controls.AddRange(new Control[]
            {
                checkEnabled, new Label { Text = "Power plan when idle", Location = new Point(12, 47), Size = new Size(145, 20) }, comboPowerPlan,
                new Label { Text = "Idle time (seconds)", Location = new Point(12, 79), Size = new Size(145, 20) }, spinSeconds,
                checkLogging, lblError, btnApply, btnCancel
            });
            AcceptButton = btnApply;
            CancelButton = btnCancel;
            LoadSettings();
        }

        private void LoadSettings()
        {
            var schemes = new ProcessorPowerManager().GetPowerPlanCollectionByCategory(PowerPlanCategoryType.All);
            if (schemes.Success && schemes.PowerSchemes != null)
            {
                comboPowerPlan.Items.AddRange(schemes.PowerSchemes.Cast<object>().ToArray());
            }
            var response = new ApplicationFeatureSettingService().GetIddleStateMonitorSettings();
            if (response.Success && response.Settings != null)
            {
                IddleStateMonitorSettings settings = response.Settings;
                checkEnabled.Checked = settings.IddleStateMonitorEnabled;
                checkLogging.Checked = settings.EnableLogging;
                if (settings.IddleStatePowerPlanSwitchSeconds.HasValue)
                {
                    spinSeconds.Value = Math.Max(spinSeconds.Minimum, Math.Min(spinSeconds.Maximum, settings.IddleStatePowerPlanSwitchSeconds.Value));
                }
                comboPowerPlan.SelectedItem = comboPowerPlan.Items.Cast<PowerScheme>().FirstOrDefault(s => s.SchemeGuid == settings.PowerPlanIdForIddleState);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            var scheme = comboPowerPlan.SelectedItem as PowerScheme;
            var settings = new IddleStateMonitorSettings(checkEnabled.Checked, (int)spinSeconds.Value, scheme?.SchemeGuid, checkLogging.Checked);
            if (!settings.IsValid())
            {
                lblError.Text = "Choose the power plan to use while the system is idle.";
                return;
            }
            ApplyIddleStateMonitorSettingsEvent?.Invoke(this, new IddleStateMonitorEventArgs(settings));
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
