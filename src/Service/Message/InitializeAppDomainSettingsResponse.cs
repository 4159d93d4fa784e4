using MelneZo.CommonTypes;
using Processor.Management.Model.Settings;
using System.Collections.Generic;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос получения настроек AppDomain.
    /// </summary>
    internal class InitializeAppDomainSettingsResponse : Response
    {
        /// <summary>
        /// При значении <b>true</b> - профиль настроек существует, <b>false</b> - отсутствует.
        /// </summary>
        public bool StartupProfileExists { get; set; }

        /// <summary>
        /// Список доменов, которые обработаны в приложении.
        /// </summary>
        public List<ISettingDomain> DomainList { get; set; }

        /// <summary>
        /// Инициализирует экземпляр объекта <see cref="InitializeAppDomainSettingsResponse"/>.
        /// </summary>
        public InitializeAppDomainSettingsResponse()
        {
            // The list is created empty here so callers can add to it or enumerate it without a
            // null check, even when no domain is ever filled in.
            this.DomainList = new List<ISettingDomain>();
        }
    }
}
