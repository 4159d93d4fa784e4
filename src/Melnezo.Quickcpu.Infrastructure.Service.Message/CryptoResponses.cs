using MelneZo.CommonTypes;

namespace Melnezo.Quickcpu.Infrastructure.Service.Message
{
    /// <summary>
    /// Result of an encryption: salt, IV and cipher text in one block.
    /// </summary>
    public class EncryptDataResponse : Response
    {
        public byte[] Data { get; set; }
    }

    /// <summary>
    /// Result of a decryption: the plain text.
    /// </summary>
    public class DecryptStringResponse : Response
    {
        public string Data { get; set; }
    }
}
