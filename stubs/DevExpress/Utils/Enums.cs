// Stand-in for DevExpress WinForms: alignment, format and collection enums of DevExpress.Utils.
namespace DevExpress.Utils
{
    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far,
    }

    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom,
    }

    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom,
    }

    public enum CollectionChangedAction
    {
        Add,
        Remove,
        Changed,
    }

    public enum SvgImageColorizationMode
    {
        Default,
        None,
        CommonPalette,
        Full,
    }
}
