/*
 * Applies CPU performance profiles and also holds several other form helpers. A chosen profile
 * goes from the submit dialog's event into SetPerformanceType. That method may configure the
 * application power plan, then passes the profile to the power service. On Intel CPUs with
 * hardware P-states enabled, it also builds an HWP request from the reported capabilities and
 * writes it, pausing the HWP monitor timer during the write. The HWP path reads the cached CPUID
 * result in _cpuIdResponse and keeps the last request in _intelSetHwpMsrRequest. The other methods
 * handle screen capture, temperature text, sensor and chart resets, layout restore and save,
 * polling intervals, core parking binding and palette enabling.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using Melnezo.Quickcpu.Infrastructure.Service;
using Melnezo.Quickcpu.Infrastructure.Service.Message;
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Contract;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Event;
using MelneZo.QuickCPU.Model.Power;
using MelneZo.QuickCPU.Service;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.Gallery;
using DevExpress.XtraEditors;
using Processor.Management;
using Processor.Management.Cpu;
using Processor.Management.Cpu.Intel.Service;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using Processor.Management.Power.Model;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU
{
	public partial class FormMain : FluentDesignForm, ISettingMonitorDataProvider
	{
		/// <summary>
		/// HWP is used only when CPUID succeeded, the vendor is Intel and HWP is reported
		/// available. If HWP is not yet enabled, an enable is attempted and its result decides the
		/// HWP path. Every other branch uses the legacy plan configuration and passes false to the
		/// power service. The main control is refreshed at the end in every case.
		/// </summary>
		private void SetPerformanceType(PerformanceSettingType performanceSettingsType, bool activateQcPowerPlan)
		{
			// The power state is read before any change, so the service receives the settings as
			// they were before the new profile.
			PowerStateType currentPowerSettings = _applicationPowerService.GetPowerState();
			if (_cpuIdResponse.Success)
			{
				if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel)
				{
					if (_cpuIdResponse.PlatformCapabilities.HwpSupport == BitFieldStatus.Available)
					{
						bool hwpEnabled = false;
						// If enabling fails, hwpEnabled stays false: the legacy plan is
						// configured, false goes to the service and no HWP request is written.
						if (!_intelHwpService.IsHwpEnabled(_cpuIdResponse.PlatformCapabilities.HwpSupport))
						{
							hwpEnabled = _intelHwpService.EnableHwp().Success;
						}
						else
						{
							hwpEnabled = true;
						}
						if (activateQcPowerPlan)
						{
							ConfigureQuickCpuPowerPlan(hwpEnabled);
						}
						_applicationPowerService.SetCpuPowerSettingPerformanceType(performanceSettingsType, currentPowerSettings, hwpEnabled);
						if (hwpEnabled)
						{
							// This comes after the power service call, so the HWP request is
							// written last.
							SetHwpPerformanceTo(performanceSettingsType);
						}
					}
					else
					{
						if (activateQcPowerPlan)
						{
							ConfigureQuickCpuPowerPlan();
						}
						_applicationPowerService.SetCpuPowerSettingPerformanceType(performanceSettingsType, currentPowerSettings, false);
					}
				}
				else
				{
					if (activateQcPowerPlan)
					{
						ConfigureQuickCpuPowerPlan();
					}
					_applicationPowerService.SetCpuPowerSettingPerformanceType(performanceSettingsType, currentPowerSettings, false);
				}
			}
			else
			{
				if (activateQcPowerPlan)
				{
					ConfigureQuickCpuPowerPlan();
				}
				_applicationPowerService.SetCpuPowerSettingPerformanceType(performanceSettingsType, currentPowerSettings, false);
			}
			ucProcessorMain.RefreshData();
		}

		/// <summary>
		/// Opens the confirmation dialog modally, centred on this form. The dialog raises
		/// SetPerformanceSettingsEvent, which is handled by setPerformanceTypeSettings_Click.
		/// Failures while building or showing the dialog are logged and shown, not rethrown.
		/// </summary>
		private void ShowSetPerformanceTypeDialog(PerformanceSettingType performanceType, CpuVendor vendor, bool isHwpEnabled, bool isHwpSupported, bool isVirtualMachinePlatformEnabled, bool isHybridCoreCpuPlatform)
		{
			try
			{
				FormPerformanceSettingsSubmit submitForm = new FormPerformanceSettingsSubmit(performanceType, vendor, isHwpEnabled, isHwpSupported, isVirtualMachinePlatformEnabled, isHybridCoreCpuPlatform)
				{
					StartPosition = FormStartPosition.CenterParent
				};
				// The handler is attached before ShowDialog because ShowDialog blocks until the
				// dialog closes.
				submitForm.SetPerformanceSettingsEvent += setPerformanceTypeSettings_Click;
				submitForm.ShowDialog(this);
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107402299), ex);
				ShowException(ex, Strings.Get(107402299), invoke: false);
			}
		}

		/// <summary>
		/// Uses the HWP plan variant only when the caller passes true, and the legacy configuration
		/// otherwise. Returns the service's success flag, or false after logging an exception.
		/// Callers in this form ignore the result.
		/// </summary>
		private bool ConfigureQuickCpuPowerPlan(bool hwpEnabled = false)
		{
			try
			{
				if (hwpEnabled)
				{
					return _applicationPowerService.ConfigureQuickCpuPowerPlan(true).Success;
				}
				return _applicationPowerService.ConfigureQuickCpuPowerPlanLegacy().Success;
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107402726), ex);
				return false;
			}
		}

		/// <summary>
		/// Checks vendor and HWP state again, so non-Intel or HWP-disabled CPUs fall through
		/// without writing or logging. Each failing stage is logged separately: CPUID,
		/// capabilities, request validity and the write itself. Exceptions are logged and
		/// swallowed.
		/// </summary>
		private void SetHwpPerformanceTo(PerformanceSettingType performanceType)
		{
			try
			{
				if (_cpuIdResponse.Success)
				{
					if (_cpuIdResponse.PlatformData.Vendor == CpuVendor.Intel && _intelHwpService.IsHwpEnabled(_cpuIdResponse.PlatformCapabilities.HwpSupport))
					{
						GetHwpCapabilitiesResponse hwpCapabilitiesResponse = _processorInformationProvider.GetCpuHwpCapabilities();
						if (hwpCapabilitiesResponse.Success)
						{
							IntelSetHwpMsrRequest hwpSetRequest = InitializeHwpRequestDataBasedOnCapabilitiesFor(performanceType, hwpCapabilitiesResponse);
							hwpSetRequest.UseEppOnly = true;
							if (hwpSetRequest != null && hwpSetRequest.IsValid)
							{
								// Invoke runs the stop on the UI thread and blocks until it has
								// run, so the timer is stopped before the stored request is
								// replaced and written.
								Invoke((MethodInvoker)delegate
								{
									if (hwpMonitorTimer.Enabled)
									{
										hwpMonitorTimer.Stop();
									}
								});
								// The request is stored before the write, so it stays stored even
								// when SetHwpSettings fails.
								_intelSetHwpMsrRequest = hwpSetRequest;
								SetHwpDataResponse hwpSetResponse = _intelHwpService.SetHwpSettings(hwpSetRequest);
								if (!hwpSetResponse.Success)
								{
									_logger.Error(string.Format(Strings.Get(107402669), performanceType.ToString()), hwpSetResponse.Message, hwpSetResponse.StackTrace);
								}
								else if (_intelSetHwpMsrRequest != null && _intelSetHwpMsrRequest.IsValid)
								{
									// The timer is restarted only after a successful write with a
									// valid stored request; after a failed write it stays stopped.
									Invoke((MethodInvoker)delegate
									{
										if (!hwpMonitorTimer.Enabled)
										{
											hwpMonitorTimer.Start();
										}
									});
								}
								else
								{
									_logger.Error(Strings.Get(107402640));
								}
							}
							else
							{
								_logger.Error(Strings.Get(107402547));
							}
						}
						else
						{
							_logger.Error(Strings.Get(107401970), hwpCapabilitiesResponse.Message, hwpCapabilitiesResponse.StackTrace);
						}
					}
				}
				else
				{
					_logger.Error(Strings.Get(107401913), _cpuIdResponse.Message, _cpuIdResponse.StackTrace);
				}
			}
			catch (Exception ex)
			{
				_logger.Error(string.Format(Strings.Get(107401828), performanceType.ToString()), ex);
			}
		}

		/// <summary>
		/// Starts from defaults: EPP 128, SaveEppStatus false, package control and all valid flags
		/// off. Maximum sets minimum, maximum and desired performance all to HighestPerformance.
		/// Efficient and Auto both span LowestPerformance to HighestPerformance with desired 0, and
		/// differ only in EPP. Null or failed capabilities give IsValid false. Any other profile
		/// leaves IsValid as the constructor set it.
		/// </summary>
		private IntelSetHwpMsrRequest InitializeHwpRequestDataBasedOnCapabilitiesFor(PerformanceSettingType performanceType, GetHwpCapabilitiesResponse hwpCapabilities)
		{
			IntelSetHwpMsrRequest hwpSetMsrRequest = new IntelSetHwpMsrRequest();
			if (hwpCapabilities != null && hwpCapabilities.Success)
			{
				// On the 0–255 energy-performance preference scale, lower values lean toward
				// performance. Maximum uses 0, Auto 89 and Efficient 230. Each of these is used
				// only when CPUID reports EPP support; otherwise 128 remains, with SaveEppStatus
				// false.
				hwpSetMsrRequest.EnergyPerformancePreference = 128u;
				hwpSetMsrRequest.SaveEppStatus = false;
				hwpSetMsrRequest.PackageControl = false;
				hwpSetMsrRequest.EppValid = false;
				hwpSetMsrRequest.DesiderValid = false;
				hwpSetMsrRequest.MaximumValid = false;
				hwpSetMsrRequest.MinimumValid = false;
				// SaveValidBitsStatus simply follows whether package-level HWP is supported.
				if (_intelHwpService.IsHwpPackageSupported())
				{
					hwpSetMsrRequest.SaveValidBitsStatus = true;
				}
				else
				{
					hwpSetMsrRequest.SaveValidBitsStatus = false;
				}
				_processorInformationProvider.GetIntelCpuMinimumRatio();
				if (performanceType == PerformanceSettingType.Maximum)
				{
					hwpSetMsrRequest.IsValid = true;
					hwpSetMsrRequest.MinimumPerformance = hwpCapabilities.HighestPerformance;
					hwpSetMsrRequest.MaximumPerformance = hwpCapabilities.HighestPerformance;
					hwpSetMsrRequest.DesiredPerformance = hwpCapabilities.HighestPerformance;
					if (_cpuIdResponse.Success && _cpuIdResponse.PlatformCapabilities.HwpEppSupport == BitFieldStatus.Available)
					{
						hwpSetMsrRequest.EnergyPerformancePreference = 0u;
						hwpSetMsrRequest.SaveEppStatus = true;
					}
				}
				else if (performanceType == PerformanceSettingType.Efficient)
				{
					hwpSetMsrRequest.IsValid = true;
					hwpSetMsrRequest.MinimumPerformance = hwpCapabilities.LowestPerformance;
					hwpSetMsrRequest.MaximumPerformance = hwpCapabilities.HighestPerformance;
					hwpSetMsrRequest.DesiredPerformance = 0u;
					if (_cpuIdResponse.Success && _cpuIdResponse.PlatformCapabilities.HwpEppSupport == BitFieldStatus.Available)
					{
						hwpSetMsrRequest.EnergyPerformancePreference = 230u;
						hwpSetMsrRequest.SaveEppStatus = true;
					}
				}
				else if (performanceType == PerformanceSettingType.Auto)
				{
					hwpSetMsrRequest.IsValid = true;
					hwpSetMsrRequest.MinimumPerformance = hwpCapabilities.LowestPerformance;
					hwpSetMsrRequest.MaximumPerformance = hwpCapabilities.HighestPerformance;
					hwpSetMsrRequest.DesiredPerformance = 0u;
					if (_cpuIdResponse.Success && _cpuIdResponse.PlatformCapabilities.HwpEppSupport == BitFieldStatus.Available)
					{
						hwpSetMsrRequest.EnergyPerformancePreference = 89u;
						hwpSetMsrRequest.SaveEppStatus = true;
					}
				}
			}
			else
			{
				hwpSetMsrRequest.IsValid = false;
			}
			return hwpSetMsrRequest;
		}

		/// <summary>
		/// Accepts only an object whose exact type is PerformanceTypeEventArgs; the GetType
		/// equality check means subclasses are ignored. The activate-plan choice is stored in
		/// settings before the profile is applied, and a confirmation is shown after. Exceptions
		/// are only logged, so no confirmation appears on failure.
		/// </summary>
		private void setPerformanceTypeSettings_Click(object sender, EventArgs e)
		{
			try
			{
				if (e != null && e.GetType() == typeof(PerformanceTypeEventArgs))
				{
					_appSettingManager.PerformanceProfileTypeConfigureQcPlanOnApply = ((PerformanceTypeEventArgs)e).ActivateQcPowerPlan;
					SetPerformanceType(((PerformanceTypeEventArgs)e).PerformanceType, ((PerformanceTypeEventArgs)e).ActivateQcPowerPlan);
					ApplicationControlService.ShowInformationMessage(Strings.Get(107401779), this);
				}
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107402218), ex);
			}
		}

		/// <summary>
		/// Uses the same exact-type check as the dialog handler, then applies the profile through
		/// SetCpuIndicesToPerformanceType with true.
		/// </summary>
		private void OnPerformanceProfileType_Apply(object sender, EventArgs e)
		{
			try
			{
				if (e != null && e.GetType() == typeof(PerformanceTypeEventArgs))
				{
					PerformanceSettingType performanceType = ((PerformanceTypeEventArgs)e).PerformanceType;
					SetCpuIndicesToPerformanceType(performanceType, true);
				}
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107402173), ex);
			}
		}

		/// <summary>
		/// Removes the legacy-named startup task only when the lookup succeeds and reports the task
		/// present. Errors are logged and ignored.
		/// </summary>
		private void RemoveLegacyScheduledTask()
		{
			try
			{
				GetScheduledTaskByNameResponse scheduledTaskResponse = _systemService.GetScheduledTaskByName(_legacyScheduledTaskName);
				if (scheduledTaskResponse.Success && scheduledTaskResponse.IsPresent)
				{
					_systemService.StartApplicationTaskOnSystemStartupRemove(_legacyScheduledTaskName);
				}
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107402108), ex);
			}
		}

		/// <summary>
		/// Returns true both after saving and when the user cancels the dialog; false only on an
		/// exception. The suggested file name embeds the current time.
		/// </summary>
		private bool DoApplicationScreenCapture()
		{
			try
			{
				string fileTypeFilter = Strings.Get(107402047);
				string outputFileName = string.Format(Strings.Get(107402014), DateTime.Now.ToString(Strings.Get(107392139)));
				outputFileName = GetOutputFilePathDialog(outputFileName, fileTypeFilter);
				if (outputFileName != null)
				{
					// Width and Height are the form's outer size, so DrawToBitmap captures the
					// whole form, not just the client area.
					using (Bitmap clientArea = new Bitmap(base.Width, base.Height))
					{
						DrawToBitmap(clientArea, new Rectangle(0, 0, clientArea.Width, clientArea.Height));
						clientArea.Save(outputFileName);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107401469), ex);
				return false;
			}
		}

		/// <summary>
		/// Returns the path the user confirmed, or null when the dialog ends with anything other
		/// than OK. OverwritePrompt asks before replacing an existing file.
		/// </summary>
		private string GetOutputFilePathDialog(string initialFileName, string fileTypeFilter)
		{
			using (XtraSaveFileDialog saveDialog = new XtraSaveFileDialog())
			{
				saveDialog.Title = Strings.Get(107401400);
				saveDialog.InitialDirectory = Path.GetDirectoryName(initialFileName);
				saveDialog.FileName = initialFileName;
				saveDialog.Filter = fileTypeFilter;
				saveDialog.OverwritePrompt = true;
				saveDialog.StartPosition = FormStartPosition.CenterParent;
				if (saveDialog.ShowDialog() != DialogResult.OK)
				{
					return null;
				}
				initialFileName = saveDialog.FileName;
			}
			return initialFileName;
		}

		/// <summary>
		/// Formats the current, minimum, maximum or average reading in the configured unit. A null
		/// sensor, or one with no current value, gives the unit's format applied to 0. A valueType
		/// outside those four gives a fixed fallback string.
		/// </summary>
		private string ConvertTemperatureValue(ISensor sensor, SensorValueType valueType)
		{
			if (sensor != null && sensor.Value.HasValue && sensor.Value.HasValue)
			{
				if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
				{
					if (valueType == SensorValueType.Value)
					{
						return sensor.ValueFormatted(SensorValueFormattingType.Fahrenheit);
					}
					if (valueType == SensorValueType.Min)
					{
						return sensor.MinFormatted(SensorValueFormattingType.Fahrenheit);
					}
					if (valueType == SensorValueType.Max)
					{
						return sensor.MaxFormatted(SensorValueFormattingType.Fahrenheit);
					}
					if (valueType == SensorValueType.Avg)
					{
						return sensor.AverageFormatted(SensorValueFormattingType.Fahrenheit);
					}
					return Strings.Get(107401375);
				}
				if (valueType == SensorValueType.Value)
				{
					return sensor.ValueFormatted(SensorValueFormattingType.DegreesCelcius);
				}
				if (valueType == SensorValueType.Min)
				{
					return sensor.MinFormatted(SensorValueFormattingType.DegreesCelcius);
				}
				if (valueType == SensorValueType.Max)
				{
					return sensor.MaxFormatted(SensorValueFormattingType.DegreesCelcius);
				}
				if (valueType == SensorValueType.Avg)
				{
					return sensor.AverageFormatted(SensorValueFormattingType.DegreesCelcius);
				}
				return Strings.Get(107401375);
			}
			if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
			{
				return string.Format(Strings.Get(107401370), 0);
			}
			return string.Format(Strings.Get(107401325), 0);
		}

		/// <summary>
		/// Fahrenheit is computed as value*9/5+32, so 50 becomes 122. With isTjMaxTemperature the
		/// +32 is left out, so 50 becomes 90. Null and exactly 0 both print as 0 in either unit.
		/// Celsius values are printed unchanged.
		/// </summary>
		private string ConvertTemperatureValue(float? temperatureValue, bool isTjMaxTemperature)
		{
			if (_temperatureUnitType == TemperatureUnitType.Fahrenheit)
			{
				if (temperatureValue.HasValue && temperatureValue.HasValue && temperatureValue != 0f)
				{
					if (!isTjMaxTemperature)
					{
						return string.Format(Strings.Get(107401370), temperatureValue * 9f / 5f + 32f);
					}
					return string.Format(Strings.Get(107401370), temperatureValue * 9f / 5f);
				}
				return string.Format(Strings.Get(107401370), 0);
			}
			if (temperatureValue.HasValue && temperatureValue.HasValue && temperatureValue != 0f)
			{
				return string.Format(Strings.Get(107401325), temperatureValue);
			}
			return string.Format(Strings.Get(107401325), 0);
		}

		/// <summary>
		/// Treats null, disposed, or an exception while checking as true, so callers can use a
		/// false result as permission to touch the control.
		/// </summary>
		private bool ControlNullOrDisposed(Control control)
		{
			try
			{
				if (control != null && !control.IsDisposed)
				{
					return false;
				}
			}
			catch (Exception)
			{
			}
			return true;
		}

		/// <summary>
		/// The null checks let this be called before the logger or settings exist. Nothing is
		/// written unless verbose logging is on, and any error is swallowed.
		/// </summary>
		private void VerboseLog(string message)
		{
			try
			{
				if (_logger != null && _appSettingManager != null && _appSettingManager.VerboseLoggingEnabled)
				{
					_logger.Information(string.Format(Strings.Get(107401312), message));
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Resets only minimum, maximum and average on each CPU sensor, then resets the monitor
		/// control's copy. The monitor reset runs even when the CPU has no sensors.
		/// </summary>
		public void ResetSensorMinMaxData()
		{
			try
			{
				if (_cpu != null && _cpu.Sensors != null && _cpu.Sensors.Count > 0)
				{
					_cpu.Sensors.ForEach(delegate(ISensor s)
					{
						s.ResetMinMaxAvg();
					});
				}
				CtrlSensorMonitor?.ResetSensorMinMaxData(true);
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107401331), ex);
			}
		}

		/// <summary>
		/// Clears all sensor data, which goes further than ResetSensorMinMaxData, and empties the
		/// main control's value collection. It does nothing at all when _cpu is null.
		/// </summary>
		private void ResetAllCpuSensorData()
		{
			try
			{
				if (_cpu != null)
				{
					if (_cpu.Sensors != null && _cpu.Sensors.Count > 0)
					{
						_cpu.Sensors.ForEach(delegate(ISensor s)
						{
							s.ResetAllData();
						});
					}
					ucProcessorMain?.ClearSensorValueCollection();
					CtrlSensorMonitor?.ResetSensorMinMaxData(true);
				}
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107401270), ex);
			}
		}

		/// <summary>
		/// ucProcessorMain is used without a null check and must already exist; the charts control
		/// may be absent.
		/// </summary>
		private void ResetApplicationChartData()
		{
			ucProcessorMain.ResetApplicationChartData();
			if (CtrlDataCharts != null)
			{
				CtrlDataCharts?.ResetApplicationChartData();
			}
		}

		/// <summary>
		/// After a Yes answer, each existing page control restores its default layout. When the
		/// charts or sensor monitor control does not exist yet, its saved layout file is deleted
		/// instead.
		/// </summary>
		private void RestoreApplicationUiToDefault()
		{
			try
			{
				if (XtraMessageBox.Show(Strings.Get(107401669), Strings.Get(107401612), MessageBoxButtons.YesNo, MessageBoxIcon.Question, DefaultBoolean.True) == DialogResult.Yes)
				{
					if (ucProcessorMain != null)
					{
						ucProcessorMain.RestoreDefaultControlLayout();
					}
					if (ucSystemMemory != null)
					{
						ucSystemMemory.RestoreDefaultControlLayout();
					}
					if (CtrlDataCharts != null)
					{
						CtrlDataCharts?.RestoreDefaultControlLayout();
					}
					else if (File.Exists(ApplicationPath.PathToApplicationChartsLayoutFile))
					{
						File.Delete(ApplicationPath.PathToApplicationChartsLayoutFile);
					}
					if (CtrlSensorMonitor != null)
					{
						CtrlSensorMonitor.RestoreDefaultControlLayout();
					}
					else if (File.Exists(ApplicationPath.PathToBarLayoutFileForMonitorCtrl))
					{
						File.Delete(ApplicationPath.PathToBarLayoutFileForMonitorCtrl);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107401579), ex);
				ShowException(ex, Strings.Get(107401579), invoke: false);
			}
		}

		/// <summary>
		/// Saves the layout of the selected page only. It runs only when save-on-exit is enabled
		/// and the constructor completed successfully.
		/// </summary>
		private void SaveDockPanelLayoutForSelectedPage()
		{
			try
			{
				if (_appSettingManager.PanelSaveLayoutOnApplicationExit && _appConstructorExecSuccess)
				{
					if (_selectedPage == ApplicationPageType.Home)
					{
						ucProcessorMain?.SaveControlLayoutToFile();
					}
					else if (_selectedPage == ApplicationPageType.Charts)
					{
						CtrlDataCharts?.SaveControlLayoutToFile();
					}
					else if (_selectedPage == ApplicationPageType.Memory)
					{
						ucSystemMemory?.SaveControlLayoutToFile();
					}
					else if (_selectedPage == ApplicationPageType.Monitor)
					{
						CtrlSensorMonitor?.SaveControlLayoutToFile();
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107401530), ex);
			}
		}

		/// <summary>
		/// Sets the sensor polling interval in milliseconds from core count and vendor. For
		/// example: 24 Intel cores gives 250, 24 other cores 450, 8 Intel 700, 8 other 750, and 4
		/// cores of any vendor 850. A null _cpu leaves the interval unchanged.
		/// </summary>
		private void InitializeTimerInterval()
		{
			if (_cpu != null)
			{
				if (_cpu.NumberOfCpuCores >= 20)
				{
					if (_cpu.Vendor == CpuVendor.Intel)
					{
						sensorTimer.Interval = 250;
					}
					else
					{
						sensorTimer.Interval = 450;
					}
				}
				else if (_cpu.NumberOfCpuCores >= 6)
				{
					if (_cpu.Vendor == CpuVendor.Intel)
					{
						sensorTimer.Interval = 700;
					}
					else
					{
						sensorTimer.Interval = 750;
					}
				}
				else if (_cpu.NumberOfCpuCores < 6)
				{
					sensorTimer.Interval = 850;
				}
			}
		}

		/// <summary>
		/// Acts only when the newly selected page is Home and the previous page was one of the
		/// power plan pages or the Intel settings page. In that case the main control is refreshed.
		/// </summary>
		private void PerformUserCtrlAction(ApplicationPageType previousPage, ApplicationPageType selectedPage)
		{
			if (selectedPage != ApplicationPageType.Home)
			{
				return;
			}
			if (previousPage == ApplicationPageType.PowerPlanSettings || previousPage == ApplicationPageType.PowerPlanManage || previousPage == ApplicationPageType.PowerPlanCompare || previousPage == ApplicationPageType.IntelCpuSettings)
			{
				if (ucProcessorMain != null)
				{
					ucProcessorMain.RefreshData();
				}
			}
		}

		/// <summary>
		/// Waits at most 20 ms for the core parking lock and skips this round if the lock is busy.
		/// The sensor list is bound on the UI thread while the lock is held. The finally block
		/// releases the lock even if Invoke throws.
		/// </summary>
		private void QueryCoreParkingSensors()
		{
			if (_sensorCollectionCoreParking != null && _coreParkingInitialized && Monitor.TryEnter(_syncCoreParkingSensors, 20))
			{
				try
				{
					Invoke((MethodInvoker)delegate
					{
						ucProcessorMain.CoreParkingController.CoreParkingDistributionDataSource = _sensorCollectionCoreParking.Sensors;
					});
				}
				finally
				{
					Monitor.Exit(_syncCoreParkingSensors);
				}
			}
		}

		/// <summary>
		/// Forces a full collection, then waits for pending finalizers; errors are logged.
		/// </summary>
		private void RunGc()
		{
			try
			{
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}
			catch (Exception ex)
			{
				_logger.Error(Strings.Get(107400897), ex);
			}
		}

		/// <summary>
		/// Runs skin setup before palette setup, in this order.
		/// </summary>
		private void InitializeApplicationStyles()
		{
			InitializeSkinControl();
			InitializeApplicationSkin();
			InitializeAvailablePalettes();
			InitializeApplicationPalette();
		}

		/// <summary>
		/// Every item in the gallery groups after the first follows isEnabled. In the first group,
		/// only when it has at least four items, items from index 2 on follow isEnabled and the
		/// first two are left as they are. _applicationRestrictedPalettes is cleared on enable. It
		/// is then set to the first group's items whenever there are at least two groups and the
		/// first group is not empty.
		/// </summary>
		private void EnableApplicationSkins(SkinPaletteDropDownButtonItem skinItem, bool isEnabled)
		{
			if (isEnabled)
			{
				_applicationRestrictedPalettes = null;
			}
			GalleryDropDown appGallery = skinItem.DropDownControl as GalleryDropDown;
			GalleryItemGroupCollection itemGroupCollection = appGallery?.Gallery?.Groups;
			if (itemGroupCollection != null && itemGroupCollection.Count > 1)
			{
				for (int k = 1; k < itemGroupCollection.Count; k++)
				{
					GalleryItemGroup paletteGroup = itemGroupCollection[k];
					if (paletteGroup != null && paletteGroup.Items != null)
					{
						for (int j = 0; j < paletteGroup.Items.Count; j++)
						{
							GalleryItem galleryItemObj = paletteGroup.Items[j];
							if (galleryItemObj != null)
							{
								galleryItemObj.Enabled = isEnabled;
							}
						}
					}
				}
				GalleryItemGroup galleryItemGroup = itemGroupCollection[0];
				if (galleryItemGroup != null && galleryItemGroup.Items != null && galleryItemGroup.Items.Count > 0)
				{
					_applicationRestrictedPalettes = galleryItemGroup.Items;
					if (galleryItemGroup.Items.Count >= 4)
					{
						for (int i = 0; i < galleryItemGroup.Items.Count; i++)
						{
							GalleryItem item = galleryItemGroup.Items[i];
							if (item != null && i >= 2)
							{
								item.Enabled = isEnabled;
							}
						}
					}
				}
			}
		}
	}
}
