using MelneZo.QuickCPU.Service;
using Melnezo.Quickcpu.Infrastructure.Service;
using Xunit;

namespace QuickCPU.Tests
{
    public class EncodingServiceTests
    {
        [Fact]
        public void EncodedUpdateDataDecryptsToItsText()
        {
            string encoded = new ApplicationEncodingService().GetEncodedMemoryDataForUpdateRequest(12UL * 1024 * 1024 * 1024 + 512UL * 1024 * 1024);

            var decrypted = CryptoService.DecryptString(new SystemService().GetKeyData(), encoded);

            Assert.True(decrypted.Success, decrypted.Message);
            Assert.Equal((12.5).ToString(), decrypted.Data);
            Assert.False(CryptoService.DecryptString("another key", encoded).Success);
        }
    }
}
