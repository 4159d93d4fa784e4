// Stand-in for the hardware library (Processor.Management): Windows power schemes and power modes of the simulated machine, kept by PowerSchemeStore.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MelneZo.CommonTypes;
using Processor.Management.Cpu;
using Processor.Management.Power.Model;
using Processor.Management.Power.Service.Message;
using Processor.Management.Simulation;

namespace Processor.Management.Power.Service
{
    public class ProcessorPowerManager
    {
        private static readonly Guid ProcessorSubGroupId = new Guid("54533251-82be-4824-96c1-47b60b740d00");
        private static readonly Guid TimeCheckIntervalId = new Guid("4d2b0152-7d5c-498b-88e2-34345392a2c5");
        private static readonly Guid MaximumStateId = new Guid("bc5038f7-23e0-4960-96da-33abaf5935ec");
        private static readonly Guid BoostModeId = new Guid("be337238-0d82-4146-a960-4f3749d470c7");
        private const string PowerSupplyFolder = "/sys/class/power_supply";

        private static readonly Dictionary<ProcessorPowerPolicySetting, Guid> policySettings = new Dictionary<ProcessorPowerPolicySetting, Guid>
        {
            { ProcessorPowerPolicySetting.PerformanceCoreParkingMinCores, new Guid("0cc5b647-c1df-4637-891a-dec35c318583") },
            { ProcessorPowerPolicySetting.PerformanceCoreParkingMaxCores, new Guid("ea062031-0e34-4ff1-9b6d-eb1059334028") },
            { ProcessorPowerPolicySetting.MinimumProcessorStateFrequencyScaling, new Guid("893dee8e-2bef-41e0-89c6-b55d0929964c") },
            { ProcessorPowerPolicySetting.ProcessorMaximumPerformanceState, MaximumStateId },
            { ProcessorPowerPolicySetting.ProcessorTurboBoost, new Guid("45bcc044-d885-43e2-8605-ee0ec6e96b59") },
            { ProcessorPowerPolicySetting.ProcessorIdleDemoteThreshold, new Guid("4b92d758-5a24-4851-a470-815d78aee119") },
            { ProcessorPowerPolicySetting.ProcessorIdlePromoteThreshold, new Guid("7b224883-b3cc-4d79-819f-8374152cbe7c") },
            { ProcessorPowerPolicySetting.ProcessorEnergyPerformancePreference, new Guid("36687f9e-e3a5-4dbf-b1dc-15eb381c6863") },
            { ProcessorPowerPolicySetting.ProcessorPerformanceIncreaseThreshold, new Guid("06cadf0e-64ed-448a-8927-ce7bf90eb35d") },
            { ProcessorPowerPolicySetting.ProcessorPerformanceIncreasePolicy, new Guid("465e1f50-b610-473a-ab58-00d1077dc418") },
        };

        private static readonly Dictionary<PowerSettingType, Guid> typeSettings = new Dictionary<PowerSettingType, Guid>
        {
            { PowerSettingType.SchemeDisplayBrightness, new Guid("aded5e82-b909-4619-9949-f5d71dac0bcb") },
            { PowerSettingType.SchemeFanCoolingMode, new Guid("94d3a615-a899-4ac5-ae2b-e4d8f634367f") },
            { PowerSettingType.SchemePerformanceProfile, new Guid("7f2f5cfa-f10c-4823-b5e1-e93ae85f46b5") },
            { PowerSettingType.PerformanceCoreParkingMinimumCoreCountPercent, policySettings[ProcessorPowerPolicySetting.PerformanceCoreParkingMinCores] },
            { PowerSettingType.ProcessorPerformanceBoostMode, BoostModeId },
            { PowerSettingType.ProcessorPerformanceIncreasePolicy, policySettings[ProcessorPowerPolicySetting.ProcessorPerformanceIncreasePolicy] },
            { PowerSettingType.ProcessorPerformanceIncreaseThreshold, policySettings[ProcessorPowerPolicySetting.ProcessorPerformanceIncreaseThreshold] },
            { PowerSettingType.ProcessorPerformanceDecreasePolicy, new Guid("40fbefc7-2e9d-4d25-a185-0cfd8574bac6") },
            { PowerSettingType.ProcessorPerformanceDecreaseThreshold, new Guid("12a0ab44-fe28-4fa9-b3bd-4b64f44960a6") },
            { PowerSettingType.PowerProcessorPerformanceEnergyPreference, policySettings[ProcessorPowerPolicySetting.ProcessorEnergyPerformancePreference] },
        };

