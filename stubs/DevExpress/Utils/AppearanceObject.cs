// Stand-in for DevExpress WinForms: appearance settings (colours, font, text alignment) and display formats.
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public AppearanceObject()
        {
            Options = new AppearanceOptions();
            TextOptions = new TextOptions();
        }

        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public FontStyle FontStyleDelta { get; set; }
        public AppearanceOptions Options { get; }
        public TextOptions TextOptions { get; }

        // The font to draw with: the set font, else the given one changed by the style delta.
        public Font GetFont(Font baseFont)
        {
            if (Font != null)
            {
                return Font;
            }
            if (baseFont != null && FontStyleDelta != FontStyle.Regular)
            {
                return new Font(baseFont, baseFont.Style | FontStyleDelta);
            }
            return baseFont;
        }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; } = string.Empty;
        public FormatType FormatType { get; set; }

        public string GetDisplayText(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (FormatType == FormatType.None || string.IsNullOrEmpty(FormatString))
            {
                return value.ToString();
            }
            return FormatString.Contains("{") ? string.Format(FormatString, value) : string.Format("{0:" + FormatString + "}", value);
        }
    }
}
