using System.IO;
using MelneZo.QuickCPU.Infrastructure;
using MelneZo.QuickCPU.Service;
using Xunit;

namespace QuickCPU.Tests
{
    public class ResourceServiceTests
    {
        [Fact]
        public void InitializeAppDatabaseFileCreatesTheDatabaseFile()
        {
            string path = ApplicationPath.PathToApplicationDatabaseFile;
            string backup = path + ".test-backup";
            if (File.Exists(path))
            {
                File.Copy(path, backup, true);
                File.Delete(path);
            }
            try
            {
                var service = new ApplicationResourceService();
                Assert.False(service.IntelSettingDatabaseFileExists());

                var response = service.InitializeAppDatabaseFile();

                Assert.True(response.Success, response.Message);
                Assert.Equal(path, response.FilePath);
                Assert.True(service.IntelSettingDatabaseFileExists());
                Assert.True(new FileInfo(path).Length > 0);
            }
            finally
            {
                if (File.Exists(backup))
                {
                    File.Copy(backup, path, true);
                    File.Delete(backup);
                }
            }
        }
    }
}
