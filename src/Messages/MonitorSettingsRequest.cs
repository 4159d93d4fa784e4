/*
 * Immutable set of four per-domain support flags that tells the settings monitor which domains
 * apply. The constructor fixes each flag and internal getters expose it. It has the same shape as
 * CreateProfileSettingsRequest, but the two are separate types and can't be swapped for each
 * other.
 */
namespace MelneZo.QuickCPU.Messages
{
    internal class MonitorSettingsRequest
    {
        private bool _generalDomainSupported;
        private bool _tplAndRatiosDomainSupported;
        private bool _hwpDomainSupported;
        private bool _fivrDomainSupported;

        internal bool GeneralDomainSupported
        {
            get { return _generalDomainSupported; }
        }

        internal bool TplAndRatiosDomainSupported
        {
            get { return _tplAndRatiosDomainSupported; }
        }

        internal bool HwpDomainSupported
        {
            get { return _hwpDomainSupported; }
        }

        internal bool FivrDomainSupported
        {
            get { return _fivrDomainSupported; }
        }

        /// <summary>
        /// All parameters are bools in the same order as the fields, so arguments in the wrong
        /// order compile and simply mark the wrong domains.
        /// </summary>
        internal MonitorSettingsRequest(
                            bool generalDomainSupported,
                            bool tplAndRatiosDomainSupported,
                            bool hwpDomainSupported,
                            bool fivrDomainSupported)
        {
            _generalDomainSupported = generalDomainSupported;
            _tplAndRatiosDomainSupported = tplAndRatiosDomainSupported;
            _hwpDomainSupported = hwpDomainSupported;
            _fivrDomainSupported = fivrDomainSupported;
        }
    }
}
