using MelneZo.CommonTypes;
using LicenseSpring;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос получения данных текущей активной схемы QCPU.
    /// </summary>
    internal class GetCurrentLicenseResponse : Response
    {
        #region Properties

        /// <summary>
        /// Лицензия приложения.
        /// </summary>
        public ILicense License { get; set; }

        #endregion
    }
}
