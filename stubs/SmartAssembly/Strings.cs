// Stand-in for SmartAssembly's string decoder (SmartAssembly.StringsEncoding.Strings), which the obfuscator
// compiles into QuickCPU.exe. It reads the plain "id=text" table that ships as a resource of the main code.
using System.Collections.Generic;
using System.IO;

namespace SmartAssembly.StringsEncoding
{
    public static class Strings
    {
        private static readonly Dictionary<int, string> _table = Load();

        public static string Get(int id)
        {
            return _table.TryGetValue(id, out var text) ? text : id.ToString();
        }

        private static Dictionary<int, string> Load()
        {
            var table = new Dictionary<int, string>();
            using (var stream = typeof(Strings).Assembly.GetManifestResourceStream("QuickCPU.Strings.txt"))
            {
                if (stream == null) { return table; }
                using (var reader = new StreamReader(stream))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        int eq = line.IndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(0, eq), out int id))
                        {
                            table[id] = line.Substring(eq + 1).Replace("\\n", "\n").Replace("\\t", "\t");
                        }
                    }
                }
            }
            return table;
        }
    }
}
