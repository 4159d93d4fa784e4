// Stand-in for DevExpress WinForms: editor settings objects ("Properties") shared by editors, grids and bars.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocused { get; set; } = true;
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        // The editor these settings belong to; null for a stand-alone repository item.
        public Control OwnerEdit { get; internal set; }

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
            if (OwnerEdit != null)
            {
                EditorAppearance.Apply(OwnerEdit, Appearance);
            }
        }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection(this);
        }

        public ComboBoxItemCollection Items { get; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private string _caption;

        public string Caption
        {
            get { return OwnerEdit != null ? OwnerEdit.Text : _caption; }
            set
            {
                _caption = value;
                if (OwnerEdit != null)
                {
                    OwnerEdit.Text = value;
                }
            }
        }
    }

    public class RepositoryItemToggleSwitch : RepositoryItemCheckEdit
    {
        public string OnText { get; set; } = "On";
        public string OffText { get; set; } = "Off";
        public bool ShowText { get; set; } = true;
    }

    public class RepositoryItemTrackBar : RepositoryItem
    {
        private TrackBar Bar => OwnerEdit as TrackBar;

        public int Minimum
        {
            get { return Bar?.Minimum ?? 0; }
            set { if (Bar != null) Bar.Minimum = value; }
        }

        public int Maximum
        {
            get { return Bar?.Maximum ?? 10; }
            set { if (Bar != null) Bar.Maximum = value; }
        }

        public int TickFrequency
        {
            get { return Bar?.TickFrequency ?? 1; }
            set { if (Bar != null) Bar.TickFrequency = value; }
        }

        public int SmallChange
        {
            get { return Bar?.SmallChange ?? 1; }
            set { if (Bar != null) Bar.SmallChange = value; }
        }

        public int LargeChange
        {
            get { return Bar?.LargeChange ?? 5; }
            set { if (Bar != null) Bar.LargeChange = value; }
        }

    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public bool ShowMenu { get; set; } = true;
        public SvgImageColorizationMode SvgImageColorizationMode { get; set; }

        public PictureSizeMode SizeMode
        {
            get
            {
                var box = OwnerEdit as PictureBox;
                return box?.SizeMode == PictureBoxSizeMode.StretchImage ? PictureSizeMode.Stretch
                    : box?.SizeMode == PictureBoxSizeMode.Zoom ? PictureSizeMode.Zoom : PictureSizeMode.Clip;
            }
            set
            {
                if (OwnerEdit is PictureBox box)
                {
                    box.SizeMode = value == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage
                        : value == PictureSizeMode.Zoom ? PictureBoxSizeMode.Zoom : PictureBoxSizeMode.Normal;
                }
            }
        }
    }

    public class RepositoryItemMarqueeProgressBar : RepositoryItem
    {
    }
}
