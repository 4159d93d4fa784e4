/*
 * Detects the first GPU through a GpuService, reports which of a fixed set of its sensors exist,
 * and reads their current values. Each sensor is found by its SensorType plus an exact name taken
 * from the Properties.Text resources. Each Get…Sensor method returns null when nothing matches,
 * and each Get…Value method returns 0.0 when the sensor or its reading is missing.
 * GetGpuBasicSensorAvailibility closes any earlier GpuService, creates a new one, keeps it in
 * _gpuService and puts the first GPU's IHardwareDevice in the response, and that device can then
 * be passed to the getters. CloseResources releases the held service, and GetGpuModelNameOnly
 * shortens a device name to its model part.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Processor.Management.Graphics;
using Processor.Management.Model.Sensors;
using Processor.Management.Model;
using MelneZo.QuickCPU.Service.Message;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Holds at most one GpuService at a time. The sensor and value getters keep no state and work
    /// on whatever IHardwareDevice they are given.
    /// </summary>
    internal class ApplicationGpuService
    {
        #region [ Private Properties ]

        /// <summary>
        /// Null until the first availability check runs. Each later check closes it and replaces it
        /// with a fresh instance.
        /// </summary>
        GpuService _gpuService;
        /// <summary>
        /// Every name field is compared with a sensor's Name using ==, which is an exact,
        /// case-sensitive ordinal match, and each is always paired with a SensorType filter.
        /// </summary>
        readonly string _gpuCoreTemperatureSensorName = Properties.Text.DeviceSensorGpuCoreTemperatureSensorName;

        readonly string _gpuHotSpotSensorName = Properties.Text.DeviceSensorGpuHotSpotSensorName;


        readonly string _gpuPowerSensorName = Properties.Text.DeviceSensorGpuPowerSensorName;
        /// <summary>
        /// Used only as a fallback for ATI hardware, when no power sensor carries
        /// _gpuPowerSensorName.
        /// </summary>
        readonly string _gpuPowerTotalSensorNameAti = Properties.Text.DeviceSensorGpuPowerTotalSensorNameAti;

        readonly string _gpuCoreClockSensorName = Properties.Text.DeviceSensorGpuCoreClockSensorName;
        readonly string _gpuMemoryClockSensorName = Properties.Text.DeviceSensorGpuMemoryClockSensorName;

        /// <summary>
        /// Used for the voltage lookup on every hardware type, because GetCoreVoltageSensor does
        /// not check TypeOfHardware.
        /// </summary>
        readonly string _gpuCoreVoltageSensorNameAti = Properties.Text.DeviceSensorGpuCoreVoltageSensorNameAti;

        readonly string _gpuCoreUtilizationSensorName = Properties.Text.DeviceSensorGpuCoreUtilizationSensorName;
        readonly string _gpuFrameUtilizationSensorName = Properties.Text.DeviceSensorGpuFrameUtilizationSensorName;
        readonly string _gpuVideoUtilizationSensorName = Properties.Text.DeviceSensorGpuVideoUtilizationSensorName;
        readonly string _gpuMemoryUtilizationSensorName = Properties.Text.DeviceSensorGpuMemoryUtilizationSensorName;
        #endregion


       
        #region [ Constructor ]

        /// <summary>
        /// Creates no GpuService. Hardware is touched only once an availability check runs.
        /// </summary>
        public ApplicationGpuService()
        {
        }
        #endregion



        #region [Private Methods]
        /// <summary>
        /// Builds the availability response for the first GPU in the list. It looks up all ten
        /// sensors, turns each non-null result into a true flag, and records the device and the GPU
        /// count. Any exception, including the one SingleOrDefault throws when two sensors share a
        /// type and name, is caught and returned as Success=false with the message and stack trace.
        /// </summary>
        GetGpuDataAndSensorAvailibilityResponse GetGpuBasicSensorAvailibility()
        {
            GetGpuDataAndSensorAvailibilityResponse response = new GetGpuDataAndSensorAvailibilityResponse();

            try
            {
                // Releases the service from a previous call before the field is overwritten. On
                // the first call _gpuService is null, so nothing happens.
                CloseResources();
                _gpuService = new GpuService();

                // Only ListOfGpus[0] is examined. With two GPUs, the second one's sensors are
                // never checked, although NumberOfGpuDevices will report 2.
                if (_gpuService.ListOfGpus != null && _gpuService.ListOfGpus.Count > 0)
                {
                    // get GPU
                    IHardwareDevice graphics = _gpuService.ListOfGpus[0];

                    if (graphics != null && graphics.Sensors != null && graphics.Sensors.Count > 0)
                    {


                        #region "Check Sensor Availibility"
                        ///
                        /// Get Core Temperature Sensor
                        /// 

                        ISensor temp = GetTemperatureSensor(graphics);


                        ///
                        /// Get Core Temperature Hot Spot Sensor
                        /// 

                        ISensor tempHotSpot = GetTemperatureHotSpotSensor(graphics);


                        ///
                        /// Get Power Sensor
                        /// 

                        ISensor power = GetPowerSensor(graphics);


                        ///
                        /// Get Core Clock Sensor
                        /// 

                        ISensor clockCore = GetCoreClockSensor(graphics);


                        ///
                        /// Get Memory Clock Sensor
                        /// 

                        ISensor clockMemory = GetMemoryClockSensor(graphics);


                        //
                        // GPU Core Voltage
                        // 
                        ISensor coreVoltage = GetCoreVoltageSensor(graphics);

                        ///
                        /// Get Core Utilization Sensor
                        /// 

                        ISensor coreUsage = GetCoreUtilizationSensor(graphics);


                        ///
                        /// Get Frame Utilization Sensor
                        /// 

                        ISensor frameUsage = GetFrameUtilizationSensor(graphics);



                        ///
                        /// Get Video Utilization Sensor
                        /// 

                        ISensor videoUsage = GetVideoUtilizationSensor(graphics);


                        ///
                        /// Get Memory Utilization Sensor
                        /// 

                        ISensor memoryUsage = GetMemoryUtilizationSensor(graphics);
                        #endregion



                        #region ---------------check Sensor availibility  -----------
                        // Availability flags are only ever set to true here. A sensor that is
                        // absent leaves its flag at whatever default the response type gives it.
                        if (temp != null)
                        {
                            response.IsCoreTemperatureSensorAvailable = true;
                        }

                        if (tempHotSpot != null)
                        {
                            response.IsHotSpotSensorAvailable = true;
                        }

                        if (power != null)
                        {
                            response.IsPowerSensorAvailable = true;
                        }

                        if (clockCore != null)
                        {
                            response.IsClockCoreSensorAvailable = true;
                        }

                        if (clockMemory != null)
                        {
                            response.IsClockMemorySensorAvailable = true;
                        }

                        // Core voltage counts as available only when it has a reading below 100. A
                        // sensor that is present but reads 150, or has no value, leaves the flag
                        // unset.
                        if (coreVoltage != null && coreVoltage.Value != null && coreVoltage.Value < 100)
                        {
                            response.IsCoreVoltageSensorAvailable = true;
                        }

                        if (coreUsage != null)
                        {
                            response.IsCoreUtilizationSensorAvailable = true;
                        }

                        if (frameUsage != null)
                        {
                            response.IsFrameUtilizationSensorAvailable = true;
                        }


                        if (videoUsage != null)
                        {
                            response.IsVideoUtilizationSensorAvailable = true;
                        }


                        if (memoryUsage != null)
                        {
                            response.IsMemoryUtilizationSensorAvailable = true;
                        }
                        #endregion


                        //.............. Success
                        response.IsGpuAvailable = true;
                        // The device returned here belongs to the _gpuService just created, so its
                        // sensors stay readable only until CloseResources or the next availability
                        // check closes that service.
                        response.GpuDevice = graphics;
                        response.NumberOfGpuDevices = _gpuService.ListOfGpus.Count;
                        response.Success = true;
                    }
                    else
                    {
                        // A GPU with no sensor list, or an empty one, counts as a successful call
                        // with no usable GPU. It is not reported as an error.
                        response.Success = true; // just that it is not available
                        response.IsGpuAvailable = false;
                    }
                }
                else
                { // GPU not Available Completely
                    // Reached when ListOfGpus is null or empty. Success=true with
                    // IsGpuAvailable=false tells callers there is no GPU, as opposed to a failure.
                    response.Success = true; // just that it is not available
                    response.IsGpuAvailable = false;
                }

            }
            catch (Exception ex)
            {
                // Whatever flags were already set before the throw stay in the response, but
                // Success=false marks the whole result as unreliable.
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            } // catch 


            return response;
        }
        #endregion
        #region [Public Methods]

        ///
        /// Public service call to get GPU and its available Sensors
        /// 
        public GetGpuDataAndSensorAvailibilityResponse GetGpuAndBasicSensorAvailibility()
        {
            // Runs the check synchronously on the caller's thread.
            return GetGpuBasicSensorAvailibility();
        }


        ///
        /// Public service call to get GPU and its available Sensors: Async
        /// 
        public async Task<GetGpuDataAndSensorAvailibilityResponse> GetGpuAndBasicSensorAvailibilityAsync()
        {
            // Runs the same check on a thread-pool thread. ConfigureAwait(false) only affects
            // where this method resumes; the caller's own await is not changed by it.
            return await Task.Run(() => GetGpuBasicSensorAvailibility()).ConfigureAwait(false);
        }

        #region [Public Get Sensor]




        /// <summary>
        /// Returns null when gpu or its sensor list is null, or when no Temperature sensor has the
        /// core temperature name.
        /// </summary>
        public ISensor GetTemperatureSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                // SingleOrDefault gives null for zero matches and throws InvalidOperationException
                // for two or more. None of the public getters catch that exception.
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Temperature
                && s.Name == _gpuCoreTemperatureSensorName).SingleOrDefault();
            }

            return sensor;
        }


        public ISensor GetTemperatureHotSpotSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            // The hot-spot lookup runs only for HardwareType.GpuNvidia. Every other hardware type
            // gets null, even if it has a sensor with that name.
            if (gpu != null && gpu.Sensors != null && gpu.TypeOfHardware == HardwareType.GpuNvidia)
            {
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Temperature
                 && s.Name == _gpuHotSpotSensorName).SingleOrDefault();
            }

            return sensor;
        }



        /// <summary>
        /// Chooses by hardware type. Nvidia matches one power name. ATI tries the same name first
        /// and then falls back to the total-power name. Any other type returns null.
        /// </summary>
        public ISensor GetPowerSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                if (gpu.TypeOfHardware == HardwareType.GpuNvidia)
                {
                    sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Power
                    && s.Name == _gpuPowerSensorName).SingleOrDefault();
                }
                else if (gpu.TypeOfHardware == HardwareType.GpuAti)
                {
                    // Checked first, so an ATI GPU that has both names reports this sensor, not
                    // the total.
                    ISensor powerGpu = gpu.Sensors.Where(s => s.SensorType == SensorType.Power
                    && s.Name == _gpuPowerSensorName).SingleOrDefault();

                    if (powerGpu != null)
                    {
                        sensor = powerGpu;
                    }
                    else
                    {
                        // Still null if neither name matches.
                        sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Power
                            && s.Name == _gpuPowerTotalSensorNameAti).SingleOrDefault();
                    }

                }
            }

            return sensor;
        }



        /// <summary>
        /// Returns the Clock sensor with the core clock name. Its raw reading is scaled later by
        /// GetCoreClockSensorValue.
        /// </summary>
        public ISensor GetCoreClockSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Clock
                 && s.Name == _gpuCoreClockSensorName).SingleOrDefault();
            }

            return sensor;
        }



        /// <summary>
        /// Same lookup as the core clock, but with the memory clock name.
        /// </summary>
        public ISensor GetMemoryClockSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Clock
                && s.Name == _gpuMemoryClockSensorName).SingleOrDefault();
            }

            return sensor;
        }





        /// <summary>
        /// Returns the sensor whatever its reading is. The below-100 rule applies only in the
        /// availability check.
        /// </summary>
        public ISensor GetCoreVoltageSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Voltage
                && s.Name == _gpuCoreVoltageSensorNameAti).SingleOrDefault();
            }

            return sensor;
        }



        /// <summary>
        /// The four utilization getters share this pattern: a Usage sensor whose Name equals the
        /// matching resource string, or null.
        /// </summary>
        public ISensor GetCoreUtilizationSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Usage
                && s.Name == _gpuCoreUtilizationSensorName).SingleOrDefault();
            }

            return sensor;
        }


        /// <summary>
        /// Frame utilization is matched under SensorType.Usage, the same as the other utilization
        /// sensors.
        /// </summary>
        public ISensor GetFrameUtilizationSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Usage
                 && s.Name == _gpuFrameUtilizationSensorName).SingleOrDefault();
            }

            return sensor;
        }



        /// <summary>
        /// Video utilization uses the same Usage lookup with its own name.
        /// </summary>
        public ISensor GetVideoUtilizationSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Usage
                 && s.Name == _gpuVideoUtilizationSensorName).SingleOrDefault();
            }

            return sensor;
        }


        /// <summary>
        /// Memory utilization uses the same Usage lookup with its own name.
        /// </summary>
        public ISensor GetMemoryUtilizationSensor(IHardwareDevice gpu)
        {
            ISensor sensor = null;
            if (gpu != null && gpu.Sensors != null)
            {
                sensor = gpu.Sensors.Where(s => s.SensorType == SensorType.Usage
                 && s.Name == _gpuMemoryUtilizationSensorName).SingleOrDefault();
            }

            return sensor;
        }




        #endregion


        #region [ Get Value ]


        /// <summary>
        /// Each value getter calls its sensor getter again, so every call searches the device's
        /// sensor list afresh. An exception from SingleOrDefault reaches the caller.
        /// </summary>
        public double GetTemperatureSensorValue(IHardwareDevice gpu)
        {
            // 0.0 is returned both when the sensor is missing and when it has no reading, so
            // callers cannot tell these apart from a real zero.
            double value = 0.0;
            ISensor sensor = GetTemperatureSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    // Rounds to two decimals using Math.Round's default banker's rounding. For
                    // example, 63.456 gives 63.46.
                    value = Math.Round((double)sensor.Value, 2);
                }
            }

            return value;
        }


        public double GetHotSpotSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;

            ISensor sensor = GetTemperatureHotSpotSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    // A non-Nvidia GPU always gets 0.0 here, because the hot-spot lookup returns
                    // null for it.
                    value = Math.Round((double)sensor.Value, 2);
                }
            }

            return value;
        }


        public double GetPowerSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;

            ISensor sensor = GetPowerSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    // For ATI this can be the total-power sensor, because GetPowerSensor falls
                    // back to that name.
                    value = Math.Round((double)sensor.Value, 2);
                }
            }

            return value;
        }




        /// <summary>
        /// GPU Core Clock, GPU Memory Clock are to be divided by 1000
        /// </summary>
        /// <param name="gpu"></param>
        /// <returns></returns>
        public double GetCoreClockSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;
            ISensor sensor = GetCoreClockSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    // Divides by 1000 before rounding. A reading of 1837 becomes 1.837 and then
                    // 1.84.
                    value = Math.Round((double)(sensor.Value / 1000f), 2);
                }
            }

            return value;
        }


        public double GetMemoryClockSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;
            ISensor sensor = GetMemoryClockSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    // Same scaling as the core clock. A reading of 7001 gives 7.00.
                    value = Math.Round((double)(sensor.Value / 1000f), 2);
                }
            }

            return value;
        }




        public double GetCoreVoltageSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;

            ISensor sensor = GetCoreVoltageSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    // Unlike the availability check, no upper limit is applied here, so a reading
                    // of 150 is returned as 150.
                    value = Math.Round((double)sensor.Value, 2);
                }
            }

            return value;
        }



        public double GetCoreUtilizationSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;

            ISensor sensor = GetCoreUtilizationSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    // Utilization readings are returned as they are, apart from rounding. No
                    // division is applied.
                    value = Math.Round((double)sensor.Value, 2);
                }
            }

            return value;
        }

        public double GetFrameUtilizationSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;

            ISensor sensor = GetFrameUtilizationSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    value = Math.Round((double)sensor.Value, 2);
                }
            }

            return value;
        }


        public double GetVideoUtilizationSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;

            ISensor sensor = GetVideoUtilizationSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    value = Math.Round((double)sensor.Value, 2);
                }
            }

            return value;
        }



        public double GetMemoryUtilizationSensorValue(IHardwareDevice gpu)
        {
            double value = 0.0;

            ISensor sensor = GetMemoryUtilizationSensor(gpu);
            if (sensor != null)
            {
                if (sensor.Value != null)
                {
                    value = Math.Round((double)sensor.Value, 2);
                }
            }

            return value;
        }
        #endregion


        /// <summary>
        /// Builds a short model name from an ATI or Nvidia device name by dropping brand words.
        /// Other hardware types, a null device, or an empty name leave the response untouched.
        /// </summary>
        public GetGpuModelNameOnlyResponse GetGpuModelNameOnly(IHardwareDevice gpu)
        {
            GetGpuModelNameOnlyResponse response = new GetGpuModelNameOnlyResponse();

            try
            {
                StringBuilder sb = new StringBuilder();
                // With an empty name or an unsupported type, Success is never set and Name stays
                // at its default.
                if (gpu != null && gpu.DeviceName != null && gpu.DeviceName != String.Empty)
                {

                    if (gpu.TypeOfHardware == HardwareType.GpuAti || gpu.TypeOfHardware == HardwareType.GpuNvidia)
                    {
                        // The full name is stored first. A single-word name skips the loop, so
                        // Name keeps the full text while Success is not set to true.
                        response.Name = gpu.DeviceName;

                        // Splits only on single spaces. Double spaces produce empty words, which
                        // contain neither the brand text nor a digit and so get appended.
                        string[] words = gpu.DeviceName.Split(' ');
                        if (words.Length > 1) //sanity check done
                        {

                            string brandName = string.Empty;

                            if (gpu.TypeOfHardware == HardwareType.GpuAti)
                            {
                                // Picks the brand search text by hardware type. Words containing
                                // it are skipped in the loop below.
                                brandName = Properties.Text.DeviceDetailsGpuModelNameRadeonSearchText;
                            }
                            else if (gpu.TypeOfHardware == HardwareType.GpuNvidia)
                            {
                                brandName = Properties.Text.DeviceDetailsGpuModelNameNvidiaSearchText;
                            }


                            // Skips any word containing the brand text, comparing with the current
                            // culture and ignoring case. Other words are appended in order until
                            // the first one that holds a digit. If no word holds a digit, every
                            // non-brand word is kept.
                            foreach (string word in words)
                            {
                                //...........BrandName Removal whitespace removed
                                if (word.Trim().IndexOf(brandName, StringComparison.CurrentCultureIgnoreCase) == -1)
                                {

                                    //............Words are taken up to and including the first one that contains a digit.
                                    //                                          e.g 
                                    //                                                 "Radeon R5 Graphics" will change to "R5"
                                    //                                                 "Radeon 530" will change to "530"
                                    if (word.Trim().Any(char.IsDigit))
                                    {
                                        // The word with the digit is appended and then ends the
                                        // loop, so any later words are dropped.
                                        sb.Append(word).Append(Properties.Text.StandardSuffixWhiteSpace);
                                        break;
                                    }
                                    else
                                    {
                                        sb.Append(word).Append(Properties.Text.StandardSuffixWhiteSpace);
                                    }

                                }

                            }

                            response.Success = true;
                            // Trim removes leading and trailing whitespace, including the trailing
                            // separator when that separator is whitespace. If every word matched
                            // the brand, Name ends up empty.
                            response.Name = sb.ToString().Trim();
                        }
                    }

                }
            }
            catch (Exception ex)
            {


                // Replaces nothing already in the response. Name keeps the full device name if it
                // was set before the exception.
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            } // catch 


            return response;
        }

        /// <summary>
        /// Forwards to the held GpuService. The field is not cleared, so calling this again
        /// forwards to the same already-closed instance.
        /// </summary>
        public void CloseResources()
        {
            if (_gpuService != null)
            {
                _gpuService.CloseResources();
            }
        }
        #endregion
    }
}
