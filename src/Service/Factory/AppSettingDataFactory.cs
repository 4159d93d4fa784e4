using Processor.Management;
using Processor.Management.Model.Settings;

namespace MelneZo.QuickCPU.Service.Factory
{
    /// <summary>
    /// Представляет класс, предоставляющий функциональность по сохранению, обработке и автоматическому созданию настроек приложения.
    /// </summary>
    internal static class AppSettingDataFactory
    {
        #region Properties

        private static bool? _sysTrayGpuSettingsAvailable = null;
        /// <summary>
        /// Возвращает или устанавливает значение, определяющее отображение вкладкок ВК в окне настроек области уведомлений.
        /// </summary>
        public static bool? SysTrayGpuSettingsAvailable
        {
            get { return _sysTrayGpuSettingsAvailable; }
            set { _sysTrayGpuSettingsAvailable = value; }
        }

        #endregion
    }
}
