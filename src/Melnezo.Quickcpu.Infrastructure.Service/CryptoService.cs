using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Melnezo.Quickcpu.Infrastructure.Service.Message;

namespace Melnezo.Quickcpu.Infrastructure.Service
{
    /// <summary>
    /// AES-256 encryption with a key derived from a pass phrase (PBKDF2). The block is salt, IV, cipher text.
    /// </summary>
    public static class CryptoService
    {
        private const int SaltSize = 16;
        private const int Iterations = 10000;

        public static EncryptDataResponse EncryptData(string key, string plainText)
        {
            EncryptDataResponse response = new EncryptDataResponse();
            try
            {
                byte[] salt = new byte[SaltSize];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(salt);
                }
                using (Aes aes = CreateAes(key, salt))
                using (MemoryStream output = new MemoryStream())
                {
                    aes.GenerateIV();
                    output.Write(salt, 0, salt.Length);
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    response.Data = output.ToArray();
                }
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            }
            return response;
        }

        public static DecryptStringResponse DecryptString(string key, string cipherText)
        {
            DecryptStringResponse response = new DecryptStringResponse();
            try
            {
                byte[] data = Convert.FromBase64String(cipherText);
                byte[] salt = new byte[SaltSize];
                Array.Copy(data, salt, SaltSize);
                using (Aes aes = CreateAes(key, salt))
                {
                    byte[] iv = new byte[aes.BlockSize / 8];
                    Array.Copy(data, SaltSize, iv, 0, iv.Length);
                    aes.IV = iv;
                    int offset = SaltSize + iv.Length;
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        byte[] plain = decryptor.TransformFinalBlock(data, offset, data.Length - offset);
                        response.Data = Encoding.UTF8.GetString(plain);
                    }
                }
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.Message = ex.Message;
                response.StackTrace = ex.StackTrace;
            }
            return response;
        }

        private static Aes CreateAes(string key, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key ?? string.Empty, salt, Iterations))
            {
                aes.Key = derive.GetBytes(32);
            }
            return aes;
        }
    }
}
