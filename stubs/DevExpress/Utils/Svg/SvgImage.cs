// Stand-in for DevExpress WinForms: an SVG image (kept as its source text) and SVG colour palettes.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DevExpress.Utils.Svg
{
    public class SvgImage
    {
        public SvgImage(string source)
        {
            Source = source;
        }

        public string Source { get; }
    }

    public class SvgColor
    {
        public SvgColor(string name, Color value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public Color Value { get; set; }
    }

    public class SvgPalette
    {
        public List<SvgColor> Colors { get; } = new List<SvgColor>();

        public SvgColor this[string name] => Colors.FirstOrDefault(c => c.Name == name);

        public void Add(string name, Color value)
        {
            Colors.Add(new SvgColor(name, value));
        }
    }
}
