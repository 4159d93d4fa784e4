// Stand-in for DevExpress WinForms: rich tool tips (a list of text items) shown as plain tool tip text.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DevExpress.Utils
{
    public class SuperToolTip
    {
        public List<ToolTipItem> Items { get; } = new List<ToolTipItem>();

        public override string ToString()
        {
            return string.Join("\n", Items.Select(i => i.Text).Where(t => !string.IsNullOrEmpty(t)));
        }
    }

    public class ToolTipItem
    {
        public string Text { get; set; }
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();
    }

    public class ToolTipItemImageOptions
    {
        public Image Image { get; set; }
        public Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }
}
