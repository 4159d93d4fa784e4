// Stand-in for DevExpress WinForms: button, check, combo, track bar, toggle, picture and progress editors
// built on the matching WinForms controls.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class SimpleButtonImageOptions
    {
        public Image Image { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class SimpleButton : Button
    {
        private string _toolTip;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();
        public IStyleController StyleController { get; set; }
        public SuperToolTip SuperTip { get; set; }

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                EditorAppearance.SetToolTip(this, value);
            }
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            EditorAppearance.Apply(this, Appearance);
            if (ImageOptions.Image != null && Image == null)
            {
                Image = ImageOptions.Image;
                TextImageRelation = TextImageRelation.ImageBeforeText;
            }
        }
    }

    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit { OwnerEdit = this };
        }

        public RepositoryItemCheckEdit Properties { get; }
        public IStyleController StyleController { get; set; }

        public object EditValue
        {
            get { return Checked; }
            set { Checked = Convert.ToBoolean(value); }
        }

        public event EventHandler EditValueChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ToggleSwitch : CheckBox
    {
        private string _toolTip;

        public ToggleSwitch()
        {
            Properties = new RepositoryItemToggleSwitch { OwnerEdit = this };
            Appearance = System.Windows.Forms.Appearance.Button;
            UpdateText();
        }

        public RepositoryItemToggleSwitch Properties { get; }
        public IStyleController StyleController { get; set; }

        public bool IsOn
        {
            get { return Checked; }
            set { Checked = value; }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                EditorAppearance.SetToolTip(this, value);
            }
        }

        public event EventHandler Toggled;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            UpdateText();
            Toggled?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateText()
        {
            if (Properties.ShowText)
            {
                Text = Checked ? Properties.OnText : Properties.OffText;
            }
        }
    }

    public class ComboBoxEdit : ComboBox
    {
        private int _committedIndex = -1;
        private bool _reverting;

        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox { OwnerEdit = this };
        }

        public RepositoryItemComboBox Properties { get; }
        public IStyleController StyleController { get; set; }

        public object EditValue
        {
            get { return SelectedItem; }
            set { SelectedItem = value; }
        }

        public event ChangingEventHandler EditValueChanging;
        public event EventHandler EditValueChanged;

        // The text shows any value set in code; typing is refused when the text editor is disabled.
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = Properties.TextEditStyle == TextEditStyles.DisableTextEditor;
            base.OnKeyPress(e);
        }

        // The change is offered to EditValueChanging first; a cancelled change puts the old item back.
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (_reverting)
            {
                return;
            }
            object oldValue = _committedIndex >= 0 && _committedIndex < Items.Count ? Items[_committedIndex] : null;
            var changing = new ChangingEventArgs(oldValue, SelectedItem);
            EditValueChanging?.Invoke(this, changing);
            if (changing.Cancel)
            {
                _reverting = true;
                SelectedIndex = _committedIndex < Items.Count ? _committedIndex : -1;
                _reverting = false;
                return;
            }
            _committedIndex = SelectedIndex;
            base.OnSelectedIndexChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TrackBarControl : TrackBar
    {
        public TrackBarControl()
        {
            Properties = new RepositoryItemTrackBar { OwnerEdit = this };
        }

        public RepositoryItemTrackBar Properties { get; }
        public IStyleController StyleController { get; set; }

        public object EditValue
        {
            get { return Value; }
            set { Value = Convert.ToInt32(value); }
        }

        public event EventHandler EditValueChanged;

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class PictureEdit : PictureBox
    {
        private object _editValue;

        public PictureEdit()
        {
            Properties = new RepositoryItemPictureEdit { OwnerEdit = this };
        }

        public RepositoryItemPictureEdit Properties { get; }

        // An Image, or image file bytes.
        public object EditValue
        {
            get { return _editValue; }
            set
            {
                _editValue = value;
                if (value is Image image)
                {
                    Image = image;
                }
                else if (value is byte[] bytes)
                {
                    Image = Image.FromStream(new System.IO.MemoryStream(bytes));
                }
                else
                {
                    Image = null;
                }
            }
        }
    }

    public class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl()
        {
            Properties = new RepositoryItemMarqueeProgressBar { OwnerEdit = this };
            Style = ProgressBarStyle.Marquee;
        }

        public RepositoryItemMarqueeProgressBar Properties { get; }
        public object EditValue { get; set; }
    }

    public class SeparatorControl : BaseControl
    {
        public SeparatorControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public Color LineColor { get; set; } = Color.Silver;
        public Orientation LineOrientation { get; set; } = Orientation.Horizontal;

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(LineColor))
            {
                if (LineOrientation == Orientation.Horizontal)
                {
                    e.Graphics.DrawLine(pen, Padding.Left, Height / 2, Width - Padding.Right, Height / 2);
                }
                else
                {
                    e.Graphics.DrawLine(pen, Width / 2, Padding.Top, Width / 2, Height - Padding.Bottom);
                }
            }
        }
    }

    public class SearchControl : TextBox
    {
    }
}
