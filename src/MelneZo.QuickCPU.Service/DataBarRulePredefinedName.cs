using System;
using System.Linq;

namespace MelneZo.QuickCPU.Service
{
    /// <summary>
    /// The grid data-bar styles a user can pick, stored in the settings by number.
    /// </summary>
    public enum DataBarRulePredefinedNameType
    {
        Undefined = 0,
        Blue,
        LightBlue,
        Green,
        Yellow,
        Orange,
        Mint,
        Violet,
        Raspberry,
        Coral,
        BlueGradient,
        LightBlueGradient,
        GreenGradient,
        YellowGradient,
        OrangeGradient,
        MintGradient,
        VioletGradient,
        RaspberryGradient,
        CoralGradient
    }

    /// <summary>
    /// Maps data-bar style numbers (kept in the settings) to the style names the grid uses, and back.
    /// </summary>
    public static class DataBarRulePredefinedName
    {
        private static readonly string[] _names =
        {
            null, "Blue", "Light Blue", "Green", "Yellow", "Orange", "Mint", "Violet", "Raspberry", "Coral",
            "Blue Gradient", "Light Blue Gradient", "Green Gradient", "Yellow Gradient", "Orange Gradient",
            "Mint Gradient", "Violet Gradient", "Raspberry Gradient", "Coral Gradient"
        };

        public static string GetPredefinedNameByTypeId(int typeId)
        {
            return typeId > 0 && typeId < _names.Length ? _names[typeId] : null;
        }

        public static bool NameExists(string name)
        {
            return name != null && _names.Contains(name);
        }

        public static DataBarRulePredefinedNameType GetPredefinedNameTypeByName(string name)
        {
            int index = name == null ? -1 : Array.IndexOf(_names, name);
            return index > 0 ? (DataBarRulePredefinedNameType)index : DataBarRulePredefinedNameType.Undefined;
        }
    }
}
