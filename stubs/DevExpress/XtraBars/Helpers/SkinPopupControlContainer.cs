// Stand-in for DevExpress WinForms: the skin picker's popup content, a search box and a gallery of skins.
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Helpers
{
    public class SkinPopupControlContainer : Panel
    {
        public SkinPopupControlContainer()
        {
            SearchControl = new SearchControl { Dock = DockStyle.Top };
            GalleryControl = new GalleryControl { Dock = DockStyle.Fill };
            Controls.Add(GalleryControl);
            Controls.Add(SearchControl);
        }

        public SearchControl SearchControl { get; }
        public GalleryControl GalleryControl { get; }
    }
}
