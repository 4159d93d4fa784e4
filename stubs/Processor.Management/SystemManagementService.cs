// Stand-in for the hardware library (Processor.Management): runs the powercfg command lines the application issues (scheme export and import) against the simulated power schemes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MelneZo.CommonTypes;
using Processor.Management.Power.Service;

namespace Processor.Management
{
    public class SystemManagementService
    {
        // Takes e.g. "/c powercfg /export "file" <scheme id>" or "powercfg -import "file""; a relative file is taken from workingDirectory.
        public Response RunCmdCommand(string arguments, string workingDirectory)
        {
            List<string> words = Regex.Matches(arguments ?? string.Empty, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToList();
            int at = words.FindIndex(w => Regex.IsMatch(w, "^[-/](export|import)$", RegexOptions.IgnoreCase));
            if (at < 0 || at + 1 >= words.Count)
            {
                return new Response { Success = false, Message = "Unsupported command: " + arguments };
            }
            string file = words[at + 1];
            if (!string.IsNullOrEmpty(workingDirectory) && !Path.IsPathRooted(file))
            {
                file = Path.Combine(workingDirectory, file);
            }
            ProcessorPowerManager manager = new ProcessorPowerManager();
            if (words[at].Substring(1).Equals("import", StringComparison.OrdinalIgnoreCase))
            {
                Guid imported = manager.ImportPowerSchemeFromFile(file);
                return new Response { Success = imported != Guid.Empty, Message = imported != Guid.Empty ? "Imported scheme GUID: " + imported : "No power scheme in " + file };
            }
            if (at + 2 >= words.Count || !Guid.TryParse(words[at + 2], out Guid schemeId))
            {
                return new Response { Success = false, Message = "powercfg /export needs a file and a scheme GUID." };
            }
            try
            {
                return manager.ExportPowerScheme(schemeId, file);
            }
            catch (Exception ex)
            {
                return new Response { Success = false, Message = ex.Message, StackTrace = ex.StackTrace };
            }
        }
    }
}
