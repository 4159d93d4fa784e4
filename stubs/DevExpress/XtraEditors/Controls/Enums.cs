// Stand-in for DevExpress WinForms: editor border, button and text-edit style enums.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
    }

    public enum ButtonPredefines
    {
        Glyph,
        Ellipsis,
        DropDown,
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
    }

    public enum PictureSizeMode
    {
        Clip,
        Stretch,
        Zoom,
    }
}
