// Stand-in for the hardware library (Processor.Management): files the application ships as resources (QuickCPU power scheme, empty settings database) and small file helpers.
using System;
using System.IO;
using Processor.Management.SystemResources.Message;

namespace Processor.Management.SystemResources
{
    public enum ApplicationResource
    {
        ApplicationDatabase,
        QuickCpuPowerScheme,
    }

    public class ResourceManagementService
    {
        public string QuickCpuPowerSchemeName => "QuickCPU Power Plan";

        // Writes the QuickCPU power scheme (export format) to a temporary file.
        public InitializePowerSchemeFileResponse InitializePowerSchemeFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "QuickCPU-" + Guid.NewGuid().ToString("N") + ".pow");
            ExtractFileResourceResponse extract = ExtractFileResource(path, ApplicationResource.QuickCpuPowerScheme);
            return new InitializePowerSchemeFileResponse { Success = extract.Success, Message = extract.Message, StackTrace = extract.StackTrace, FilePath = extract.Success ? path : null };
        }

        public ExtractFileResourceResponse ExtractFileResource(string filePath, ApplicationResource resource)
        {
            string name = resource == ApplicationResource.ApplicationDatabase ? "qcappdb.db" : "QuickCPU.pow";
            try
            {
                using (Stream source = typeof(ResourceManagementService).Assembly.GetManifestResourceStream("Processor.Management.SystemResources.Resources." + name))
                using (FileStream target = File.Create(filePath))
                {
                    source.CopyTo(target);
                }
                return new ExtractFileResourceResponse { Success = true, FilePath = filePath };
            }
            catch (Exception ex)
            {
                return new ExtractFileResourceResponse { Success = false, Message = ex.Message, StackTrace = ex.StackTrace };
            }
        }

        public bool TryDeleteFile(string filePath)
        {
            try
            {
                File.Delete(filePath);
                return !File.Exists(filePath);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool DirectoryExists(string path, bool create)
        {
            try
            {
                if (!Directory.Exists(path) && create)
                {
                    Directory.CreateDirectory(path);
                }
                return Directory.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
