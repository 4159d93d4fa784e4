// Stand-in for the hardware library (Processor.Management): the simulated machine's power schemes, kept in a text file under the local application data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Processor.Management.Power.Service
{
    internal class PowerSettingDefinition
    {
        public Guid SubGroupId;
        public string SubGroupName;
        public Guid Id;
        public string Name;
        public uint Min;
        public uint Max;
        public string Unit;
        public string[] ValueNames;
        public string Description;
    }

    internal class StoredScheme
    {
        public Guid Id;
        public bool Visible = true;
        public string Name;
        public string Description;
        // Setting id -> { AC value, DC value }.
        public Dictionary<Guid, uint[]> Values = new Dictionary<Guid, uint[]>();
    }

    // File lines: "active=<id>", "mode=<id>", "scheme|id|visible 1/0|name|description", "value|scheme id|subgroup id|setting id|ac|dc".
    // An exported scheme file has the scheme and value lines of one scheme.
    internal class PowerSchemeStore
    {
        private static readonly object sync = new object();

        public static readonly List<PowerSettingDefinition> Catalog = ReadResource("Processor.Management.Power.Data.PowerSettings.txt")
            .Where(l => l.Length > 0 && !l.StartsWith("#"))
            .Select(l => l.Split('|'))
            .Select(p => new PowerSettingDefinition
            {
                SubGroupId = new Guid(p[0]),
                SubGroupName = p[1],
                Id = new Guid(p[2]),
                Name = p[3],
                Min = uint.Parse(p[4], CultureInfo.InvariantCulture),
                Max = uint.Parse(p[5], CultureInfo.InvariantCulture),
                Unit = p[6].Contains(";") ? null : p[6],
                ValueNames = p[6].Contains(";") ? p[6].Split(';') : null,
                Description = p[7],
            })
            .ToList();

        public Guid Active;
        public Guid Mode;
        public List<StoredScheme> Schemes = new List<StoredScheme>();

        public static string FilePath
        {
            get
            {
                string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine(string.IsNullOrEmpty(folder) ? Path.GetTempPath() : folder, "MelneZo", "QuickCPU", "PowerSchemes.txt");
            }
        }

        public static PowerSchemeStore Defaults => Parse(ReadResource("Processor.Management.Power.Data.DefaultPowerSchemes.txt"));

        public static T Read<T>(Func<PowerSchemeStore, T> read)
        {
            lock (sync)
            {
                return read(Load());
            }
        }

        // Runs change on the stored schemes and writes them back.
        public static T Change<T>(Func<PowerSchemeStore, T> change)
        {
            lock (sync)
            {
                PowerSchemeStore store = Load();
                T result = change(store);
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllLines(FilePath, store.Format(true, store.Schemes));
                return result;
            }
        }

        public static PowerSchemeStore Parse(IEnumerable<string> lines)
        {
            PowerSchemeStore store = new PowerSchemeStore();
            foreach (string line in lines)
            {
                string[] p = line.Split('|');
                if (line.StartsWith("active="))
                {
                    store.Active = new Guid(line.Substring(7));
                }
                else if (line.StartsWith("mode="))
                {
                    store.Mode = new Guid(line.Substring(5));
                }
                else if (p[0] == "scheme" && p.Length >= 5)
                {
                    store.Schemes.Add(new StoredScheme { Id = new Guid(p[1]), Visible = p[2] == "1", Name = p[3], Description = string.Join("|", p.Skip(4)) });
                }
                else if (p[0] == "value" && p.Length == 6)
                {
                    StoredScheme scheme = store.Find(new Guid(p[1]));
                    if (scheme != null)
                    {
                        scheme.Values[new Guid(p[3])] = new[] { uint.Parse(p[4], CultureInfo.InvariantCulture), uint.Parse(p[5], CultureInfo.InvariantCulture) };
                    }
                }
            }
            return store;
        }

        public List<string> Format(bool withState, IEnumerable<StoredScheme> schemes)
        {
            List<string> lines = new List<string>();
            if (withState)
            {
                lines.Add("active=" + Active);
                lines.Add("mode=" + Mode);
            }
            foreach (StoredScheme scheme in schemes)
            {
                lines.Add(string.Join("|", "scheme", scheme.Id, scheme.Visible ? "1" : "0", (scheme.Name ?? string.Empty).Replace("|", "/"), scheme.Description));
                foreach (KeyValuePair<Guid, uint[]> value in scheme.Values)
                {
                    PowerSettingDefinition definition = Definition(value.Key);
                    lines.Add(string.Join("|", "value", scheme.Id, definition == null ? Guid.Empty : definition.SubGroupId, value.Key, value.Value[0], value.Value[1]));
                }
            }
            return lines;
        }

        public StoredScheme Find(Guid id)
        {
            return Schemes.FirstOrDefault(s => s.Id == id);
        }

        public static PowerSettingDefinition Definition(Guid settingId)
        {
            return Catalog.FirstOrDefault(d => d.Id == settingId);
        }

        public static IEnumerable<string> ReadResource(string name)
        {
            using (Stream stream = typeof(PowerSchemeStore).Assembly.GetManifestResourceStream(name))
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        private static PowerSchemeStore Load()
        {
            return File.Exists(FilePath) ? Parse(File.ReadAllLines(FilePath)) : Defaults;
        }
    }
}