        private static readonly List<PowerMode> powerModes = new List<PowerMode>
        {
            new PowerMode(new Guid("961cc777-2547-4f9d-8174-7d86181b8a7a"), "Best power efficiency"),
            new PowerMode(Guid.Empty, "Balanced"),
            new PowerMode(new Guid("3af9b8d9-7c97-431d-ad78-34a8bfea439f"), "Better performance"),
            new PowerMode(new Guid("ded574b5-45a0-4f42-8737-46345c09c238"), "Best performance"),
        };

        public Guid GetActivePowerSchemeId()
        {
            return PowerSchemeStore.Read(store => store.Active);
        }

        public GetAllPowerSchemesResponse GetAllPowerSchemes()
        {
            return GetPowerPlanCollectionByCategory(PowerPlanCategoryType.All);
        }

        public GetAllPowerSchemesResponse GetSystemDefaultPowerSchemes()
        {
            HashSet<Guid> defaults = new HashSet<Guid>(PowerSchemeStore.Defaults.Schemes.Select(s => s.Id));
            return PowerSchemeStore.Read(store => new GetAllPowerSchemesResponse
            {
                Success = true,
                PowerSchemes = store.Schemes.Where(s => defaults.Contains(s.Id)).Select(s => ToPowerScheme(store, s)).ToList(),
            });
        }

        public GetAllPowerSchemesResponse GetPowerPlanCollectionByCategory(PowerPlanCategoryType category)
        {
            return PowerSchemeStore.Read(store => new GetAllPowerSchemesResponse
            {
                Success = true,
                PowerSchemes = store.Schemes
                    .Where(s => category.HasFlag(s.Visible ? PowerPlanCategoryType.VisiblePowerPlans : PowerPlanCategoryType.HiddenPowerPlans))
                    .Select(s => ToPowerScheme(store, s))
                    .ToList(),
            });
        }

        public GetPowerSchemeResponse GetPowerSchemeById(Guid schemeId)
        {
            return PowerSchemeStore.Read(store =>
            {
                StoredScheme scheme = store.Find(schemeId);
                return scheme == null
                    ? new GetPowerSchemeResponse { Success = false, Message = "No power scheme " + schemeId }
                    : new GetPowerSchemeResponse { Success = true, Scheme = ToPowerScheme(store, scheme) };
            });
        }

        public PowerResponse SetActivePowerScheme(Guid schemeId)
        {
            bool done = SetActiveSchemeG(schemeId);
            return new PowerResponse { Success = done, Message = done ? null : "No power scheme " + schemeId };
        }

        public bool SetActiveSchemeG(Guid schemeId)
        {
            return PowerSchemeStore.Change(store =>
            {
                if (store.Find(schemeId) == null)
                {
                    return false;
                }
                store.Active = schemeId;
                ApplyToProcessor(store);
                return true;
            });
        }

        public bool DeleteScheme(Guid schemeId)
        {
            // As in Windows, the active scheme cannot be deleted.
            return PowerSchemeStore.Change(store => schemeId != store.Active && store.Schemes.RemoveAll(s => s.Id == schemeId) > 0);
        }

        public bool RestoreDefaultPowerSchemes()
        {
            return PowerSchemeStore.Change(store =>
            {
                PowerSchemeStore defaults = PowerSchemeStore.Defaults;
                store.Schemes = defaults.Schemes;
                store.Active = defaults.Active;
                store.Mode = defaults.Mode;
                ApplyToProcessor(store);
                return true;
            });
        }

