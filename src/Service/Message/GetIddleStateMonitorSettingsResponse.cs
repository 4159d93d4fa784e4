using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Model.Settings;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос получения настроек функциональности мониторинга простоя системы.
    /// </summary>
    internal class GetIddleStateMonitorSettingsResponse : Response
    {
        /// <summary>
        /// Настройки функциональности мониторинга простоя системы.
        /// </summary>
        public IddleStateMonitorSettings Settings { get; set; }
    }
}
