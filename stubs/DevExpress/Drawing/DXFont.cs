// Stand-in for DevExpress WinForms: a font description that converts to a GDI+ font.
using System.Drawing;

namespace DevExpress.Drawing
{
    public class DXFont
    {
        public DXFont(string name, float size)
            : this(name, size, FontStyle.Regular)
        {
        }

        public DXFont(string name, float size, FontStyle style)
        {
            Name = name;
            Size = size;
            Style = style;
        }

        public string Name { get; }
        public float Size { get; }
        public FontStyle Style { get; }
    }
}
