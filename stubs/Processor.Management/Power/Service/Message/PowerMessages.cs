// Stand-in for the hardware library (Processor.Management): requests to and answers of the power scheme manager.
using System;
using System.Collections.Generic;
using MelneZo.CommonTypes;
using Processor.Management.Power.Model;

namespace Processor.Management.Power.Service.Message
{
    public class PowerResponse : Response
    {
    }

    public class SavePowerSettingsRequest
    {
        public int CpuCoreParkingIndex { get; set; }

        public int CpuFrequencyScalingIndex { get; set; }

        public int CpuTurboBoostIndex { get; set; }

        public int CpuEnergyPerfPref { get; set; }

        public PowerStateType PowerState { get; set; }
    }

    public class SavePowerSettingsResponse : Response
    {
    }

    public class GetAllPowerSchemesResponse : Response
    {
        public List<PowerScheme> PowerSchemes { get; set; }
    }

    public class GetPowerSchemeResponse : Response
    {
        public PowerScheme Scheme { get; set; }
    }

    public class GetListOfSettingsForPowerSchemeResponse : Response
    {
        public List<PowerSetting> ListOfSettings { get; set; }
    }

    public class GetSettingDataForPowerSchemeSubGroupResponse : Response
    {
        public PowerSetting SettingData { get; set; }
    }

    public class GetSettingAvailibilityStateResponse : Response
    {
        public bool SettingAvailable { get; set; }
    }

    public class GetPowerModeCollectionResponse : Response
    {
        public List<PowerMode> PowerModeCollection { get; set; }
    }

    public class GetActivePowerModeIdResponse : Response
    {
        public Guid Id { get; set; }
    }

    public class SetPowerModeResponse : Response
    {
        public Guid EffectivePowerModeId { get; set; }
    }

    public class IsDesktopDeviceResponse : Response
    {
        public PowerDeviceType DeviteType { get; set; }
    }
}
