using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Model;
using MelneZo.QuickCPU.Model.Settings;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос настроек автоматической очистки оперативной памяти.
    /// </summary>
    internal class GetMemoryAutoCleanupSettingsResponse : Response
    {
        /// <summary>
        /// Настройки автоматической очистки оперативной памяти.
        /// </summary>
        public MemoryCleanupSettings MemoryCleanupSettings { get; set; }

        public GetMemoryAutoCleanupSettingsResponse()
        {
            this.MemoryCleanupSettings = new MemoryCleanupSettings(false, true, true, true, MemoryAutoCleanupType.MemoryUsageCapacity,
                MemoryCleanupSettings.DefaultTimeInterval, MemoryCleanupSettings.DefaultUsageIsAbove);
        }
    }
}