        public Response SetPowerDomainItemName(PowerDomainItemType itemType, Guid schemeId, string name)
        {
            return ChangeScheme(schemeId, (store, scheme) => scheme.Name = name);
        }

        public Response SetPowerDomainItemDescription(PowerDomainItemType itemType, Guid schemeId, string description)
        {
            return ChangeScheme(schemeId, (store, scheme) => scheme.Description = description);
        }

        // Writes one scheme in the export format.
        internal Response ExportPowerScheme(Guid schemeId, string filePath)
        {
            return PowerSchemeStore.Read(store =>
            {
                StoredScheme scheme = store.Find(schemeId);
                if (scheme == null)
                {
                    return new Response { Success = false, Message = "No power scheme " + schemeId };
                }
                File.WriteAllLines(filePath, store.Format(false, new[] { scheme }));
                return new Response { Success = true };
            });
        }

        // Adds the scheme of an exported file under a new id; Guid.Empty if the file holds none.
        public Guid ImportPowerSchemeFromFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return Guid.Empty;
            }
            StoredScheme imported = PowerSchemeStore.Parse(File.ReadAllLines(filePath)).Schemes.FirstOrDefault();
            if (imported == null)
            {
                return Guid.Empty;
            }
            imported.Id = Guid.NewGuid();
            return PowerSchemeStore.Change(store =>
            {
                store.Schemes.Add(imported);
                return imported.Id;
            });
        }

        public GetListOfSettingsForPowerSchemeResponse GetListOfSettingsForPowerScheme(Guid schemeId)
        {
            return PowerSchemeStore.Read(store =>
            {
                StoredScheme scheme = store.Find(schemeId);
                if (scheme == null)
                {
                    return new GetListOfSettingsForPowerSchemeResponse { Success = false, Message = "No power scheme " + schemeId };
                }
                List<PowerSetting> settings = PowerSchemeStore.Catalog.Where(d => scheme.Values.ContainsKey(d.Id)).Select(d => ToPowerSetting(d, scheme.Values[d.Id])).ToList();
                return new GetListOfSettingsForPowerSchemeResponse { Success = true, ListOfSettings = settings };
            });
        }

        public GetSettingDataForPowerSchemeSubGroupResponse GetSettingDataForPowerSchemeSubGroup(Guid schemeId, Guid subGroupId, Guid settingId)
        {
            return PowerSchemeStore.Read(store =>
            {
                PowerSettingDefinition definition = PowerSchemeStore.Definition(settingId);
                StoredScheme scheme = store.Find(schemeId);
                if (scheme == null || definition == null || definition.SubGroupId != subGroupId || !scheme.Values.ContainsKey(settingId))
                {
                    return new GetSettingDataForPowerSchemeSubGroupResponse { Success = false, Message = "No such setting in power scheme " + schemeId };
                }
                return new GetSettingDataForPowerSchemeSubGroupResponse { Success = true, SettingData = ToPowerSetting(definition, scheme.Values[settingId]) };
            });
        }

        public GetSettingAvailibilityStateResponse GetSettingAvailibilityState(Guid schemeId, Guid subGroupId, ProcessorPowerPolicySetting setting)
        {
            GetSettingDataForPowerSchemeSubGroupResponse data = GetSettingDataForPowerSchemeSubGroup(schemeId, subGroupId, policySettings[setting]);
            return new GetSettingAvailibilityStateResponse { Success = true, SettingAvailable = data.Success };
        }

        public Response SavePowerSettingValue(Guid schemeId, Guid subGroupId, Guid settingId, uint value, PowerStateType powerState)
        {
            return ChangeScheme(schemeId, (store, scheme) => SetValue(scheme, subGroupId, settingId, value, powerState));
        }

        public Response SetPowerSettingIndex(Guid schemeId, Guid subGroupId, ProcessorPowerPolicySetting setting, uint value, PowerStateType powerState)
        {
            return SavePowerSettingValue(schemeId, subGroupId, policySettings[setting], value, powerState);
        }

        public Response SetProcessorPerformanceTimeCheckInterval(Guid schemeId, uint milliseconds, PowerStateType powerState)
        {
            return SavePowerSettingValue(schemeId, ProcessorSubGroupId, TimeCheckIntervalId, milliseconds, powerState);
        }

        public Response SavePowerSettingForType(PowerSettingType settingType, uint value, PowerStateType powerState)
        {
            Guid settingId = typeSettings[settingType];
            return SavePowerSettingValue(GetActivePowerSchemeId(), PowerSchemeStore.Definition(settingId).SubGroupId, settingId, value, powerState);
        }

        public Response ClonePowerSettingValues(Guid fromSchemeId, Guid toSchemeId, PowerSettingType settingType, PowerStateType powerState)
        {
            Guid settingId = typeSettings[settingType];
            GetSettingDataForPowerSchemeSubGroupResponse from = GetSettingDataForPowerSchemeSubGroup(fromSchemeId, PowerSchemeStore.Definition(settingId).SubGroupId, settingId);
            if (!from.Success)
            {
                return from;
            }
            uint value = powerState == PowerStateType.AC ? from.SettingData.CurrentValueAc : from.SettingData.CurrentValueDc;
            return SavePowerSettingValue(toSchemeId, from.SettingData.SubGroupId, settingId, value, powerState);
        }

        public SavePowerSettingsResponse SavePowerSettings(SavePowerSettingsRequest request)
        {
            int[] indexes = { request.CpuCoreParkingIndex, request.CpuFrequencyScalingIndex, request.CpuTurboBoostIndex, request.CpuEnergyPerfPref };
            if (indexes.Any(i => i < 0 || i > 100))
            {
                return new SavePowerSettingsResponse { Success = false, Message = "Processor setting indexes are 0 to 100." };
            }
            Response response = ChangeScheme(GetActivePowerSchemeId(), (store, scheme) =>
            {
                SetValue(scheme, ProcessorSubGroupId, policySettings[ProcessorPowerPolicySetting.PerformanceCoreParkingMinCores], (uint)request.CpuCoreParkingIndex, request.PowerState);
                SetValue(scheme, ProcessorSubGroupId, policySettings[ProcessorPowerPolicySetting.MinimumProcessorStateFrequencyScaling], (uint)request.CpuFrequencyScalingIndex, request.PowerState);
                SetValue(scheme, ProcessorSubGroupId, policySettings[ProcessorPowerPolicySetting.ProcessorTurboBoost], (uint)request.CpuTurboBoostIndex, request.PowerState);
                // A scheme without the energy preference setting keeps none.
                if (scheme.Values.ContainsKey(policySettings[ProcessorPowerPolicySetting.ProcessorEnergyPerformancePreference]))
                {
                    SetValue(scheme, ProcessorSubGroupId, policySettings[ProcessorPowerPolicySetting.ProcessorEnergyPerformancePreference], (uint)request.CpuEnergyPerfPref, request.PowerState);
                }
            });
            return new SavePowerSettingsResponse { Success = response.Success, Message = response.Message };
        }

        public int GetCpuCoreParkingIndex(PowerStateType powerState)
        {
            return GetActiveIndex(ProcessorPowerPolicySetting.PerformanceCoreParkingMinCores, powerState);
        }

        public int GetCpuFrequencyScalingIndex(PowerStateType powerState)
        {
            return GetActiveIndex(ProcessorPowerPolicySetting.MinimumProcessorStateFrequencyScaling, powerState);
        }

        public int GetCpuTurboBoostIndex(PowerStateType powerState)
        {
            return GetActiveIndex(ProcessorPowerPolicySetting.ProcessorTurboBoost, powerState);
        }

        public int GetProcessorEnergyPerformancePreference(PowerStateType powerState)
        {
            return GetActiveIndex(ProcessorPowerPolicySetting.ProcessorEnergyPerformancePreference, powerState);
        }

        public GetPowerModeCollectionResponse GetPowerModes()
        {
            return new GetPowerModeCollectionResponse { Success = true, PowerModeCollection = powerModes.ToList() };
        }

        public GetActivePowerModeIdResponse GetActivePowerModeId()
        {
            return new GetActivePowerModeIdResponse { Success = true, Id = PowerSchemeStore.Read(store => store.Mode) };
        }

        public SetPowerModeResponse SetPowerMode(PowerMode powerMode)
        {
            if (powerMode == null || !powerModes.Contains(powerMode))
            {
                return new SetPowerModeResponse { Success = false, Message = "Unknown power mode." };
            }
            return PowerSchemeStore.Change(store =>
            {
                if (!ProcessorPowerPlan.IsCompatibleWithPowerMode(store.Active))
                {
                    return new SetPowerModeResponse { Success = false, Message = "The active power scheme takes no power mode.", EffectivePowerModeId = store.Mode };
                }
                store.Mode = powerMode.Id;
                return new SetPowerModeResponse { Success = true, EffectivePowerModeId = store.Mode };
            });
        }

        public bool GetBatterySaverStatus()
        {
            // Windows turns battery saver on below 20 % while on battery.
            string battery = FindBattery();
            return battery != null && ReadText(Path.Combine(battery, "status")) == "Discharging"
                && int.TryParse(ReadText(Path.Combine(battery, "capacity")), out int capacity) && capacity <= 20;
        }

        // Windows' power status (SystemInformation.PowerStatus, which Mono's WinForms lacks), from the machine's power supplies.
        public PowerLineStatus GetPowerLineStatus()
        {
            string battery = FindBattery();
            return battery != null && ReadText(Path.Combine(battery, "status")) == "Discharging" ? PowerLineStatus.Offline : PowerLineStatus.Online;
        }

        public BatteryChargeStatus GetBatteryChargeStatus()
        {
            string battery = FindBattery();
            if (battery == null)
            {
                return BatteryChargeStatus.NoSystemBattery;
            }
            int.TryParse(ReadText(Path.Combine(battery, "capacity")), out int capacity);
            BatteryChargeStatus level = capacity > 66 ? BatteryChargeStatus.High : capacity < 5 ? BatteryChargeStatus.Critical : capacity < 33 ? BatteryChargeStatus.Low : 0;
            return ReadText(Path.Combine(battery, "status")) == "Charging" ? level | BatteryChargeStatus.Charging : level;
        }

        public IsDesktopDeviceResponse IsDesktopDevice()
        {
            return new IsDesktopDeviceResponse { Success = true, DeviteType = FindBattery() == null ? PowerDeviceType.Desktop : PowerDeviceType.Mobile };
        }

        private int GetActiveIndex(ProcessorPowerPolicySetting setting, PowerStateType powerState)
        {
            return PowerSchemeStore.Read(store =>
            {
                StoredScheme scheme = store.Find(store.Active);
                return scheme != null && scheme.Values.TryGetValue(policySettings[setting], out uint[] values) ? (int)values[(int)powerState] : -1;
            });
        }

        private static Response ChangeScheme(Guid schemeId, Action<PowerSchemeStore, StoredScheme> change)
        {
            return PowerSchemeStore.Change(store =>
            {
                StoredScheme scheme = store.Find(schemeId);
                if (scheme == null)
                {
                    return new Response { Success = false, Message = "No power scheme " + schemeId };
                }
                try
                {
                    change(store, scheme);
                }
                catch (ArgumentException ex)
                {
                    return new Response { Success = false, Message = ex.Message };
                }
                if (scheme.Id == store.Active)
                {
                    ApplyToProcessor(store);
                }
                return new Response { Success = true };
            });
        }

        private static void SetValue(StoredScheme scheme, Guid subGroupId, Guid settingId, uint value, PowerStateType powerState)
        {
            PowerSettingDefinition definition = PowerSchemeStore.Definition(settingId);
            if (definition == null || definition.SubGroupId != subGroupId)
            {
                throw new ArgumentException("No setting " + settingId + " in subgroup " + subGroupId);
            }
            if (value < definition.Min || value > definition.Max)
            {
                throw new ArgumentException(string.Format("{0} takes {1} to {2}.", definition.Name, definition.Min, definition.Max));
            }
            if (!scheme.Values.TryGetValue(settingId, out uint[] values))
            {
                values = new uint[] { value, value };
                scheme.Values[settingId] = values;
            }
            values[(int)powerState] = value;
        }

        // The processor follows the active scheme as Windows programs it: HWP minimum, maximum and EPP from
        // the minimum/maximum processor state and the energy preference; boost mode 0 caps at the guaranteed level.
        private static void ApplyToProcessor(PowerSchemeStore store)
        {
            StoredScheme scheme = store.Find(store.Active);
            if (scheme == null || !Msr.Bit(SimulatedProcessor.IA32_PM_ENABLE, 0))
            {
                return;
            }
            int state = FindBattery() != null && ReadText(Path.Combine(FindBattery(), "status")) == "Discharging" ? 1 : 0;
            uint Value(Guid id, uint fallback) => scheme.Values.TryGetValue(id, out uint[] v) ? v[state] : fallback;
            uint minState = Value(policySettings[ProcessorPowerPolicySetting.MinimumProcessorStateFrequencyScaling], 5);
            uint maxState = Value(MaximumStateId, 100);
            uint epp = Value(policySettings[ProcessorPowerPolicySetting.ProcessorEnergyPerformancePreference], 50);
            bool boost = Value(BoostModeId, 1) != 0;
            for (int cpu = 0; cpu < SimulatedProcessor.LogicalProcessorCount; cpu++)
            {
                ulong caps = SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_HWP_CAPABILITIES, cpu);
                ulong highest = boost ? Msr.Field(caps, 0, 8) : Msr.Field(caps, 8, 8);
                ulong lowest = Msr.Field(caps, 24, 8);
                ulong max = Math.Max(lowest, highest * maxState / 100);
                ulong min = Math.Min(max, lowest + (highest - lowest) * minState / 100);
                ulong request = SimulatedProcessor.ReadMsr(SimulatedProcessor.IA32_HWP_REQUEST, cpu);
                request = Msr.WithField(request, 0, 8, min);
                request = Msr.WithField(request, 8, 8, max);
                request = Msr.WithField(request, 24, 8, epp * 255 / 100);
                SimulatedProcessor.WriteMsr(SimulatedProcessor.IA32_HWP_REQUEST, request, cpu);
            }
        }

        private static PowerScheme ToPowerScheme(PowerSchemeStore store, StoredScheme scheme)
        {
            return new PowerScheme { SchemeGuid = scheme.Id, SchemeName = scheme.Name, SchemeDescription = scheme.Description, IsActive = scheme.Id == store.Active };
        }

        private static PowerSetting ToPowerSetting(PowerSettingDefinition definition, uint[] values)
        {
            return new PowerSetting
            {
                SubGroupId = definition.SubGroupId,
                SubGroupNameString = definition.SubGroupName,
                PowerSettingId = definition.Id,
                SettingName = definition.Name,
                SettingDescription = definition.Description,
                MinValue = definition.Min,
                MaxValue = definition.Max,
                CurrentValueAc = values[0],
                CurrentValueDc = values[1],
                Unit = definition.Unit,
                ValueNames = definition.ValueNames,
            };
        }

        private static string FindBattery()
        {
            return Directory.Exists(PowerSupplyFolder) ? Directory.GetDirectories(PowerSupplyFolder, "BAT*").FirstOrDefault() : null;
        }

        private static string ReadText(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }
    }
}
