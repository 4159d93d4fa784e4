// Stand-in for the LicenseSpring SDK: the configuration a licence manager is initialised with.
namespace LicenseSpring
{
    public class Configuration
    {
        public Configuration(string apiKey, string sharedKey, string productCode, string appName, string appVersion, ExtendedOptions extendedOptions)
        {
            ApiKey = apiKey;
            SharedKey = sharedKey;
            ProductCode = productCode;
            AppName = appName;
            AppVersion = appVersion;
            ExtendedOptions = extendedOptions ?? new ExtendedOptions();
        }

        public string ApiKey { get; }
        public string SharedKey { get; }
        public string ProductCode { get; }
        public string AppName { get; }
        public string AppVersion { get; }
        public ExtendedOptions ExtendedOptions { get; }
        public CryptoProvider CryptoProvider { get; } = new CryptoProvider();
    }

    public class ExtendedOptions
    {
        public uint GracePeriod { get; set; }
    }

    public class CryptoProvider
    {
        public string Salt { get; set; }
    }
}
