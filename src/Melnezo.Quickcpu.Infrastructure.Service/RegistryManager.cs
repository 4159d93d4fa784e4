using System;
using Microsoft.Win32;
using Melnezo.Quickcpu.Infrastructure.Model;

namespace Melnezo.Quickcpu.Infrastructure.Service
{
    /// <summary>
    /// Keeps a product's data in the registry (the QuickCPU power plan's id).
    /// </summary>
    public class RegistryManager
    {
        private const string PowerSchemeIdValueName = "PowerSchemeId";
        private readonly RegistryKey _root;
        private readonly string _keyPath;

        public RegistryManager(ApplicationProductName productName, bool currentUser)
        {
            _root = currentUser ? Registry.CurrentUser : Registry.LocalMachine;
            _keyPath = @"Software\MelneZo\" + productName;
        }

        public Guid GetApplicationPowerSchemeIdFromRegistryAsGuid()
        {
            using (RegistryKey key = _root.OpenSubKey(_keyPath))
            {
                return Guid.TryParse(key?.GetValue(PowerSchemeIdValueName) as string, out Guid id) ? id : Guid.Empty;
            }
        }

        public bool SetApplicationPowerSchemeIdToRegistry(Guid schemeId)
        {
            try
            {
                using (RegistryKey key = _root.CreateSubKey(_keyPath))
                {
                    key.SetValue(PowerSchemeIdValueName, schemeId.ToString());
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
