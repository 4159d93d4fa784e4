// Stand-in for DevExpress WinForms: skins and their named SVG colour palettes, grouped by category.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Svg;

namespace DevExpress.Skins
{
    public class SvgPaletteKey
    {
        public SvgPaletteKey(string name, string category)
        {
            Name = name;
            Category = category;
        }

        public string Name { get; }
        public string Category { get; }
    }

    public class SvgPaletteDictionary : Dictionary<SvgPaletteKey, SvgPalette>
    {
        public SvgPalette this[string name] => this.Where(p => p.Key.Name == name).Select(p => p.Value).FirstOrDefault();
    }

    public class Skin
    {
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public SvgPaletteDictionary CustomSvgPalettes { get; } = new SvgPaletteDictionary();

        internal void AddPalette(string category, string name, Color paint, Color highlight)
        {
            var palette = new SvgPalette();
            palette.Add("Paint", paint);
            palette.Add("PageItemSelectionHighlight", highlight);
            CustomSvgPalettes.Add(new SvgPaletteKey(name, category), palette);
        }
    }

    public static class CommonSkins
    {
        private static readonly Dictionary<string, Skin> _skins = CreateSkins();

        public static IEnumerable<Skin> Skins => _skins.Values;

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            string name = lookAndFeel?.ActiveSkinName ?? SkinStyle.Bezier;
            return _skins.TryGetValue(name, out Skin skin) ? skin : null;
        }

        private static Dictionary<string, Skin> CreateSkins()
        {
            var bezier = new Skin(SkinStyle.Bezier);
            bezier.AddPalette("Default", "Default", Color.FromArgb(245, 245, 245), Color.FromArgb(0, 114, 198));
            bezier.AddPalette("Default", "Office White", Color.White, Color.FromArgb(43, 87, 154));
            bezier.AddPalette("Default", "Office Black", Color.FromArgb(38, 38, 38), Color.FromArgb(255, 140, 0));
            bezier.AddPalette("Default", "Dark Side", Color.FromArgb(45, 45, 48), Color.FromArgb(104, 33, 122));
            bezier.AddPalette("Visual Studio", "VS Light", Color.FromArgb(238, 238, 242), Color.FromArgb(0, 122, 204));
            bezier.AddPalette("Visual Studio", "VS Blue", Color.FromArgb(214, 219, 233), Color.FromArgb(255, 242, 157));
            var basic = new Skin(SkinStyle.Basic);
            basic.AddPalette("Default", "Default", Color.FromArgb(240, 240, 240), Color.FromArgb(79, 129, 189));
            basic.AddPalette("Default", "Blue Dark", Color.FromArgb(31, 47, 70), Color.FromArgb(92, 158, 229));
            basic.AddPalette("Default", "Pale Fashion", Color.FromArgb(250, 245, 240), Color.FromArgb(199, 122, 97));
            basic.AddPalette("Default", "Office Colorful", Color.FromArgb(235, 241, 250), Color.FromArgb(43, 87, 154));
            basic.AddPalette("Dark", "Dark", Color.FromArgb(50, 50, 50), Color.FromArgb(255, 193, 7));
            return new Dictionary<string, Skin> { { bezier.Name, bezier }, { basic.Name, basic } };
        }
    }
}
