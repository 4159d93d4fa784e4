// Stand-in for DevExpress WinForms: the look-and-feel settings; the default one keeps the active skin and
// palette names and tells subscribers when they change.
using System;

namespace DevExpress.LookAndFeel
{
    public static class SkinStyle
    {
        public const string Bezier = "The Bezier";
        public const string Basic = "Basic";
    }

    public class SkinSvgPalette
    {
        public SkinSvgPalette(string skinName, string paletteName)
        {
            SkinName = skinName;
            PaletteName = paletteName;
        }

        public string SkinName { get; }
        public string PaletteName { get; }

        public static implicit operator string(SkinSvgPalette palette)
        {
            return palette?.PaletteName;
        }

        public static class Bezier
        {
            public static readonly SkinSvgPalette Default = new SkinSvgPalette(SkinStyle.Bezier, "Default");
        }
    }

    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel _default = new UserLookAndFeel
        {
            ActiveSkinName = SkinStyle.Bezier,
            ActiveSvgPaletteName = SkinSvgPalette.Bezier.Default,
        };

        private string _skinName;
        private string _paletteName;

        public static UserLookAndFeel Default => _default;

        public bool UseDefaultLookAndFeel { get; set; } = true;

        public string ActiveSkinName
        {
            get { return UseDefaultLookAndFeel && this != _default ? _default.ActiveSkinName : _skinName; }
            private set { _skinName = value; }
        }

        public string ActiveSvgPaletteName
        {
            get { return UseDefaultLookAndFeel && this != _default ? _default.ActiveSvgPaletteName : _paletteName; }
            private set { _paletteName = value; }
        }

        public event EventHandler StyleChanged;

        public void SetSkinStyle(string skinName)
        {
            SetSkinStyle(skinName, "Default");
        }

        public void SetSkinStyle(string skinName, string paletteName)
        {
            UseDefaultLookAndFeel = false;
            _skinName = skinName;
            _paletteName = string.IsNullOrEmpty(paletteName) ? "Default" : paletteName;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetSkinStyle(SkinSvgPalette palette)
        {
            SetSkinStyle(palette.SkinName, palette.PaletteName);
        }
    }
}
