using MelneZo.CommonTypes;
using MelneZo.QuickCPU.Model;
using LicenseSpring;

namespace MelneZo.QuickCPU.Service.Message
{
    /// <summary>
    /// Result of a licence check, with the integrity token of the values it carries.
    /// </summary>
    internal class LicenseCheckResponse : Response
    {
        public LicenseCheckState CheckState { get; set; }

        public ILicense License { get; set; }

        public string Token { get; set; }
    }
}
