using System;
using System.Security.Cryptography;
using System.Text;
using MelneZo.QuickCPU.Service.Message;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// Seals a licence check result with an HMAC keyed per process, so a result changed after the check is recognised.
    /// </summary>
    internal static class IntegrityProvider
    {
        private static readonly byte[] _key = CreateKey();

        public static string ComputeToken(LicenseCheckResponse response)
        {
            string data = response.Success + "|" + (int)response.CheckState + "|" + response.License?.Key();
            using (HMACSHA256 hmac = new HMACSHA256(_key))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }

        public static bool IsIntact(LicenseCheckResponse response)
        {
            return response.Token != null && response.Token == ComputeToken(response);
        }

        private static byte[] CreateKey()
        {
            byte[] key = new byte[32];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(key);
            }
            return key;
        }
    }
}
