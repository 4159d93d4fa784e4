/*
 * Frees system memory on a worker thread, loads the driver and takes the processor sensor object,
 * and builds performance counters that report whether each logical core is parked. Background work
 * passes control state back to the UI thread through Invoke. In
 * ConfigurePerformanceCounterControls the counters are probed, then built, and only then is the
 * core-parking timer started. ReadCpuPerformanceCounterData reads those counters and hands the
 * values to InitializeCoreParkingCollectionSensors, which updates the shared sensor collection and
 * the enabled and parked counts under one lock. The remaining methods format the memory
 * auto-cleanup status, show and color the tray alert, and measure the display scale.
 */
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Contract;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.FluentDesignSystem;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Runtime;
using DevExpress.XtraEditors;
using Melnezo.Quickcpu.Infrastructure.Model;
using Melnezo.Quickcpu.Infrastructure.Service;
using Microsoft.Win32;
using Processor.Management.Cpu.Service;
using Processor.Management.Cpu.Service.Message;
using Processor.Management.Model;
using Processor.Management.Model.Sensors;
using SmartAssembly.StringsEncoding;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace MelneZo.QuickCPU
{
  public partial class FormMain : FluentDesignForm, ISettingMonitorDataProvider
  {
    /// <summary>
    /// Each flag selects one cleanup step, and the steps run in a fixed order: working sets, then
    /// system cache, then standby list. When eventOwnerAlertDialog is true, the clean-memory link
    /// and memory labels are locked for the whole run and released afterwards.
    /// </summary>
    private void CleanMemory(bool eventOwnerAlertDialog = false, bool cleanWorkingSet = true, bool cleanSystemCache = true, bool cleanStandbyList = true)
    {
      // This outer try only covers queuing the work item, because the method returns before the
      // cleanup itself runs.
      try
      {
        // The cleanup runs on a thread-pool thread so the UI is not blocked, and the caller gets
        // no result back.
        ThreadPool.QueueUserWorkItem((o) =>
        {
          try
          {
            if (eventOwnerAlertDialog)
            {
              CleanMemorySetControlState(false);
            }

            if (cleanWorkingSet)
            {
              // A result with Success false is only logged, and the next step still runs. An
              // exception, however, skips every remaining step and goes to the catch below.
              var rsEmptyProcessWorkingSetInfo = _systemMemoryService.EmptyProcessesWorkingSet();
              if (!rsEmptyProcessWorkingSetInfo.Success)
              {
                VerboseLog(rsEmptyProcessWorkingSetInfo.Message);
              }
            }

            if (cleanSystemCache)
            {
              var rsClearSystemCacheInfo = _systemMemoryService.ClearSystemCache();
              if (!rsClearSystemCacheInfo.Success)
              {
                VerboseLog(rsClearSystemCacheInfo.Message);
              }
            }

            if (cleanStandbyList)
            {
              var rsClearStandByListInfo = _systemMemoryService.ClearSystemStandbyPages();
              if (!rsClearStandByListInfo.Success)
              {
                VerboseLog(rsClearStandByListInfo.Message);
              }
            }
          }
          catch (Exception workerEx)
          {
            _logger.Error(Strings.Get(107206286), workerEx);
          }
          finally
          {
            // The finally block re-enables the controls even when a step threw, so the link never
            // stays disabled after a failed run.
            if (eventOwnerAlertDialog)
            {
              CleanMemorySetControlState(true);
            }
          }
        });
      }
      catch (Exception ex)
      {
        _logger.Error(Strings.Get(107407229), ex);
      }
    }
    /// <summary>
    /// Passing false disables the clean-memory link and turns both memory value labels red. Passing
    /// true re-enables the link and restores the labels to _alertCtrlLabelBrushColor.
    /// </summary>
    private void CleanMemorySetControlState(bool enabled)
    {
      try
      {
        if (enabled)
        {
          // Invoke marshals the change to the UI thread and blocks the calling worker until it
          // finishes. This matters because CleanMemory calls this method from a pool thread.
          Invoke(new MethodInvoker(() =>
          {
            // Each control is checked first because the alert form's labels may already be gone
            // when the worker finishes.
            if (!ControlNullOrDisposed(linkCleanMemory))
            {
              linkCleanMemory.Enabled = true;
            }
            if ((!ControlNullOrDisposed(lblAlertMemoryUsed)) && (!ControlNullOrDisposed(lblAlertMemoryAvailable)))
            {
              lblAlertMemoryUsed.ForeColor = _alertCtrlLabelBrushColor;
              lblAlertMemoryAvailable.ForeColor = _alertCtrlLabelBrushColor;
            }
          }));
        }
        else
        {
          Invoke(new MethodInvoker(() =>
          {
            if (!ControlNullOrDisposed(linkCleanMemory))
            {
              linkCleanMemory.Enabled = false;
            }
            if ((!ControlNullOrDisposed(lblAlertMemoryUsed)) && (!ControlNullOrDisposed(lblAlertMemoryAvailable)))
            {
              lblAlertMemoryUsed.ForeColor = Color.Red;
              lblAlertMemoryAvailable.ForeColor = Color.Red;
            }
          }));
        }
      }
      catch (Exception ex)
      {
        // A failed Invoke, for example after the form's handle is gone, is only verbose-logged, so
        // the memory cleanup is not disturbed.
        VerboseLog(string.Format(Strings.Get(107407184), ex.Message ?? string.Empty));
      }
    }
    private void InvalidateMemoryMonitorStatusReport()
    {
      // Nothing is written while the auto-cleanup monitor is off, so the subtitle keeps whatever
      // text it had before.
      if (IsMemoryAutoCleanupMonitorEnabled)
      {
        // DateTime.MinValue means cleanup has never run. A timestamp that is not earlier than now
        // also takes the else branch.
        if ((MemoryAutoCleanupLastPerformed != DateTime.MinValue) && (MemoryAutoCleanupLastPerformed < DateTime.Now))
        {
          TimeSpan diff = DateTime.Now - MemoryAutoCleanupLastPerformed;
          // The days format is used only when at least one whole day has passed. For example, an
          // elapsed time of 1 day 3:04:05 uses the days format with the values 1, 3, 4 and 5,
          // while 3:04:05 uses the shorter format with 3, 4 and 5.
          if (diff.Days > 0)
          {
            ucSystemMemory.SetMemoryPieChartViewSubTitle = string.Format(Strings.Get(107406579), diff.Days, diff.Hours, diff.Minutes, diff.Seconds);
          }
          else
          {
            ucSystemMemory.SetMemoryPieChartViewSubTitle = string.Format(Strings.Get(107406494), diff.Hours, diff.Minutes, diff.Seconds);
          }
        }
        else
        {
          ucSystemMemory.SetMemoryPieChartViewSubTitle = Strings.Get(107406417);
        }
      }
    }
    /// <summary>
    /// Returns true when the driver loaded now or was already running. A real failure is always
    /// logged, but the user sees a dialog only when the message maps to an exception type other
    /// than None.
    /// </summary>
    private bool LoadDriver()
    {
      var rsLoadDriver = _processorInformationProvider.LoadDriver();
      if ((!rsLoadDriver.Success) && (!rsLoadDriver.DriverServiceWasAlreadyInitialized))
      {
        _logger.Error(Strings.Get(107406392), rsLoadDriver.Message, rsLoadDriver.StackTrace);
        var rsExceptionType = GetExceptionTypeForDriverLoadFailure(rsLoadDriver.Message);
        if (rsExceptionType != ExceptionType.None)
        {
          ShowException(rsLoadDriver.Message, rsLoadDriver.StackTrace, Strings.Get(107406823), rsExceptionType);
        }
      }
      return rsLoadDriver.Success || rsLoadDriver.DriverServiceWasAlreadyInitialized;
    }
    /// <summary>
    /// Initialize the processor attribute used for reading Sensor data.
    /// </summary>
    private bool InitializeCpuHardware()
    {
      // Nothing is configured when InitializeProcessor fails or leaves _cpu null, and the method
      // then returns false.
      if (InitializeProcessor() && (_cpu != null))
      {
        // The temperature unit is applied before the sensor data is reset, so the reset runs with
        // the user's chosen unit.
        if (_appSettingManager.TemperatureUnitFahrenheit)
        {
          SetProcessorSensorFormattingType(SensorValueFormattingType.Fahrenheit);
        }
        else
        {
          SetProcessorSensorFormattingType(SensorValueFormattingType.Celsius);
        }
        _cpu.Invalidate();
        ResetAllCpuSensorData();
        _cpu.Invalidate();
        return true;
      }
      return false;
    }
    /// <summary>
    /// On success _cpu is replaced. On any failure, whether an unsuccessful result, a null
    /// processor or an exception, _cpu is left as it was, the error is logged, and the method
    /// returns false.
    /// </summary>
    private bool InitializeProcessor()
    {
      try
      {
        var rsGetProcessorSensorInfo = _processorInformationProvider.GetProcessorSensorInformation();
        if (rsGetProcessorSensorInfo.Success)
        {
          if (rsGetProcessorSensorInfo.Processor != null)
          {
            _cpu = rsGetProcessorSensorInfo.Processor;
            return true;
          }
          _logger.Error(Strings.Get(107406806));
        }
        else
        {
          _logger.Error(Strings.Get(107406661),
                                      rsGetProcessorSensorInfo.Message,
                                      rsGetProcessorSensorInfo.StackTrace);
        }
      }
      catch (Exception ex)
      {
        _logger.Error(Strings.Get(107406604), ex);
      }
      return false;
    }
    private void StartQueryCpuCoreParkingStatus()
    {
      // The flag is set before the timer starts, so the first tick already sees core parking as
      // initialized.
      _coreParkingInitialized = true;
      coreParkingTimer.Start();
    }
    /// <summary>
    /// The setup runs on a long-running task because probing and building the counters can take a
    /// while. The loading panel stays visible until the timer starts or setup fails.
    /// </summary>
    private void ConfigurePerformanceCounterControls()
    {
      try
      {
        Task.Factory.StartNew(() =>
        {
          try
          {
            ucProcessorMain.CoreParkingController.ShowGridLoadingPanel(true);
            ucProcessorMain.SetCoreParkingLabelControlsToInitState(true);
            // Probing comes first so that a rebuild of the counter registry cache, if one is
            // needed, happens before the category and counter existence checks.
            ProbeForInitializingPerformanceCounters();
            if (InitializePerformanceCounterChartControlCollection())
            {
              ucProcessorMain.SetCoreParkingLabelControlsToInitState(false);
              // The timer is started through Invoke so that it starts on the UI thread rather than
              // on the task's thread.
              Invoke(new MethodInvoker(() =>
              {
                StartQueryCpuCoreParkingStatus();
              }));
            }
            else
            {
              ucProcessorMain.SetCoreParkingLabelControlsToInitState(false);
              ucProcessorMain.CoreParkingController.ShowGridLoadingPanel(false);
            }
          }
          catch (Exception counterEx)
          {
            // Failures inside the task are logged and shown to the user. The labels and loading
            // panel are then reset so the grid is not left stuck in its loading state.
            _logger.Error(Strings.Get(107360273), counterEx);
            ShowException(counterEx, Strings.Get(107360273), true);
            ucProcessorMain.SetCoreParkingLabelControlsToInitState(false);
            ucProcessorMain.CoreParkingController.ShowGridLoadingPanel(false);
          }
        }, TaskCreationOptions.LongRunning);
      }
      catch (Exception ex)
      {
        _logger.Error(Strings.Get(107406067), ex);
        ShowException(ex, Strings.Get(107406067), false);
        ucProcessorMain.CoreParkingController.ShowGridLoadingPanel(false);
      }
    }
    /// <summary>
    /// Reads one counter value once, only to find out whether the counters work. On any exception,
    /// the registry cache is rebuilt and the outcome is logged. Nothing is rethrown, so the caller
    /// always goes on to its existence checks.
    /// </summary>
    private void ProbeForInitializingPerformanceCounters()
    {
      try
      {
        using (var counter = new PerformanceCounter
        {
          CategoryName = Strings.Get(107406010),
          CounterName = Strings.Get(107405981),
          InstanceName = string.Format(Strings.Get(107405928), Strings.Get(107405951))
        })
        {
          counter.NextValue();
        }
      }
      catch (Exception ex)
      {
        _logger.Error(Strings.Get(107405946), ex);
        _logger.Information(Strings.Get(107405857));
        var rsRegistryCache = _systemService.RebuildRegistryCache();
        _logger.Information(string.Format(Strings.Get(107405848), rsRegistryCache.Success.ToString()));
        // This default message is logged when the rebuild returns no output.
        var strOutput = Strings.Get(107387214);
        if (rsRegistryCache.Output != null)
        {
          strOutput = rsRegistryCache.Output;
        }
        _logger.Information(string.Format(Strings.Get(107406299), strOutput));
      }
    }
    /// <summary>
    /// Returns true only when both the category and the counter exist. In that case the counter
    /// list and the core-parking sensor collection are rebuilt from scratch. If either is missing,
    /// the previous fields are left untouched.
    /// </summary>
    private bool InitializePerformanceCounterChartControlCollection()
    {
      bool success = true;
      string categoryName = Strings.Get(107406010);
      string counterName = Strings.Get(107405981);
      if (PerformanceCounterCategory.Exists(categoryName))
      {
        if (PerformanceCounterCategory.CounterExists(counterName, categoryName))
        {
          _listOfCountersParkingStatus = new List<PerformanceCounter>();
          int numberOfLogicalProcessors = _cpuBasicInformation.NumberOfLogicalCores;
          var rsListOfPCInstances = _processorInformationProvider.GetListOfPerfCounterInstances(categoryName);
          // The sensor collection is built from the processor's own per-core sensors only when its
          // logical processor count matches the basic information. Otherwise a plain collection of
          // that many items is built.
          if ((_cpu != null) && (_cpu.NumberOfLogicalProcessors == numberOfLogicalProcessors))
          {
            _sensorCollectionCoreParking = new SensorCollection(_cpu.CreateSensorCollectionForAllCpuCores(SensorType.CPUCoreParking, true, true));
          }
          else
          {
            _sensorCollectionCoreParking = new SensorCollection(numberOfLogicalProcessors, SensorType.CPUCoreParking, Strings.Get(107406214));
          }

          // The average time range is a nullable setting and is applied only when it has a value.
          // Otherwise the collection keeps its own default.
          if (_appSettingManager.SensorAverageValueTimeRangeInMinutes != null)
          {
            _sensorCollectionCoreParking.TimeRangeForAverageSensorValue = (int)_appSettingManager.SensorAverageValueTimeRangeInMinutes;
          }
          if (rsListOfPCInstances.Success && (rsListOfPCInstances.CounterInstances != null) && (rsListOfPCInstances.CounterInstances.Count > 0))
          {
            var lstCounterInstances = rsListOfPCInstances.CounterInstances;
            // Having fewer instances than logical cores is only noted. Every returned instance
            // still gets a counter, so the list can be shorter than the core count.
            if (numberOfLogicalProcessors > lstCounterInstances.Count)
            {
              _logger.Information(Strings.Get(107406237));
            }
            foreach (var instance in lstCounterInstances)
            {
              // Each instance name is built from the two parts of the tuple the provider returned.
              var pCounter = new PerformanceCounter
              {
                CategoryName = categoryName,
                CounterName = counterName,
                InstanceName = string.Format(Strings.Get(107406172), instance.Item1, instance.Item2)
              };
              _listOfCountersParkingStatus.Add(pCounter);
            }
          }
          else
          {
            if (!rsListOfPCInstances.Success)
            {
              _logger.Error(Strings.Get(107406127), rsListOfPCInstances.Message, rsListOfPCInstances.StackTrace);
            }
            // When the instance list is unavailable or empty, the method falls back to one counter
            // per logical core, named by index from 0 to numberOfLogicalProcessors minus 1.
            for (int i = 0; i < numberOfLogicalProcessors; i++)
            {
              var counter = new PerformanceCounter
              {
                CategoryName = categoryName,
                CounterName = counterName,
                InstanceName = string.Format(Strings.Get(107405928), i.ToString())
              };
              _listOfCountersParkingStatus.Add(counter);
            }
          }
        }
        else
        {
          success = false;
          _logger.Error(Strings.Get(107405538));
        }
      }
      else
      {
        success = false;
        _logger.Error(Strings.Get(107405481));
      }
      return success;
    }
    /// <summary>
    /// Does nothing until the counter list has been built and holds at least one counter.
    /// </summary>
    private void ReadCpuPerformanceCounterData()
    {
      if ((_listOfCountersParkingStatus != null) && (_listOfCountersParkingStatus.Count > 0))
      {
        var assignedNumberOfLogicalCores = _cpuBasicInformation.NumberOfLogicalCores;
        var listOfPCsCount = _listOfCountersParkingStatus.Count;
        var lstParkingStates = new List<int>();

        // The number of counters read is capped at the logical core count when that count is
        // positive. For example, 16 counters with 12 cores reads only the first 12. With a core
        // count of 0, every counter is read.
        if ((listOfPCsCount > assignedNumberOfLogicalCores) && (assignedNumberOfLogicalCores > 0))
        {
          listOfPCsCount = assignedNumberOfLogicalCores;
        }

        for (int x = 0; x < listOfPCsCount; x++)
        {
          // NextValue returns a float, and the cast to int drops any fraction before the value is
          // stored as a parking state.
          lstParkingStates.Add((int)_listOfCountersParkingStatus[x].NextValue());
        }
        InitializeCoreParkingCollectionSensors(lstParkingStates);
      }
    }

    /// <summary>
    /// State i goes into sensor item i, so the list order must match the order of the collection's
    /// cores.
    /// </summary>
    private void InitializeCoreParkingCollectionSensors(List<int> lstParkingState)
    {
      if ((lstParkingState != null) && (lstParkingState.Count > 0))
      {
        // The lock keeps the sensor updates and both counts consistent with one another for any
        // reader using the same lock.
        lock (_syncCoreParkingSensors)
        {
          int parkedCores = 0;
          int enabledCores = 0;

          for (int i = 0; i < lstParkingState.Count; i++)
          {
            _sensorCollectionCoreParking.UpdateCollectionItem(i, lstParkingState[i]);
            // Only 0 counts as an enabled core, and any other value counts as parked. For example,
            // states [0, 1, 0, 2] give 2 enabled and 2 parked cores.
            if (lstParkingState[i] == 0)
            {
              enabledCores++;
            }
            else
            {
              parkedCores++;
            }
          }
          _numberOfEnabledCores = enabledCores;
          _numberOfParkedCores = parkedCores;
        }
      }
    }
    /// <summary>
    /// A click shows the alert only when _mouseClickEventSingle is set, while a mouse-over skips
    /// that check. Both paths need tray notifications to be enabled, no alert already open and no
    /// pending alert-data error.
    /// </summary>
    private void ShowAlertNotification(bool mouseOverEvent = false)
    {
      try
      {
        if (!mouseOverEvent)
        {
          if (_mouseClickEventSingle && _systemTrayNotificationEnabled && !IsAlertFormActive && !_invalidateAlertControlDataError)
          {
            _alertInformation = new AlertInfo("", "");
            // The active flag is set before Show, so a second event arriving meanwhile does not
            // open another alert.
            IsAlertFormActive = true;
            alertControl.Show(this, _alertInformation);
          }
        }
        else
        {
          if (_systemTrayNotificationEnabled && !IsAlertFormActive && !_invalidateAlertControlDataError)
          {
            _alertInformation = new AlertInfo("", "");
            IsAlertFormActive = true;
            alertControl.Show(this, _alertInformation);
          }
        }
      }
      catch (Exception ex)
      {
        _logger.Error(Strings.Get(107405416), ex);
      }
    }
    private void InitializeAlertControlCaption()
    {
      try
      {
        // The caption is set through Invoke because labels must be updated on the UI thread.
        Invoke(new MethodInvoker(() =>
        {
          // The header uses the formatted CPU name when the provider returns a non-empty one,
          // falls back to the raw name otherwise, and uses a fixed text when there is no processor
          // or its name is empty.
          if ((_cpu != null) && (_cpu.Name != string.Empty))
          {
            var formattedCpuName = _processorInformationProvider.GetCpuFormattedName(_cpu.Name);
            if ((null != formattedCpuName) && (string.Empty != formattedCpuName))
            {
              lblAlertCpuHeaderText.Text = formattedCpuName;
            }
            else
            {
              lblAlertCpuHeaderText.Text = _cpu.Name;
            }
          }
          else
          {
            lblAlertCpuHeaderText.Text = Strings.Get(107405753);
          }
        }));
      }
      catch (Exception ex)
      {
        _logger.Error(Strings.Get(107405375), ex);
      }
    }
    /// <summary>
    /// Color.Empty is replaced with white, so the labels never receive an unset color. Each label
    /// is checked on its own, so a missing or disposed label is skipped without affecting the rest.
    /// </summary>
    private void SetSysTrayNotificationControlForeColor(Color ctrlColor)
    {
      if (ctrlColor == Color.Empty)
      {
        ctrlColor = Color.White;
      }
      if (!ControlNullOrDisposed(lblAlertCpuHeaderText))
      {
        lblAlertCpuHeaderText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuUtilizationText))
      {
        lblAlertCpuUtilizationText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuUtilizationCoresPText))
      {
        lblAlertCpuUtilizationCoresPText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuUtilizationCoresEText))
      {
        lblAlertCpuUtilizationCoresEText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuClockText))
      {
        lblAlertCpuClockText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuClockCoresPText))
      {
        lblAlertCpuClockCoresPText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuClockCoresEText))
      {
        lblAlertCpuClockCoresEText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuTemperatureText))
      {
        lblAlertCpuTemperatureText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuTjMaxDistTemperatureText))
      {
        lblAlertCpuTjMaxDistTemperatureText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuPowerPackageText))
      {
        lblAlertCpuPowerPackageText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuPowerCoresText))
      {
        lblAlertCpuPowerCoresText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertmemoryHeaderText))
      {
        lblAlertmemoryHeaderText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryInstalledText))
      {
        lblAlertMemoryInstalledText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryTotalText))
      {
        lblAlertMemoryTotalText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryLimitText))
      {
        lblAlertMemoryLimitText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryAvailableText))
      {
        lblAlertMemoryAvailableText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryUsedText))
      {
        lblAlertMemoryUsedText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryCommitedText))
      {
        lblAlertMemoryCommitedText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuUtilization))
      {
        lblAlertCpuUtilization.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuUtilizationCoresP))
      {
        lblAlertCpuUtilizationCoresP.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuUtilizationCoresE))
      {
        lblAlertCpuUtilizationCoresE.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuClock))
      {
        lblAlertCpuClock.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuClockCoresP))
      {
        lblAlertCpuClockCoresP.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuClockCoresE))
      {
        lblAlertCpuClockCoresE.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuTemperature))
      {
        lblAlertCpuTemperature.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuTjMaxDistTemperature))
      {
        lblAlertCpuTjMaxDistTemperature.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuPowerPackage))
      {
        lblAlertCpuPowerPackage.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuPowerCores))
      {
        lblAlertCpuPowerCores.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertCpuPowerDram))
      {
        lblAlertCpuPowerDram.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryInstalled))
      {
        lblAlertMemoryInstalled.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryTotal))
      {
        lblAlertMemoryTotal.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryLimit))
      {
        lblAlertMemoryLimit.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryAvailable))
      {
        lblAlertMemoryAvailable.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryUsed))
      {
        lblAlertMemoryUsed.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertMemoryCommited))
      {
        lblAlertMemoryCommited.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuHeaderText))
      {
        lblAlertGpuHeaderText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuCoreTemperatureText))
      {
        lblAlertGpuCoreTemperatureText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuPowerText))
      {
        lblAlertGpuPowerText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuCoreClockText))
      {
        lblAlertGpuCoreClockText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuMemoryClockText))
      {
        lblAlertGpuMemoryClockText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuCoreVoltageText))
      {
        lblAlertGpuCoreVoltageText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuCoreUtilizationText))
      {
        lblAlertGpuCoreUtilizationText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuFrameUtilizationText))
      {
        lblAlertGpuFrameUtilizationText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuMemoryUtilizationText))
      {
        lblAlertGpuMemoryUtilizationText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuHotSpotText))
      {
        lblAlertGpuHotSpotText.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuCoreTemperature))
      {
        lblAlertGpuCoreTemperature.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuPower))
      {
        lblAlertGpuPower.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuCoreClock))
      {
        lblAlertGpuCoreClock.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuMemoryClock))
      {
        lblAlertGpuMemoryClock.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuCoreVoltage))
      {
        lblAlertGpuCoreVoltage.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuCoreUtilization))
      {
        lblAlertGpuCoreUtilization.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuFrameUtilization))
      {
        lblAlertGpuFrameUtilization.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuMemoryUtilization))
      {
        lblAlertGpuMemoryUtilization.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(lblAlertGpuHotSpot))
      {
        lblAlertGpuHotSpot.ForeColor = ctrlColor;
      }
      if (!ControlNullOrDisposed(linkCleanMemory))
      {
        linkCleanMemory.Appearance.LinkColor = ctrlColor;
        // The default look and feel is turned off so that the link and hover colors set here take
        // effect.
        linkCleanMemory.LookAndFeel.UseDefaultLookAndFeel = false;
        var argb = ctrlColor.ToArgb();
        // The hover color is found by subtracting 5000 from the packed ARGB integer. For white, -1
        // becomes -5001, which is 0xFFFFEC77: alpha 255, red 255, green 236, blue 119.
        linkCleanMemory.AppearanceHovered.ForeColor = Color.FromArgb(argb - 5000);
        linkCleanMemory.AppearanceHovered.Options.UseForeColor = true;
      }
    }
    /// <summary>
    /// Returns the vertical DPI divided by 96, so 144 DPI gives 1.5. If the graphics object cannot
    /// be created, the error is logged and 0 is returned, and callers must handle that zero.
    /// </summary>
    private float GetDpiScalingFactor()
    {
      float dpiScalingFactor = 0;
      try
      {
        using (var graphics = CreateGraphics())
        {
          dpiScalingFactor = graphics.DpiY / 96;
        }
      }
      catch (Exception ex)
      {
        _logger.Error(Strings.Get(107405818), ex);
      }
      return dpiScalingFactor;
    }
  }
}
