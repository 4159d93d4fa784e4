using System;
using Melnezo.Quickcpu.Infrastructure.Model;
using MelneZo.QuickCPU.Model;
using Processor.Management;
using Processor.Management.Cpu;
using SmartAssembly.StringsEncoding;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет данные (в шифрованном/дешифрованном виде) приложения для обновления в БД.
    /// </summary>
    internal class ApplicationUpdateRequest
    {
        #region Properties

        /// <summary>
        /// Возвращает данные о версии приложения для обновления в БД.
        /// </summary>
        public Version ApplicationVersion => this._applicationVersion;

        /// <summary>
        /// Возвращает данные об идентификаторе установки приложения для обновления в БД.
        /// </summary>
        public string ApplicationInstallId => this._applicationInstallId;

        /// <summary>
        /// Возвращает данные о типе платформы для обновления в БД.
        /// </summary>
        public PlatformType PlatformType => this._platformType;

        /// <summary>
        /// Возвращает данные о названии ЦП для обновления в БД.
        /// </summary>
        public string CpuName => this._cpuName;

        /// <summary>
        /// Возвращает данные о признаке, что платформа настольная для обновления в БД.
        /// </summary>
        public bool IsDesktopPlatform => this._isDesktopPlatform;

        /// <summary>
        /// Возвращает данные о частоте ЦП для обновления в БД.
        /// </summary>
        public double CpuFrequency => _cpuFrequency;

        /// <summary>
        /// Возвращает данные о названии ЦП (в шифрованном виде) для обновления в БД.
        /// </summary>
        public string CpuNameEncrypted => _cpuNameEncrypted;

        /// <summary>
        /// Возвращает данные о ядрах ЦП (в шифрованном виде) для обновления в БД.
        /// </summary>
        public string ProcessorCoreData => _processorCoreData;

        /// <summary>
        /// Возвращает данные о значении TDP ЦП для обновления в БД.
        /// </summary>
        public float CpuTdpValue => _cpuTdpValue;

        public string CpuClockFormattedData => _cpuClockFormattedData;

        /// <summary>
        /// Возвращает данные о ядрах ЦП (в шифрованном виде) для обновления в БД (вариант для MSR методики).
        /// </summary>
        public string CpuCoreDataMsr => this._cpuCoreDataMsr;

        /// <summary>
        /// Возвращает данные о установленой ОС (в шифрованном виде) для обновления в БД.
        /// </summary>
        public string OperatingSystemDataEncr => _operatingSystemDataEncr;

        /// <summary>
        /// Возвращает данные об установленной ВК (в шифрованном виде) для обновления в БД.
        /// </summary>
        public string GpuDataEncr => _gpuDataEncr;

        /// <summary>
        /// Возвращает данные о материнской плате.
        /// </summary>
        public string SystemBoardDataEncr => _systemBoardDataEnc;

        /// <summary>
        /// Возвращает данные об ОС и BIOS.
        /// </summary>
        public string SystemDataEncr => _systemDataEnc;

        /// <summary>
        /// Возвращает статистические значения, полученные по датчикам.
        /// </summary>
        public string SensorAvgValueDataDistributionEncr => this._sensorAvgValueDataDistributionEncr;

        /// <summary>
        /// Возвращает данные о лицензии.
        /// </summary>
        public string LicenseDataEncr => this._licenseDataEncr;

        /// <summary>
        /// Возвращает статус поддержки ЦП в QC.
        /// </summary>
        public ComponentSupportStatusType MicroarchitectureSupportStatus => _microarchitectureSupportStatus;

        /// <summary>
        /// Возвращает данные об объёме установленной RAM для обновления в БД.
        /// </summary>
        public string InstalledMemory => this._installedMemory;

        /// <summary>
        /// Возвращает данные о семействе ЦП.
        /// </summary>
        public string CpuFamily => this._cpuFamily;

        /// <summary>
        /// Возвращает данные о модели ЦП.
        /// </summary>
        public string CpuModel => this._cpuModel;

        /// <summary>
        /// Возвращает данные о расширенной модели ЦП.
        /// </summary>
        public string CpuModelEx => this._cpuModelEx;

        /// <summary>
        /// Возвращает данные о степпинге ЦП.
        /// </summary>
        public string CpuStepping => this._cpuStepping;

        /// <summary>
        /// Возвращает данные о вендоре ЦП.
        /// </summary>
        public CpuVendor ProcessorVendor => this._cpuVendor;

        #endregion

        #region Private members

        /// <summary>
        /// Версия приложения.
        /// </summary>
        private Version _applicationVersion;

        /// <summary>
        /// Идентификатор установки приложения.
        /// </summary>
        private string _applicationInstallId;

        /// <summary>
        /// Тип платформы.
        /// </summary>
        private PlatformType _platformType;

        /// <summary>
        /// Название ЦП.
        /// </summary>
        private string _cpuName;

        /// <summary>
        /// Признак, что это настольная платформа.
        /// </summary>
        private bool _isDesktopPlatform;

        /// <summary>
        /// Частота ЦП.
        /// </summary>
        private double _cpuFrequency;

        /// <summary>
        /// Название ЦП (в шифрованном виде).
        /// </summary>
        private string _cpuNameEncrypted = Strings.Get(107405951);

        /// <summary>
        /// Данные о ядрах ЦП (в шифрованном виде).
        /// </summary>
        private string _processorCoreData = Strings.Get(107374971);

        /// <summary>
        /// Значение TDP ЦП.
        /// </summary>
        private float _cpuTdpValue;

        private string _cpuClockFormattedData = Strings.Get(107405951);

        /// <summary>
        /// Данные о ядрах ЦП (в шифрованном виде) для обновления в БД (вариант для MSR методики).
        /// </summary>
        private string _cpuCoreDataMsr = Strings.Get(107374971);

        /// <summary>
        /// Данные об установленой ОС (в шифрованном виде).
        /// </summary>
        private string _operatingSystemDataEncr;

        /// <summary>
        /// Данные об установленной ВК (в шифрованном виде).
        /// </summary>
        private string _gpuDataEncr = Strings.Get(107405951);
        private string _installedMemory;

        /// <summary>
        /// Статус поддержки ЦП в QC.
        /// </summary>
        private ComponentSupportStatusType _microarchitectureSupportStatus;

        /// <summary>
        /// Данные о материнской плате (в шифрованном виде).
        /// </summary>
        private string _systemBoardDataEnc = Strings.Get(107405951);

        /// <summary>
        /// Данные об ОС и BIOS (в шифрованном виде).
        /// </summary>
        private string _systemDataEnc = Strings.Get(107405951);

        /// <summary>
        /// Статистические значения, полученные по датчикам (в шифрованном виде).
        /// </summary>
        private string _sensorAvgValueDataDistributionEncr = Strings.Get(107405951);

        /// <summary>
        /// Данные о лицензии (в шифрованном виде).
        /// </summary>
        private string _licenseDataEncr = Strings.Get(107405951);

        private string _cpuFamily;
        private string _cpuModel;
        private string _cpuModelEx;
        private string _cpuStepping;

        /// <summary>
        /// Вендор ЦП.
        /// </summary>
        private CpuVendor _cpuVendor;

        #region Constructors

        /// <summary>
        /// Создаёт экземпляр объекта <see cref="ApplicationUpdateRequest"/>.
        /// </summary>
        /// <param name="applicationVersion">Версия приложения.</param>
        /// <param name="applicationInstallId">Идентификатор установки приложения.</param>
        /// <param name="platformType">Тип платформы.</param>
        /// <param name="cpuName">Название ЦП.</param>
        /// <param name="isDesktopPlatform">Признак, что это настольная платформа.</param>
        /// <param name="cpuFrequency">Частота ЦП.</param>
        /// <param name="cpuNameEncrypted">Название ЦП (в шифрованном виде).</param>
        /// <param name="processorCoreData">Данные о ядрах ЦП (в шифрованном виде).</param>
        /// <param name="cpuTdpValue">Значение TDP ЦП.</param>
        /// <param name="cpuCoreDataMsr">Данные о ядрах ЦП (в шифрованном виде) для обновления в БД (вариант для MSR методики).</param>
        /// <param name="operatingSystemDataEncr">Данные об установленой ОС (в шифрованном виде).</param>
        /// <param name="gpuDataEncr">Данные об установленной ВК (в шифрованном виде).</param>
        /// <param name="installedMemory">Объём установленной RAM.</param>
        /// <param name="microarchitectureSupportStatus">Статус поддержки ЦП в QC.</param>
        /// <param name="cpuFamily">Семейство ЦП.</param>
        /// <param name="cpuModel">Модель ЦП.</param>
        /// <param name="cpuModelEx">Расширенная модель ЦП.</param>
        /// <param name="cpuStepping">Степпинг ЦП.</param>
        /// <param name="cpuVendor">Вендор ЦП.</param>
        /// <param name="systemBoardDataEncr">Данные о материнской плате (в шифрованном виде).</param>
        /// <param name="systemDataEnc">Данные об ОС и BIOS (в шифрованном виде).</param>
        public ApplicationUpdateRequest(Version applicationVersion,
            string applicationInstallId,
            PlatformType platformType,
            string cpuName,
            bool isDesktopPlatform,
            double cpuFrequency,
            string cpuNameEncrypted,
            string processorCoreData,
            float cpuTdpValue,
            string cpuClockFormattedData,
            string cpuCoreDataMsr,
            string operatingSystemDataEncr,
            string gpuDataEncr,
            string installedMemory,
            ComponentSupportStatusType microarchitectureSupportStatus,
            string cpuFamily,
            string cpuModel,
            string cpuModelEx,
            string cpuStepping,
            CpuVendor cpuVendor,
            string systemBoardDataEncr,
            string systemDataEnc,
            string sensorAvgValueDataDistributionEncr,
            string licenseDataEncr)
        {
            _applicationVersion = applicationVersion;
            _applicationInstallId = applicationInstallId;
            _platformType = platformType;
            _cpuName = cpuName;
            _isDesktopPlatform = isDesktopPlatform;
            _cpuFrequency = cpuFrequency;

            _cpuNameEncrypted = cpuNameEncrypted;
            _processorCoreData = processorCoreData;
            _cpuTdpValue = cpuTdpValue;
            _cpuClockFormattedData = cpuClockFormattedData;
            _cpuCoreDataMsr = cpuCoreDataMsr;
            _operatingSystemDataEncr = operatingSystemDataEncr;
            _gpuDataEncr = gpuDataEncr;
            _installedMemory = installedMemory;
            _microarchitectureSupportStatus = microarchitectureSupportStatus;

            this._cpuFamily = cpuFamily;
            this._cpuModel = cpuModel;
            this._cpuModelEx = cpuModelEx;
            this._cpuStepping = cpuStepping;
            this._cpuVendor = cpuVendor;
            this._systemBoardDataEnc = systemBoardDataEncr;
            this._systemDataEnc = systemDataEnc;

            this._sensorAvgValueDataDistributionEncr = sensorAvgValueDataDistributionEncr;
            this._licenseDataEncr = licenseDataEncr;
        }

        #endregion

        #endregion
    }
}
