// Stand-in for the hardware library (Processor.Management): Intel tuning setting domains built from the simulated processor's registers.
using System;
using System.Collections.Generic;
using Processor.Management.Cpu.Intel.Service.Message;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Model.Settings;
using static Processor.Management.Simulation.SimulatedProcessor;

namespace Processor.Management.Cpu.Intel.Service
{
    public class IntelProcessorSettingsService
    {
        private readonly ProcessorInformationProvider _provider = new ProcessorInformationProvider();

        public QuerySettingsForDomainResponse QuerySettingsForDomain(SettingDomainType domainType)
        {
            try
            {
                SettingDomain domain;
                switch (domainType)
                {
                    case SettingDomainType.PerformanceEnergy:
                        domain = CreatePerformanceEnergyDomain();
                        break;
                    case SettingDomainType.TurboSettings:
                        domain = new SettingDomain(domainType, true, false);
                        domain.Subdomains.Add(CreateTurboPowerLimits());
                        domain.Subdomains.Add(CreateTurboRatios());
                        break;
                    case SettingDomainType.SpeedShift:
                        domain = CreateSpeedShiftDomain();
                        break;
                    default:
                        domain = (SettingDomain)new IntelVoltageService().CreateFivrDomain(new List<ISetting>()).Domain;
                        break;
                }
                return new QuerySettingsForDomainResponse { Success = true, DomainData = domain };
            }
            catch (Exception ex)
            {
                return new QuerySettingsForDomainResponse { Success = false, Message = ex.Message, StackTrace = ex.StackTrace };
            }
        }

        public QueryTurboRatiosSettingsResponse QueryTurboRatiosSubdomainSettings()
        {
            return new QueryTurboRatiosSettingsResponse { Success = true, Settings = CreateTurboRatios().Settings };
        }

        private SettingDomain CreatePerformanceEnergyDomain()
        {
            const SettingDomainType type = SettingDomainType.PerformanceEnergy;
            SettingDomain domain = new SettingDomain(type, true, false);
            SettingSubDomain pep = new SettingSubDomain(SettingSubDomainType.PepValue, SettingSubDomainName.PerformanceEnergyPolicy, IsMsrSupported(IA32_ENERGY_PERF_BIAS), false);
            pep.Settings.Add(New(type, pep, SettingType.PepValue, _provider.GetCpuPerformanceEnergyBiasForCore(0).CurrentValue));
            SettingSubDomain misc = new SettingSubDomain(SettingSubDomainType.Miscellaneous, SettingSubDomainName.Miscellaneous, true, false);
            misc.Settings.Add(New(type, misc, SettingType.TurboBoost, Flag(!Msr.Bit(IA32_MISC_ENABLE, 38))));
            misc.Settings.Add(New(type, misc, SettingType.EnhancedSpeedStep, Flag(Msr.Bit(IA32_MISC_ENABLE, 16))));
            misc.Settings.Add(New(type, misc, SettingType.C1E, Flag(Msr.Bit(MSR_POWER_CTL, 1))));
            misc.Settings.Add(new Setting(type, misc.SubDomainType, SettingType.Hdc, SettingType.Hdc.ToString(), 0, Flag(Msr.Bit(IA32_PKG_HDC_CTL, 0)), IsMsrSupported(IA32_PKG_HDC_CTL)));
            misc.Settings.Add(New(type, misc, SettingType.BdProcHot, Flag(Msr.Bit(MSR_POWER_CTL, 0))));
            domain.Subdomains.Add(pep);
            domain.Subdomains.Add(misc);
            return domain;
        }

        private SettingSubDomain CreateTurboPowerLimits()
        {
            const SettingDomainType type = SettingDomainType.TurboSettings;
            GetTurboBoostPackagePowerLimitResponse tpl = _provider.GetCpuTurboBoostPackagePowerLimit();
            SettingSubDomain sub = new SettingSubDomain(SettingSubDomainType.TurboPowerLimits, SettingSubDomainName.TurboPowerLimits, true, tpl.PackagePowerLimitLocked);
            sub.Settings.Add(New(type, sub, SettingType.PackagePowerLimitLong, (float)tpl.PackagePowerLimitLong));
            sub.Settings.Add(New(type, sub, SettingType.PackagePowerLimitShort, (float)tpl.PackagePowerLimitShort));
            sub.Settings.Add(New(type, sub, SettingType.PowerLimitLongEnabled, Flag(tpl.PowerLimitLongEnabled)));
            sub.Settings.Add(New(type, sub, SettingType.PowerLimitShortEnabled, Flag(tpl.PowerLimitShortEnabled)));
            sub.Settings.Add(New(type, sub, SettingType.ClampLimitLongEnabled, Flag(tpl.ClampLimitLongEnabled)));
            sub.Settings.Add(New(type, sub, SettingType.ClampLimitShortEnabled, Flag(tpl.ClampLimitShortEnabled)));
            sub.Settings.Add(New(type, sub, SettingType.TimeWindowForPowerLimitLong, (float)tpl.TimeWindowForPowerLimitLong));
            sub.Settings.Add(New(type, sub, SettingType.TimeWindowForPowerLimitShort, (float)tpl.TimeWindowForPowerLimitShort));
            sub.Settings.Add(New(type, sub, SettingType.PackagePowerLimitLocked, Flag(tpl.PackagePowerLimitLocked)));
            return sub;
        }

        private static SettingSubDomain CreateTurboRatios()
        {
            // PLATFORM_INFO bit 28 clear: the ratio limits cannot be programmed.
            SettingSubDomain sub = new SettingSubDomain(SettingSubDomainType.TurboRatios, SettingSubDomainName.TurboRatios, true, !Msr.Bit(MSR_PLATFORM_INFO, 28));
            ulong ratios = ReadMsr(MSR_TURBO_RATIO_LIMIT, 0);
            for (int group = 0; group < 8; group++)
            {
                string name = ((SettingNames)(group + 1)).ToString();
                sub.Settings.Add(new Setting(SettingDomainType.TurboSettings, sub.SubDomainType, SettingType.TurboRatio, name, group, Msr.Field(ratios, group * 8, 8)));
            }
            return sub;
        }

        private SettingDomain CreateSpeedShiftDomain()
        {
            const SettingDomainType type = SettingDomainType.SpeedShift;
            GetHwpRequestDataResponse hwp = _provider.GetCpuHwrRequestData(0);
            SettingDomain domain = new SettingDomain(type, IsMsrSupported(IA32_PM_ENABLE), false);
            SettingSubDomain sub = new SettingSubDomain(SettingSubDomainType.SpeedShiftCore, SettingSubDomainName.SpeedShiftCore, hwp.Success, false);
            if (hwp.Success)
            {
                sub.Settings.Add(New(type, sub, SettingType.HWPMin, hwp.MinimumPerformance));
                sub.Settings.Add(New(type, sub, SettingType.HWPMax, hwp.MaximumPerformance));
                sub.Settings.Add(New(type, sub, SettingType.HWPDesired, hwp.DesiredPerformance));
                sub.Settings.Add(New(type, sub, SettingType.HWPEPP, hwp.EnergyPerformancePreference));
            }
            domain.Subdomains.Add(sub);
            return domain;
        }

        private static Setting New(SettingDomainType domain, SettingSubDomain sub, SettingType type, float value)
        {
            return new Setting(domain, sub.SubDomainType, type, type.ToString(), 0, value);
        }

        private static float Flag(bool set)
        {
            return set ? 1 : 0;
        }
    }
}
