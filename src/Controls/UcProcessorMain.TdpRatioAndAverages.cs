/*
 * Reads the processor's sensors and identification data to decide which TDP, ratio and
 * bus/multiplier labels the panel shows and what they say, and copies sensor averages into
 * application settings. The Initialize methods share one pattern: hide the layout items first or
 * along the failing branches, then show and fill them only when a vendor-specific source yields a
 * positive value. The Save methods take each sensor's Average, round it and store it in
 * _appSettingManager, or store null when no average exists. All methods read _cpu and
 * _cpuIdResponse, which must already be set; only the Initialize methods check _cpu for null. The
 * ratio setup also records the highest usable ratio in _maxFusedRatio.
 */
using MelneZo.QuickCPU.Service;
using MelneZo.QuickCPU.Service.Factory;
using DevExpress.XtraEditors;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Amd.Zen.Service.Message;
using Processor.Management.Cpu.Intel.Service;
using Processor.Management.Cpu.Intel.Service.Message;
using Processor.Management.Model.Sensors;
using SmartAssembly.StringsEncoding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MelneZo.QuickCPU.Controls
{
  public partial class UcProcessorMain : XtraUserControl
  {
    /// <summary>
    /// Works as a chain of fallbacks: the cTDP items start hidden, and each branch then either
    /// fills a label from a positive power sensor or hides that label's layout items. When there is
    /// no CPU or no sensor list, when the vendor is neither Intel nor AMD, or when an AMD part is
    /// not Ryzen, all four TDP and cTDP items end up hidden.
    /// </summary>
    private void InitializeCpuTDPData()
    {
      if (this._cpu != null && this._cpu.Sensors != null)
      {
        // cTDP is hidden up front so that only the Ryzen branch, which shows it again, can leave
        // it visible; the Intel early return relies on this.
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpText, false, true);
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpValue, false, true);
        if (this._cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
        {
          // SingleOrDefault throws if two power sensors have this name; a reading of zero or below
          // counts as missing, just like an absent sensor.
          ISensor sensor = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == Strings.Get(107206149)).SingleOrDefault();
          if (sensor != null && sensor.Value > 0.0f)
          {
            // The early return keeps the TDP items visible and leaves cTDP hidden from the start
            // of the method.
            this.lblTdpValue.Text = string.Format(Strings.Get(107132823), sensor.Value);
            return;
          }
          ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpText, false, true);
          ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpValue, false, true);
        }
        else if (this._cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
        {
          if (this._cpuIdResponse.PlatformData.IsRyzenCpu)
          {
            // Same lookup as the Intel case but with a different sensor name; the TDP result here
            // does not stop the cTDP step below.
            ISensor sensor = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == Strings.Get(107206188)).SingleOrDefault();
            if (sensor != null && sensor.Value > 0.0f)
            {
              this.lblTdpValue.Text = string.Format(Strings.Get(107132823), sensor.Value);
            }
            else
            {
              ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpText, false, true);
              ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpValue, false, true);
            }
            // cTDP is made visible before its sensors are checked and is hidden again at the end
            // if neither one has a positive value.
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpText, true, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpValue, true, true);
            ISensor sensor1 = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == Strings.Get(107206164)).SingleOrDefault();
            ISensor sensor2 = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Power && s.Name == Strings.Get(107206631)).SingleOrDefault();
            // With both readings positive, one format string shows the two values together in the
            // value label, and the caption keeps its designer text.
            if (sensor1 != null && sensor1.Value > 0.0f && sensor2 != null && sensor2.Value > 0.0f)
            {
              this.lblCTdpValue.Text = string.Format(Strings.Get(107132778), sensor1.Value, sensor2.Value);
              return;
            }
            // With only one positive reading, the caption is swapped for a text that names which
            // reading is shown, and the value uses the single-value format from the TDP label.
            if (sensor1 != null && sensor1.Value > 0.0f)
            {
              this.lblCTdpText.Text = Strings.Get(107132785);
              this.lblCTdpValue.Text = string.Format(Strings.Get(107132823), sensor1.Value);
              return;
            }
            if (sensor2 != null && sensor2.Value > 0.0f)
            {
              this.lblCTdpText.Text = Strings.Get(107132740);
              this.lblCTdpValue.Text = string.Format(Strings.Get(107132823), sensor2.Value);
              return;
            }
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpText, false, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpValue, false, true);
          }
          else
          {
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpText, false, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpValue, false, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpText, false, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpValue, false, true);
          }
        }
        else
        {
          ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpText, false, true);
          ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpValue, false, true);
          ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpText, false, true);
          ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpValue, false, true);
        }
      }
      else
      {
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpText, false, true);
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblTdpValue, false, true);
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpText, false, true);
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutMain, this.lblCTdpValue, false, true);
      }
    }

    /// <summary>
    /// The ratio items start hidden and are shown only by the branch that finds a usable value; a
    /// non-Intel CPU that is not Ryzen, or whose identification failed, leaves them hidden. The
    /// label updates run through Control.Invoke on the UI thread and block until done, while
    /// _maxFusedRatio is set before the UI call.
    /// </summary>
    private void InitializeRatioControlsAndData()
    {
      ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioText, false, true);
      ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioValue, false, true);
      if (this._cpu == null)
        return;
      // Upper bound for the fused ratio: a reply is accepted only when it is strictly between 0
      // and 70.
      double maxValidRatio = 70.0;
      if (this._cpu.Vendor == CpuVendor.Intel)
      {
        // The minimum ratio is read once and reused by every Intel fallback; 0 means it is unknown
        // and turns off the "min to max" display.
        uint intelCpuMinimumRatio = this._processorInformationProvider.GetIntelCpuMinimumRatio();
        // The fused-ratio query is tried only when both checks pass; if the reply is rejected, the
        // code falls through to the same subdomain-locked and minimum-ratio steps that the else
        // branch uses.
        if (this._intelVoltageService.IsFivrControlSupported() && SystemDataFactory.IsRuntimeOverclockingAvailable)
        {
          GetOCMBResponse ocmbResponse = this._intelVoltageService.GetMaxFusedRatio(VoltageDomain.CPU);
          if (ocmbResponse.Success && ocmbResponse.ReturnValue > 0.0 && ocmbResponse.ReturnValue < maxValidRatio)
          {
            this._maxFusedRatio = ocmbResponse.ReturnValue;
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioText, true, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioValue, true, true);
            this.Invoke(new MethodInvoker(() => {
              // A range is shown only when the minimum is known and below the maximum, e.g.
              // minimum 8 and fused 53 gives the two-value format with range caption and tooltips;
              // a minimum of 0 shows the maximum alone.
              if (intelCpuMinimumRatio > 0U && intelCpuMinimumRatio < ocmbResponse.ReturnValue)
              {
                this.lblRatioValue.Text = string.Format(Strings.Get(107206557), intelCpuMinimumRatio, ocmbResponse.ReturnValue);
                this.lblRatioText.Text = Strings.Get(107129764);
                this.lblRatioText.ToolTip = Strings.Get(107206504);
                this.lblRatioValue.ToolTip = Strings.Get(107206504);
              }
              else
                this.lblRatioValue.Text = string.Format(Strings.Get(107206601), ocmbResponse.ReturnValue);
            }));
            return;
          }
          int subdomainLocked = this._applicationHwSettingService.GetMaxTurboRatioIfSubdomainLocked();
          // The int and uint are compared after widening to long, so a locked turbo ratio of 45
          // beats a minimum of 8, while a value at or below the minimum moves on to the next
          // fallback.
          if (subdomainLocked > 0 && subdomainLocked > intelCpuMinimumRatio)
          {
            this._maxFusedRatio = subdomainLocked;
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioText, true, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioValue, true, true);
            this.Invoke(new MethodInvoker(() => {
              if (intelCpuMinimumRatio > 0U && intelCpuMinimumRatio < subdomainLocked)
              {
                this.lblRatioValue.Text = string.Format(Strings.Get(107206557), intelCpuMinimumRatio, subdomainLocked);
                this.lblRatioText.Text = Strings.Get(107129764);
                this.lblRatioText.ToolTip = Strings.Get(107206504);
                this.lblRatioValue.ToolTip = Strings.Get(107206504);
              }
              else
                this.lblRatioValue.Text = string.Format(Strings.Get(107206601), subdomainLocked);
            }));
            return;
          }
          // Last Intel fallback: only the minimum ratio is shown, with its own caption and
          // tooltips, and _maxFusedRatio is left as it was; a minimum of 0 or 50 and above leaves
          // the items hidden.
          if (intelCpuMinimumRatio > 0U && intelCpuMinimumRatio < 50.0)
          {
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioText, true, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioValue, true, true);
            this.Invoke(new MethodInvoker(() => {
              this.lblRatioValue.Text = string.Format(Strings.Get(107206601), intelCpuMinimumRatio);
              this.lblRatioText.Text = Strings.Get(107206592);
              this.lblRatioText.ToolTip = Strings.Get(107206575);
              this.lblRatioValue.ToolTip = Strings.Get(107206582);
            }));
          }
        }
        else
        {
          int subdomainLocked = this._applicationHwSettingService.GetMaxTurboRatioIfSubdomainLocked();
          if (subdomainLocked > 0 && subdomainLocked > intelCpuMinimumRatio)
          {
            this._maxFusedRatio = subdomainLocked;
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioText, true, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioValue, true, true);
            this.Invoke(new MethodInvoker(() => {
              if (intelCpuMinimumRatio > 0U && intelCpuMinimumRatio < subdomainLocked)
              {
                this.lblRatioValue.Text = string.Format(Strings.Get(107206557), intelCpuMinimumRatio, subdomainLocked);
                this.lblRatioText.Text = Strings.Get(107129764);
                this.lblRatioText.ToolTip = Strings.Get(107206504);
                this.lblRatioValue.ToolTip = Strings.Get(107206504);
              }
              else
                this.lblRatioValue.Text = string.Format(Strings.Get(107206601), subdomainLocked);
            }));
            return;
          }
          if (intelCpuMinimumRatio > 0U && intelCpuMinimumRatio < 50.0)
          {
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioText, true, true);
            ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioValue, true, true);
            this.Invoke(new MethodInvoker(() => {
              this.lblRatioValue.Text = string.Format(Strings.Get(107206601), intelCpuMinimumRatio);
              this.lblRatioText.Text = Strings.Get(107206592);
              this.lblRatioText.ToolTip = Strings.Get(107206575);
              this.lblRatioValue.ToolTip = Strings.Get(107206582);
            }));
          }
        }
      }
      else if (this._cpuIdResponse.PlatformData.IsRyzenCpu && this._cpuIdResponse.Success)
      {
        // Static data is looked up by name, family, extended model and stepping, and is used only
        // when the response succeeded, has data and reports a positive maximum boost clock.
        GetProcessorStaticInformationResponse responseZenData = this._zenStaticDataService.GetProcessorStaticInformation(this._cpuIdResponse.PlatformData.Name, this._cpuIdResponse.PlatformData.Family, this._cpuIdResponse.PlatformData.ModelEx, this._cpuIdResponse.PlatformData.Stepping);
        if (responseZenData.Success && responseZenData.InformationAvailable && responseZenData.ProcessorInformation != null && responseZenData.ProcessorInformation.MaxBoostMhz > 0)
        {
          // The ratio comes from the boost clock in MHz divided by 100, e.g. 4600 MHz gives 46.
          this._maxFusedRatio = responseZenData.ProcessorInformation.MaxBoostMhz / 100;
          ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioText, true, true);
          ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblRatioValue, true, true);
          this.Invoke(new MethodInvoker(() => {
            this.lblRatioText.Text = Strings.Get(107206447);
            this.lblRatioValue.Text = string.Format(Strings.Get(107206601), responseZenData.ProcessorInformation.MaxBoostMhz / 100);
          }));
        }
      }
    }

    /// <summary>
    /// Never shows the bus/multiplier items; it only hides them. With no CPU or no sensor list it
    /// returns early and leaves them as they are.
    /// </summary>
    private void InitializeBusAndMultiplierControls()
    {
      if (this._cpu == null || this._cpu.Sensors == null)
        return;
      // A non-Ryzen AMD CPU always hides the items, whatever sensors it has.
      if (this._cpu.Vendor == CpuVendor.AMD && !this._cpuIdResponse.PlatformData.IsRyzenCpu)
      {
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblBusMultiplierText, false, true);
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblBusMultiplierValue, false, true);
      }
      else
      {
        ISensor multiplierSensor = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Multiplier).FirstOrDefault();
        ISensor packageClockSensor = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Clock && s.SensorGranularity.HasFlag(SensorAttributeType.Package)).FirstOrDefault();
        // Both a multiplier sensor and a package-level clock sensor must exist for the items to
        // stay as they are; if either one is missing, they are hidden.
        if (multiplierSensor != null && packageClockSensor != null)
          return;
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblBusMultiplierText, false, true);
        ApplicationControlService.SetLayoutControlItemVisibilityState(this.layoutCpuData, this.lblBusMultiplierValue, false, true);
      }
    }

    /// <summary>
    /// Stores one rounded package temperature average per vendor rule. An empty temperature list
    /// returns without touching the setting, so an earlier value survives, and any vendor other
    /// than Intel or AMD is skipped.
    /// </summary>
    private void SaveTemperatureDistributionSettings()
    {
      if (this._cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
      {
        // On Intel the sensor with the lowest Index is taken as the package reading.
        List<ISensor> list = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).OrderBy(s => s.Index).ToList();
        if (list == null || list.Count < 1)
          return;
        ISensor sensor = list.FirstOrDefault();
        if (sensor != null && sensor.Average.HasValue)
        {
          this._appSettingManager.ProcessorTemperaturePackageValueAvg = Math.Round(sensor.Average.Value, 0);
        }
        else
        {
          this._appSettingManager.ProcessorTemperaturePackageValueAvg = null;
        }
      }
      else if (this._cpuIdResponse.PlatformData.Vendor == CpuVendor.AMD)
      {
        // On Ryzen the Tdie average wins over Tctl; if neither has an average, the setting is
        // cleared to null.
        if (this._cpuIdResponse.PlatformData.IsRyzenCpu)
        {
          List<ISensor> list = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).ToList();
          if (list == null || list.Count < 1)
            return;
          // Each name is matched with SingleOrDefault, which throws if two temperature sensors
          // share that name.
          ISensor tctlSensor = list.Where(s => s.Name == Strings.Get(107206183)).SingleOrDefault();
          ISensor tdieSensor = list.Where(s => s.Name == Strings.Get(107206198)).SingleOrDefault();
          if (tdieSensor != null && tdieSensor.Average.HasValue)
          {
            this._appSettingManager.ProcessorTemperaturePackageValueAvg = Math.Round(tdieSensor.Average.Value, 0);
          }
          else
          {
            if (tctlSensor != null && tctlSensor.Average.HasValue)
            {
              this._appSettingManager.ProcessorTemperaturePackageValueAvg = Math.Round(tctlSensor.Average.Value, 0);
              return;
            }
            this._appSettingManager.ProcessorTemperaturePackageValueAvg = null;
            return;
          }
        }
        else
        {
          // Other AMD CPUs have no named package sensor, so the sensor with the highest average is
          // used.
          List<ISensor> list = this._cpu.Sensors.Where(s => s.SensorType == SensorType.Temperature).ToList();
          if (list == null || list.Count < 1)
            return;
          ISensor sensor = null;
          if (list.Count == 1)
          {
            sensor = list[0];
          }
          else
          {
            // Nullable comparison is false whenever either side is null, so a tie or a missing
            // average keeps v2; e.g. averages 50, 62 then null end on the null sensor.
            sensor = list.Aggregate((v1, v2) => v1.Average > v2.Average ? v1 : v2);
          }
          // When the chosen sensor has no average, the method returns and the setting keeps its
          // earlier value rather than being set to null.
          if (sensor == null || !sensor.Average.HasValue)
            return;
          this._appSettingManager.ProcessorTemperaturePackageValueAvg = Math.Round(sensor.Average.Value, 0);
        }
      }
    }

    /// <summary>
    /// Package load is always written, rounded to one decimal, e.g. 37.46 gives 37.5. The P-core
    /// and E-core settings are written only when extended controls are supported, and a non-hybrid
    /// CPU then gets null for both.
    /// </summary>
    private void SaveUtilizationDistributionSettings()
    {
      ISensor cpuLoadSensor = this.GetCpuLoadSensor(SensorAttributeType.Package, false);
      if (cpuLoadSensor != null && cpuLoadSensor.Average.HasValue)
      {
        this._appSettingManager.ProcessorUtilizationPackageValueAvg = Math.Round(cpuLoadSensor.Average.Value, 1);
      }
      else
      {
        this._appSettingManager.ProcessorUtilizationPackageValueAvg = null;
      }
      // Without extended controls the P-core and E-core settings are left untouched rather than
      // cleared.
      if (!this._isExtendedUtilizationControlsSupported)
        return;
      ISensor pCoreSensor = null;
      ISensor eCoreSensor = null;
      // Sensors stay null unless the CPU reports hybrid cores, which makes the branches below
      // store null.
      if (this._cpu.IsHybridCoreArchitectureSupported)
      {
        pCoreSensor = this.GetCpuLoadSensor(SensorAttributeType.PCore, false);
        eCoreSensor = this.GetCpuLoadSensor(SensorAttributeType.ECore, false);
      }
      if (pCoreSensor != null && pCoreSensor.Average.HasValue)
      {
        this._appSettingManager.ProcessorUtilizationPCoreValueAvg = Math.Round(pCoreSensor.Average.Value, 1);
      }
      else
      {
        this._appSettingManager.ProcessorUtilizationPCoreValueAvg = null;
      }
      if (eCoreSensor != null && eCoreSensor.Average.HasValue)
        this._appSettingManager.ProcessorUtilizationECoreValueAvg = Math.Round(eCoreSensor.Average.Value, 1);
      else
        this._appSettingManager.ProcessorUtilizationECoreValueAvg = null;
    }

    /// <summary>
    /// Uses the same flow as the utilization save but with clock sensors and rounding to whole
    /// numbers, e.g. 4387.6 gives 4388.
    /// </summary>
    private void SaveClockDistributionSettings()
    {
      ISensor cpuClockSensor = this.GetCpuClockSensor(SensorAttributeType.Package, false);
      if (cpuClockSensor != null && cpuClockSensor.Average.HasValue)
      {
        this._appSettingManager.ProcessorClockPackageValueAvg = Math.Round(cpuClockSensor.Average.Value, 0);
      }
      else
      {
        this._appSettingManager.ProcessorClockPackageValueAvg = null;
      }
      // The P-core and E-core clock settings are kept as they are when extended controls are off,
      // and set to null on a CPU without hybrid cores.
      if (!this._isExtendedUtilizationControlsSupported)
        return;
      ISensor pCoreSensor = null;
      ISensor eCoreSensor = null;
      if (this._cpu.IsHybridCoreArchitectureSupported)
      {
        pCoreSensor = this.GetCpuClockSensor(SensorAttributeType.PCore, false);
        eCoreSensor = this.GetCpuClockSensor(SensorAttributeType.ECore, false);
      }
      if (pCoreSensor != null && pCoreSensor.Average.HasValue)
      {
        this._appSettingManager.ProcessorClockPCoreValueAvg = Math.Round(pCoreSensor.Average.Value, 0);
      }
      else
      {
        this._appSettingManager.ProcessorClockPCoreValueAvg = null;
      }
      if (eCoreSensor != null && eCoreSensor.Average.HasValue)
        this._appSettingManager.ProcessorClockECoreValueAvg = Math.Round(eCoreSensor.Average.Value, 0);
      else
        this._appSettingManager.ProcessorClockECoreValueAvg = null;
    }
  }
}
