// Stand-in for DevExpress WinForms: layout item padding (left, right, top, bottom), visibility and insert position.
namespace DevExpress.XtraLayout.Utils
{
    public struct Padding
    {
        public Padding(int all)
            : this(all, all, all, all)
        {
        }

        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
    }

    public enum LayoutVisibility
    {
        Always,
        Never,
    }

    public enum InsertType
    {
        Left,
        Right,
        Top,
        Bottom,
    }
}
