// Stand-in for DevExpress WinForms: bar items that pick the skin and the skin's colour palette; their
// galleries show as the item's drop-down menu and a click applies the choice to the default look and feel.
using System;
using System.Linq;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public class SkinDropDownButtonItem : BarItem
    {
        public SkinDropDownButtonItem()
        {
            var container = new SkinPopupControlContainer();
            var group = new GalleryItemGroup { Caption = "Standard Skins" };
            foreach (Skin skin in CommonSkins.Skins)
            {
                group.Items.Add(new GalleryItem(skin.Name, skin.Name));
            }
            container.GalleryControl.Gallery.Groups.Add(group);
            container.GalleryControl.Gallery.ItemClick += (s, e) => UserLookAndFeel.Default.SetSkinStyle(Convert.ToString(e.Item.Value));
            DropDownControl = container;
            Caption = "Skins";
            FillMenu();
            DropDownOpening += (s, e) => FillMenu();
        }

        public object DropDownControl { get; set; }

        private void FillMenu()
        {
            if (DropDownControl is SkinPopupControlContainer container)
            {
                foreach (GalleryItem item in container.GalleryControl.Gallery.GetAllItems())
                {
                    item.Checked = Convert.ToString(item.Value) == UserLookAndFeel.Default.ActiveSkinName;
                }
                container.GalleryControl.Gallery.FillMenu(DropDownItems);
            }
        }
    }

    public class SkinPaletteDropDownButtonItem : BarItem
    {
        private string _skinName;

        public SkinPaletteDropDownButtonItem()
        {
            var dropDown = new GalleryDropDown();
            dropDown.Gallery.ItemClick += (s, e) =>
                UserLookAndFeel.Default.SetSkinStyle(UserLookAndFeel.Default.ActiveSkinName, Convert.ToString(e.Item.Value));
            DropDownControl = dropDown;
            Caption = "Palettes";
            Initialize();
            UserLookAndFeel.Default.StyleChanged += (s, e) => MarkActive();
            DropDownOpening += (s, e) => FillMenu();
        }

        public object DropDownControl { get; set; }

        // Fills the gallery with the active skin's palettes, one group per palette category.
        public void Initialize()
        {
            if (!(DropDownControl is GalleryDropDown dropDown))
            {
                return;
            }
            dropDown.Gallery.Groups.Clear();
            _skinName = UserLookAndFeel.Default.ActiveSkinName;
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            if (skin != null)
            {
                foreach (var category in skin.CustomSvgPalettes.Keys.GroupBy(k => k.Category))
                {
                    var group = new GalleryItemGroup { Caption = category.Key };
                    foreach (SvgPaletteKey key in category)
                    {
                        group.Items.Add(new GalleryItem(key.Name, key.Name));
                    }
                    dropDown.Gallery.Groups.Add(group);
                }
            }
            FillMenu();
        }

        private void MarkActive()
        {
            if (_skinName != UserLookAndFeel.Default.ActiveSkinName)
            {
                Initialize();
            }
            FillMenu();
        }

        private void FillMenu()
        {
            if (DropDownControl is GalleryDropDown dropDown)
            {
                foreach (GalleryItem item in dropDown.Gallery.GetAllItems())
                {
                    item.Checked = Convert.ToString(item.Value) == UserLookAndFeel.Default.ActiveSvgPaletteName;
                }
                dropDown.Gallery.FillMenu(DropDownItems);
            }
        }
    }
}
