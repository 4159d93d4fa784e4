// Stand-in for the hardware library (Processor.Management): what the Intel setting and voltage services return.
using System.Collections.Generic;
using MelneZo.CommonTypes;
using Processor.Management.Model.Settings;

namespace Processor.Management.Cpu.Intel.Service.Message
{
    public enum VoltageModeType
    {
        Adaptive,
        Static,
    }

    // Feature switches whose register bit means "disabled".
    public enum FeatureStateReversed
    {
        Enabled,
        Disabled,
    }

    public class QuerySettingsForDomainResponse : Response
    {
        public SettingDomain DomainData { get; set; }
    }

    public class QueryTurboRatiosSettingsResponse : Response
    {
        public List<ISetting> Settings { get; set; }
    }

    public class CreateFivrDomainResponse : Response
    {
        public ISettingDomain Domain { get; set; }
    }

    public class GetFivrDataResponse : Response
    {
        public VoltageModeType VoltageModeType { get; set; }

        // Millivolts.
        public int Voltage { get; set; }

        public int VoltageOffset { get; set; }

        public int VoltageEcores { get; set; }

        public int VoltageOffsetEcores { get; set; }

        // Amperes.
        public float IccMax { get; set; }

        public float Ratio { get; set; }

        public float Avx2RatioOffset { get; set; }

        public float Avx512RatioOffset { get; set; }

        public float Avx2VoltageGBScaleFactor { get; set; }

        public float Avx512VoltageGBScaleFactor { get; set; }

        public FeatureStateReversed RingDownbin { get; set; }

        public FeatureStateReversed ThermalTurbo { get; set; }

        public FeatureStateReversed NegativeIdt { get; set; }

        internal GetFivrDataResponse Copy()
        {
            return (GetFivrDataResponse)MemberwiseClone();
        }
    }

    public class GetOCMBResponse : Response
    {
        public double ReturnValue { get; set; }
    }

    public class GetOverclockingStatusResponse : Response
    {
        public bool IsOverclockingStatusMsrPresent { get; set; }

        public bool IsUndervoltProtectionActive { get; set; }
    }
}
