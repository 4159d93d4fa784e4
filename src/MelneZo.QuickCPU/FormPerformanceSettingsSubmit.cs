using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Power;
using MelneZo.QuickCPU.Service;
using Processor.Management.Cpu;

namespace MelneZo.QuickCPU
{
    /// <summary>
    /// Confirms a performance preset: what it changes on this processor and whether the QuickCPU power plan is activated.
    /// Apply raises SetPerformanceSettingsEvent (PerformanceTypeEventArgs).
    /// </summary>
    internal class FormPerformanceSettingsSubmit : XtraForm
    {
        private readonly PerformanceSettingType _performanceType;
        private readonly CheckBox _activateQcPowerPlan;

        public event EventHandler SetPerformanceSettingsEvent;

        public FormPerformanceSettingsSubmit(PerformanceSettingType performanceType, CpuVendor vendor, bool isHwpEnabled, bool isHwpSupported,
                                             bool isVirtualMachinePlatformEnabled, bool isHybridCoreCpuPlatform)
        {
            _performanceType = performanceType;
            Text = "Performance Profile";
            ClientSize = new Size(440, 220);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            string details = string.Format("Apply the {0} performance profile to the active power plan.", GetProfileName(performanceType));
            if (vendor == CpuVendor.Intel && isHwpSupported)
            {
                details += isHwpEnabled ? "\nSpeed Shift (HWP) is enabled: its performance range and preference are set too."
                                        : "\nSpeed Shift (HWP) is supported but disabled: it is enabled first.";
            }
            if (isHybridCoreCpuPlatform)
            {
                details += "\nThe processor has performance and efficient cores: both get the profile.";
            }
            if (isVirtualMachinePlatformEnabled)
            {
                details += "\nThe Virtual Machine Platform is enabled: Windows may limit the settings that apply.";
            }
            Label detailsLabel = new Label { Name = "lblDetails", Text = details, Dock = DockStyle.Fill, Padding = new Padding(12) };
            _activateQcPowerPlan = new CheckBox
            {
                Name = "chkActivateQcPowerPlan",
                Text = "Activate the QuickCPU power plan",
                Dock = DockStyle.Bottom,
                Padding = new Padding(12, 0, 0, 0),
                Checked = new AppSettingsManager().PerformanceProfileTypeConfigureQcPlanOnApply
            };
            FlowLayoutPanel buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button applyButton = new Button { Name = "btnApply", Text = "Apply", DialogResult = DialogResult.OK };
            applyButton.Click += applyButton_Click;
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Controls.Add(applyButton);
            Controls.Add(detailsLabel);
            Controls.Add(_activateQcPowerPlan);
            Controls.Add(buttonPanel);
            AcceptButton = applyButton;
            CancelButton = cancelButton;
        }

        private static string GetProfileName(PerformanceSettingType performanceType)
        {
            switch (performanceType)
            {
                case PerformanceSettingType.Maximum:
                    return "maximum";
                case PerformanceSettingType.Auto:
                    return "balanced";
                default:
                    return "minimum";
            }
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            SetPerformanceSettingsEvent?.Invoke(this, new PerformanceTypeEventArgs(_performanceType, _activateQcPowerPlan.Checked));
        }
    }
}
