using MelneZo.CommonTypes;
using LicenseSpring;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Представляет ответ на запрос активации лицензии приложения по ключу лицензии.
    /// </summary>
    internal class ActivateLicenseFromKeyResponse : Response
    {
        /// <summary>
        /// Лицензия приложения.
        /// </summary>
        internal ILicense License { get; set; }
    }
}
