// Stand-in for the LicenseSpring SDK: the licence manager. It reads a licence file from DataLocation and refuses every activation.
using System;
using System.IO;

namespace LicenseSpring
{
    public interface ILicenseManager
    {
        string DataLocation { get; set; }

        void Initialize(Configuration configuration);

        ILicense CurrentLicense();

        ILicense ActivateLicense(LicenseID licenseId);
    }

    public class LicenseManager : ILicenseManager
    {
        public const string LicenseFileName = "License.key";

        private static readonly LicenseManager _instance = new LicenseManager();
        private Configuration _configuration;

        private LicenseManager()
        {
        }

        public static ILicenseManager GetInstance()
        {
            return _instance;
        }

        public string DataLocation { get; set; }

        public void Initialize(Configuration configuration)
        {
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        public ILicense CurrentLicense()
        {
            EnsureInitialized();
            string path = Path.Combine(DataLocation ?? string.Empty, LicenseFileName);
            if (!File.Exists(path))
            {
                return null;
            }
            return new LocalLicense(File.ReadAllText(path).Trim(), File.GetLastWriteTime(path));
        }

        public ILicense ActivateLicense(LicenseID licenseId)
        {
            EnsureInitialized();
            throw new LicenseServerException("The licence server refused to activate key '" + licenseId?.Key + "' for product '" + _configuration.ProductCode + "'.");
        }

        private void EnsureInitialized()
        {
            if (_configuration == null)
            {
                throw new LicenseStateException("The licence manager is not initialised.");
            }
        }
    }

    public class LicenseID
    {
        private LicenseID(string key)
        {
            Key = key;
        }

        public string Key { get; }

        public static LicenseID FromKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                throw new ArgumentException("A licence key is required.", nameof(key));
            }
            return new LicenseID(key.Trim());
        }
    }

    // A licence file found on disk: its signature cannot be verified without the licence server, so it is never valid.
    internal class LocalLicense : ILicense
    {
        private readonly string _key;
        private readonly DateTime _lastCheck;

        internal LocalLicense(string key, DateTime lastCheck)
        {
            _key = key;
            _lastCheck = lastCheck;
        }

        public bool IsValid()
        {
            return false;
        }

        public void LocalCheck()
        {
            throw new SignatureMismatchException("The signature of the local licence file does not match.");
        }

        public void Check()
        {
            throw new LicenseServerException("The licence server refused to check key '" + _key + "'.");
        }

        public DateTime LastCheckDate()
        {
            return _lastCheck;
        }

        public string Key()
        {
            return _key;
        }
    }
}
