using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service;

namespace MelneZo.QuickCPU.Controls
{
    /// <summary>
    /// The hybrid core policy of the active power plan: which cores Windows schedules long and short running threads on.
    /// </summary>
    public class UcPowerSettingsEx : XtraUserControl
    {
        private static readonly Guid SubgroupProcessor = new Guid("54533251-82be-4824-96c1-47b60b740d00");
        private static readonly Guid SchedulingPolicy = new Guid("93b8b6dc-0698-4d1c-9ee4-0644e900c85d");
        private static readonly Guid ShortSchedulingPolicy = new Guid("bae08b81-2d5e-4688-ad6a-13243356654b");
        private static readonly string[] PolicyNames =
        {
            "All processors", "Performance cores", "Prefer performance cores",
            "Efficient cores", "Prefer efficient cores", "Automatic"
        };

        private readonly ProcessorPowerManager _processorPowerManager = new ProcessorPowerManager();
        private readonly ComboBoxEdit comboSchedulingPolicy;
        private readonly ComboBoxEdit comboShortSchedulingPolicy;

        public UcPowerSettingsEx()
        {
            Size = new Size(360, 96);
            comboSchedulingPolicy = NewPolicyCombo("Long-running threads", 2);
            comboShortSchedulingPolicy = NewPolicyCombo("Short-running threads", 46);
        }

        /// <summary>Reads the policy of the active plan for the power state; false when the plan has no such settings.</summary>
        public bool InitializeControlFor(PowerStateType powerState)
        {
            return RefreshData(powerState);
        }

        public bool RefreshData(PowerStateType powerState)
        {
            int? policy = ReadSetting(SchedulingPolicy, powerState);
            int? shortPolicy = ReadSetting(ShortSchedulingPolicy, powerState);
            comboSchedulingPolicy.SelectedIndex = policy ?? -1;
            comboShortSchedulingPolicy.SelectedIndex = shortPolicy ?? -1;
            return policy.HasValue && shortPolicy.HasValue;
        }

        /// <summary>Writes the selected policies to the active plan for the power state.</summary>
        public void SaveSettings(PowerStateType powerState)
        {
            Guid scheme = _processorPowerManager.GetActivePowerSchemeId();
            if (comboSchedulingPolicy.SelectedIndex >= 0)
            {
                _processorPowerManager.SavePowerSettingValue(scheme, SubgroupProcessor, SchedulingPolicy, (uint)comboSchedulingPolicy.SelectedIndex, powerState);
            }
            if (comboShortSchedulingPolicy.SelectedIndex >= 0)
            {
                _processorPowerManager.SavePowerSettingValue(scheme, SubgroupProcessor, ShortSchedulingPolicy, (uint)comboShortSchedulingPolicy.SelectedIndex, powerState);
            }
        }

        private int? ReadSetting(Guid setting, PowerStateType powerState)
        {
            Guid scheme = _processorPowerManager.GetActivePowerSchemeId();
            var response = _processorPowerManager.GetSettingDataForPowerSchemeSubGroup(scheme, SubgroupProcessor, setting);
            if (!response.Success || response.SettingData == null)
            {
                return null;
            }
            long value = powerState == PowerStateType.DC ? response.SettingData.CurrentValueDc : response.SettingData.CurrentValueAc;
            return value >= 0 && value < PolicyNames.Length ? (int)value : (int?)null;
        }

        // A caption over its combo, as wide as the control.
        private ComboBoxEdit NewPolicyCombo(string caption, int top)
        {
            var label = new LabelControl { Text = caption, Location = new Point(4, top), Size = new Size(Width - 8, 18), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            var combo = new ComboBoxEdit { Location = new Point(4, top + 18), Size = new Size(Width - 8, 22), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            combo.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            combo.Properties.Items.AddRange(PolicyNames);
            Controls.Add(label);
            Controls.Add(combo);
            return combo;
        }
    }
}
