/*
 * Builds encrypted, Base64-encoded text values for an update request. They describe the operating
 * system, GPU, system board and BIOS, system product, installed memory, stored sensor averages and
 * license state. Each public method collects its values, fills a PublicVariables format string,
 * encrypts the result with CryptoService.EncryptData using the key from SystemService.GetKeyData,
 * and passes the ciphertext to SystemService.EncodeBase64String. A method returns
 * PublicVariables.EM_STRING_EMPTY when its source data is missing, when encryption reports
 * failure, or when an exception is caught; caught exceptions are logged, not rethrown. The three
 * fields are created once by the constructor and shared by every method, so the methods can be
 * called in any order.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Text;
using Melnezo.Quickcpu.Infrastructure.Logging;
using Melnezo.Quickcpu.Infrastructure.Service;
using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Service.Message;
using Melnezo.Quickcpu.Infrastructure.Service.Message;
using Processor.Management.Model;
using Processor.Management.SystemResources.Bios.Service;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Service responsible for encoding application data for update request
    /// </summary>
    class ApplicationEncodingService
    {
        #region Inst. Variables
        /// <summary>
        /// Supplies OS details, the encryption key and the Base64 encoding step used by every
        /// method.
        /// </summary>
        private SystemService _systemService;
        /// <summary>
        /// Source of the stored sensor averages read by GetEncodedSensorAvgDataForUpdateRequest.
        /// </summary>
        private AppSettingsManager _appSettingsManager;
        /// <summary>
        /// Receives each exception caught by the encoding methods.
        /// </summary>
        private ILogger _logger;
        #endregion

        /// <summary>
        /// All dependencies are built here, so an instance is ready as soon as it is constructed.
        /// </summary>
        public ApplicationEncodingService()
        {
            InitializeServices();
        }

        /// <summary>
        /// Creates concrete instances directly, so each ApplicationEncodingService gets its own
        /// SystemService and AppSettingsManager.
        /// </summary>
        private void InitializeServices()
        {
            _logger = new Melnezo.Quickcpu.Infrastructure.Logging.Logger();
            _systemService = new SystemService();
            _appSettingsManager = new Service.AppSettingsManager();
        }

        /// <summary>
        /// Generate encoded operating system data for update request
        /// </summary>
        /// <returns></returns>
        public string GetEncodedOperatingSystemDataForUpdateRequest()
        {
            // Stays as the return value on every path that does not reach a successful encryption.
            string encodedOsData = PublicVariables.EM_STRING_EMPTY;
            try
            {
                // Encoding goes ahead only when the OS lookup reports Success and returns data;
                // otherwise the empty value is returned.
                OperatingSystemDataResponse osDataResponse = _systemService.GetOperatingSystemDetails();
                if (osDataResponse.Success == true && osDataResponse.OperatingSystemData != null)
                {
                    // Six fields are formatted in this order: major version, minor version,
                    // ProductType as its int value, build number, Is64Bit as 1 or 0, and language.
                    // In the language, EM_STRING_TAB_CHARACTER is replaced by EM_STRING_SPACE, and
                    // a null language becomes UNKNOWN_TEXT. Example: a 64-bit system gives 1 in
                    // the fifth slot.
                    string osData = string.Format(PublicVariables.OPERATING_SYSTEM_DATA_FORMAT
                        , osDataResponse.OperatingSystemData.MajorVersion
                        , osDataResponse.OperatingSystemData.MinorVersion
                        , (int)osDataResponse.OperatingSystemData.ProductType
                        , osDataResponse.OperatingSystemData.BuildNumber
                        , osDataResponse.OperatingSystemData.Is64Bit == true ? 1 : 0
                        , osDataResponse.OperatingSystemData.Language != null ? osDataResponse.OperatingSystemData.Language.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE) : PublicVariables.UNKNOWN_TEXT);                 
                   
                    // A new key is fetched from SystemService on each call rather than kept in a
                    // field.
                    var encryptedOsData = CryptoService.EncryptData(_systemService.GetKeyData(), osData);
                    if(encryptedOsData.Success)
                    {
                        // Reached only when encryption succeeds; on failure the empty value is
                        // returned and nothing is logged.
                        encodedOsData = _systemService.EncodeBase64String(encryptedOsData.Data);
                    }
                   
                }
            }
            catch (Exception ex)
            {
                // Makes the caller see the empty value whenever anything in the try block throws.
                encodedOsData = PublicVariables.EM_STRING_EMPTY;
                _logger.Error(DiagnosticMessage.GENERAL_ERROR_MESSAGE, ex);
            }

            return encodedOsData;
        }
        /// <summary>
        /// Generate encoded GPU data for update request
        /// </summary>
        /// <returns></returns>
        public string GetEncodedGpuDataForUpdateRequest(HardwareType hardware, string name, int availableBasicSensorCount)
        {
            string encodedGpuData = PublicVariables.EM_STRING_EMPTY;
            try
            {
                // Only the two listed GPU vendors are encoded; any other HardwareType returns the
                // empty value without calling the crypto service.
                if(hardware == HardwareType.GpuNvidia || hardware == HardwareType.GpuAti)
                {

                    // Maps the vendor to the number placed in the data: 2 for GpuNvidia and 1 for
                    // GpuAti.
                    int gpuVendorNumber = 0;
                    if (hardware == HardwareType.GpuNvidia)
                    {
                        gpuVendorNumber = 2;
                    }
                    else if (hardware == HardwareType.GpuAti)
                    {
                        gpuVendorNumber = 1;
                    }
                    else
                    {
                        gpuVendorNumber = 0;
                    }

                    // A null name is sent as an empty string. Otherwise EM_STRING_TAB_CHARACTER is
                    // replaced with EM_STRING_SPACE, the same character the sensor method places
                    // between pairs.
                    if (name == null)
                    {
                        name = string.Empty;
                    }
                    else
                    {
                        name = name.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE);
                    }

                    // Three fields are formatted: vendor number, cleaned name and the caller's
                    // sensor count. Example: GpuAti, name "Card", count 4 gives the arguments (1,
                    // "Card", 4).
                    string gpuData = string.Format(PublicVariables.GPU_DATA_FORMAT, gpuVendorNumber, name, availableBasicSensorCount);
                    var encryptedGpuData = CryptoService.EncryptData(_systemService.GetKeyData(), gpuData);
                    if (encryptedGpuData.Success == true)
                    {
                        encodedGpuData = _systemService.EncodeBase64String(encryptedGpuData.Data);
                    }

                }
            }
            catch (Exception ex)
            {
                encodedGpuData = PublicVariables.EM_STRING_EMPTY;
                // Unlike the other methods, this one logs with ENCODING_ERROR_MESSAGE.
                _logger.Error(DiagnosticMessage.ENCODING_ERROR_MESSAGE, ex);
            }

            return encodedGpuData;
        }
        /// <summary>
        /// Generate encoded system board data for update request
        /// </summary>
        /// <returns></returns>
        public string GetEncodedSystemBoardDataForUpdateRequest()
        {
            string encodedSystemBoardData = PublicVariables.EM_STRING_EMPTY;
            try
            {
                // A new SmBiosService is created on every call, so its Board and BIOS values are
                // read fresh each time.
                var smBiosService = new SmBiosService();
                // Without board information nothing is encoded and the empty value is returned.
                if(smBiosService.Board != null)
                {
                    // Each of these five values stays at the empty constant when its source string
                    // is null or empty, so the format always gets five arguments.
                    string brandName = PublicVariables.EM_STRING_EMPTY;
                    string productName = PublicVariables.EM_STRING_EMPTY;
                    string version = PublicVariables.EM_STRING_EMPTY;
                    string biosVendor = PublicVariables.EM_STRING_EMPTY;
                    string biosVersion = PublicVariables.EM_STRING_EMPTY;

                    if (smBiosService.Board.ManufacturerName != null && smBiosService.Board.ManufacturerName != string.Empty)
                    {
                        brandName = smBiosService.Board.ManufacturerName.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE);
                    }

                    if (smBiosService.Board.ProductName != null && smBiosService.Board.ProductName != string.Empty)
                    {
                        productName = smBiosService.Board.ProductName.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE);
                    }

                    if (smBiosService.Board.Version != null && smBiosService.Board.Version != string.Empty)
                    {
                        version = smBiosService.Board.Version.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE);
                    }

                    // BIOS details are optional: a missing BIOS still lets the board data be
                    // encoded, with the two BIOS fields left empty.
                    if(smBiosService.BIOS != null)
                    {
                        if(smBiosService.BIOS.Vendor != null && smBiosService.BIOS.Vendor != string.Empty)
                        {
                            biosVendor = smBiosService.BIOS.Vendor.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE);
                        }

                        if(smBiosService.BIOS.Version != null && smBiosService.BIOS.Version != string.Empty)
                        {
                            biosVersion = smBiosService.BIOS.Version.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE);
                        }

                    }

                    // Field order is brand, product, version, BIOS vendor, BIOS version.
                    string systemBoardData = string.Format(PublicVariables.SM_BIOS_BOARD_DATA_FORMAT, brandName, productName, version, biosVendor, biosVersion);
                    var encryptedSystemBoardData = CryptoService.EncryptData(_systemService.GetKeyData(), systemBoardData);
                    if (encryptedSystemBoardData.Success == true)
                    {
                        encodedSystemBoardData = _systemService.EncodeBase64String(encryptedSystemBoardData.Data);
                    }

                }
            }
            catch (Exception ex)
            {
                encodedSystemBoardData = PublicVariables.EM_STRING_EMPTY;
                _logger.Error(DiagnosticMessage.GENERAL_ERROR_MESSAGE, ex);
            }

            return encodedSystemBoardData;
        }
        /// <summary>
        /// Generate encoded system data for update request
        /// </summary>
        /// <returns></returns>
        public string GetEncodedSystemDataForUpdateRequest()
        {
            string encodedSystemData = PublicVariables.EM_STRING_EMPTY;
            try
            {
                var smBiosService = new SmBiosService();
                // Encodes only when SMBIOS system information exists; otherwise the empty value is
                // returned.
                if (smBiosService.System != null)
                {
                    // Both fields default to the empty constant when the source is null or empty,
                    // and get the same tab-to-space replacement as the board fields.
                    string brandName = PublicVariables.EM_STRING_EMPTY;
                    string productName = PublicVariables.EM_STRING_EMPTY;
                    if (smBiosService.System.ManufacturerName != null && smBiosService.System.ManufacturerName != string.Empty)
                    {
                        brandName = smBiosService.System.ManufacturerName.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE);
                    }

                    if (smBiosService.System.ProductName != null && smBiosService.System.ProductName != string.Empty)
                    {
                        productName = smBiosService.System.ProductName.Replace(PublicVariables.EM_STRING_TAB_CHARACTER, PublicVariables.EM_STRING_SPACE);
                    }                  

                    // Two fields, manufacturer then product, go into SM_BIOS_SYSTEM_DATA_FORMAT.
                    string systemData = string.Format(PublicVariables.SM_BIOS_SYSTEM_DATA_FORMAT, brandName, productName);
                    var encryptedSystemData = CryptoService.EncryptData(_systemService.GetKeyData(), systemData);
                    if (encryptedSystemData.Success == true)
                    {
                        encodedSystemData = _systemService.EncodeBase64String(encryptedSystemData.Data);
                    }

                }
            }
            catch (Exception ex)
            {
                encodedSystemData = PublicVariables.EM_STRING_EMPTY;
                _logger.Error(DiagnosticMessage.GENERAL_ERROR_MESSAGE, ex);
            }

            return encodedSystemData;
        }

        /// <summary>
        /// Generate encoded memory data for update request
        /// </summary>
        /// <returns></returns>
        public string GetEncodedMemoryDataForUpdateRequest(ulong installedMemoryBytes)
        {
            string encodedMemoryData = PublicVariables.EM_STRING_EMPTY;
            try
            {
                double installedSystemRam = 0;
                // Zero bytes returns the empty value without encrypting anything.
                if(installedMemoryBytes >  0)
                { 
                    // Converts bytes to gibibytes by dividing by 1024³ (1,073,741,824). Example:
                    // 8,000,000,000 bytes gives about 7.4506, which the next step rounds to 7.45;
                    // 17,179,869,184 bytes gives exactly 16.
                    installedSystemRam = installedMemoryBytes / Math.Pow(1024, 3);
                    if(installedSystemRam > 0)
                    {
                        installedSystemRam = Math.Round(installedSystemRam, 2);
                        // Only the rounded number is encrypted, with no format string.
                        // double.ToString() uses the current culture, so the decimal separator
                        // follows the machine's regional settings.
                        var encryptedInstalledMemory = CryptoService.EncryptData(_systemService.GetKeyData(), installedSystemRam.ToString());
                        if(encryptedInstalledMemory.Success == true)
                        {
                            encodedMemoryData = _systemService.EncodeBase64String(encryptedInstalledMemory.Data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                encodedMemoryData = PublicVariables.EM_STRING_EMPTY;
                _logger.Error(DiagnosticMessage.GENERAL_ERROR_MESSAGE, ex);
            }

            return encodedMemoryData;
        }
        /// <summary>
        /// Generate encoded average sensor data for update request
        /// </summary>
        /// <returns></returns>
        public string GetEncodedSensorAvgDataForUpdateRequest(bool isHybridArchitectureSupported)
        {
            string encodedSensorAvgData = PublicVariables.EM_STRING_EMPTY;
            try
            {
                StringBuilder sensorAvgData = new StringBuilder();

                // The four package averages (time frame, temperature, utilization, clock) must all
                // be non-null. If any is null, nothing is appended or encrypted and the empty
                // value is returned.
                if (_appSettingsManager.ProcessorTimeFrameForDistributionValues != null)
                {
                    if(_appSettingsManager.ProcessorTemperaturePackageValueAvg != null)
                    {
                        if(_appSettingsManager.ProcessorUtilizationPackageValueAvg != null)
                        {
                            if(_appSettingsManager.ProcessorClockPackageValueAvg != null)
                            {

                                // Pairs are written in a fixed order, each one through
                                // SENSOR_AVG_DATA_PAIR_FORMAT with its abbreviation and value.
                                // EM_STRING_TAB_CHARACTER is appended before every pair after the
                                // first, so the string never starts or ends with a separator.
                                sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                    , SensorValueAbbriviation.ProcessorTimeFrameForDistributionValues
                                    , _appSettingsManager.ProcessorTimeFrameForDistributionValues));
                                sensorAvgData.Append(PublicVariables.EM_STRING_TAB_CHARACTER);
                                sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                    , SensorValueAbbriviation.ProcessorTemperaturePackageValueAvg
                                    , _appSettingsManager.ProcessorTemperaturePackageValueAvg));
                                sensorAvgData.Append(PublicVariables.EM_STRING_TAB_CHARACTER);
                                sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                    , SensorValueAbbriviation.ProcessorUtilizationPackageValueAvg
                                    , _appSettingsManager.ProcessorUtilizationPackageValueAvg));
                                sensorAvgData.Append(PublicVariables.EM_STRING_TAB_CHARACTER);
                                sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                    , SensorValueAbbriviation.ProcessorClockPackageValueAvg
                                    , _appSettingsManager.ProcessorClockPackageValueAvg));
                                
                                // Package power is optional; when it is null the string simply
                                // ends after the clock pair.
                                if(_appSettingsManager.ProcessorPowerePackageValueAvg != null)
                                {
                                    sensorAvgData.Append(PublicVariables.EM_STRING_TAB_CHARACTER);
                                    sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                        , SensorValueAbbriviation.ProcessorPowerePackageValueAvg
                                        , _appSettingsManager.ProcessorPowerePackageValueAvg));
                                    
                                }

                                // Hybrid-core pairs are added only when the caller reports hybrid
                                // support and all four P-core and E-core averages are non-null; if
                                // any one is missing, none of the four is added.
                                if (isHybridArchitectureSupported == true)
                                {
                                    if (_appSettingsManager.ProcessorUtilizationPCoreValueAvg != null)
                                    {
                                        if (_appSettingsManager.ProcessorUtilizationECoreValueAvg != null)
                                        {
                                            if (_appSettingsManager.ProcessorClockPCoreValueAvg != null)
                                            {
                                                if (_appSettingsManager.ProcessorClockECoreValueAvg != null)
                                                {

                                                    sensorAvgData.Append(PublicVariables.EM_STRING_TAB_CHARACTER);
                                                    sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                                        , SensorValueAbbriviation.ProcessorUtilizationPCoreValueAvg
                                                        , _appSettingsManager.ProcessorUtilizationPCoreValueAvg));
                                                    sensorAvgData.Append(PublicVariables.EM_STRING_TAB_CHARACTER);
                                                    sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                                        , SensorValueAbbriviation.ProcessorUtilizationECoreValueAvg
                                                        , _appSettingsManager.ProcessorUtilizationECoreValueAvg));
                                                    sensorAvgData.Append(PublicVariables.EM_STRING_TAB_CHARACTER);
                                                    sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                                        , SensorValueAbbriviation.ProcessorClockPCoreValueAvg
                                                        , _appSettingsManager.ProcessorClockPCoreValueAvg));
                                                    sensorAvgData.Append(PublicVariables.EM_STRING_TAB_CHARACTER);
                                                    sensorAvgData.Append(string.Format(PublicVariables.SENSOR_AVG_DATA_PAIR_FORMAT
                                                        , SensorValueAbbriviation.ProcessorClockECoreValueAvg
                                                        , _appSettingsManager.ProcessorClockECoreValueAvg));
                                                }
                                            }
                                        }
                                    }
                                }


                                // With every optional part present, the string holds nine pairs
                                // separated by eight separators.
                                string dataString = sensorAvgData.ToString();

                                var encryptedSensorAvgDataString = CryptoService.EncryptData(_systemService.GetKeyData(), dataString);
                                if (encryptedSensorAvgDataString.Success == true)
                                {
                                    encodedSensorAvgData = _systemService.EncodeBase64String(encryptedSensorAvgDataString.Data);
                                }
                            }
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                encodedSensorAvgData = PublicVariables.EM_STRING_EMPTY;
                _logger.Error(DiagnosticMessage.GENERAL_ERROR_MESSAGE, ex);
            }

            return encodedSensorAvgData;
        }

        /// <summary>
        /// Generate encoded license availability data for update request
        /// </summary>
        /// <returns></returns>
        public string GetEncodedLicenseAvailabilityRequest()
        {
            string encodedLicenseData = PublicVariables.EM_STRING_EMPTY;
            try
            {
                bool hasLicense = false;
                // Sent as the first flag, taken from AppLicenseService.IsLicenseAvailable.
                bool evaluationEnabled = AppLicenseService.IsLicenseAvailable;

                LicenseCheckResponse cachedResponse = AppLicenseService.Instance.CachedResult;
                // hasLicense becomes true only when the cached check succeeded, a license object
                // exists and its Key() is non-null; it stays false in every other case.
                if (cachedResponse.Success == true && cachedResponse.License != null)
                {
                    hasLicense = cachedResponse.License?.Key() != null;
                }

                // Reuses the two-argument SM_BIOS_SYSTEM_DATA_FORMAT to hold the two flags as 1 or
                // 0. Example: evaluation enabled with no key gives (1, 0).
                string dataString = string.Format(PublicVariables.SM_BIOS_SYSTEM_DATA_FORMAT
                    , Convert.ToInt32(evaluationEnabled)
                    , Convert.ToInt32(hasLicense));

                // Encryption is attempted even when neither flag is set, so a result is produced
                // whenever the key and crypto calls succeed.
                var encryptedLicenseData = CryptoService.EncryptData(_systemService.GetKeyData(), dataString);
                if (encryptedLicenseData.Success == true)
                {
                    encodedLicenseData = _systemService.EncodeBase64String(encryptedLicenseData.Data);
                }

            }
            catch (Exception ex)
            {
                encodedLicenseData = PublicVariables.EM_STRING_EMPTY;
                _logger.Error(DiagnosticMessage.GENERAL_ERROR_MESSAGE, ex);
            }

            return encodedLicenseData;
        }

         
    }
}
