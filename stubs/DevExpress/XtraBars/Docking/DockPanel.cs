// Stand-in for DevExpress WinForms: a dock panel (a Panel with a caption bar) docked to a side of its
// manager's form, floating in a small form, collapsed to its caption when auto-hidden, or split with
// its sibling panels inside a container panel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking
{
    public class DockPanelOptions
    {
        private readonly DockPanel _owner;
        private bool _showCloseButton = true;

        public DockPanelOptions(DockPanel owner)
        {
            _owner = owner;
        }

        public bool ShowCloseButton
        {
            get { return _showCloseButton; }
            set
            {
                _showCloseButton = value;
                _owner.UpdateCaption();
            }
        }

        public bool AllowFloating { get; set; } = true;
    }

    public class ControlContainer : Panel
    {
        public ControlContainer()
        {
            base.Dock = DockStyle.Fill;
        }
    }

    public class DockPanel : Panel
    {
        private const int CaptionHeight = 22;
        private readonly Panel _caption;
        private readonly Label _captionText;
        private readonly Button _closeButton;
        private DockingStyle _dock = DockingStyle.Left;
        private DockVisibility _visibility = DockVisibility.Visible;
        private Size _fullSize;
        private bool _expanded;
        private readonly List<Control> _hiddenByCollapse = new List<Control>();

        public DockPanel()
        {
            Options = new DockPanelOptions(this);
            _caption = new Panel { Dock = DockStyle.Top, Height = CaptionHeight, BackColor = SystemColors.ActiveCaption };
            _captionText = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, ForeColor = SystemColors.ActiveCaptionText };
            _closeButton = new Button { Dock = DockStyle.Right, Width = CaptionHeight, Text = "×", FlatStyle = FlatStyle.Flat, TabStop = false };
            _closeButton.FlatAppearance.BorderSize = 0;
            _closeButton.Click += (s, e) => Manager?.ClosePanel(this);
            _captionText.Click += (s, e) => OnCaptionClick();
            _caption.Controls.Add(_captionText);
            _caption.Controls.Add(_closeButton);
            Controls.Add(_caption);
            base.Dock = DockStyle.Left;
        }

        public Guid ID { get; set; }
        public Size FloatSize { get; set; } = new Size(300, 300);
        public Point FloatLocation { get; set; }
        public DockPanelOptions Options { get; }
        public DockManager Manager { get; internal set; }

        // The small form holding the panel while it floats.
        public Form FloatForm { get; private set; }

        public ControlContainer ControlContainer => Controls.OfType<ControlContainer>().FirstOrDefault();

        // The panels split inside this panel when it is a container.
        public int Count => Controls.OfType<DockPanel>().Count();

        public DockPanel this[int index] => Controls.OfType<DockPanel>().ElementAt(index);

        public DockPanel ParentPanel => Parent as DockPanel;

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                _captionText.Text = value;
                if (FloatForm != null)
                {
                    FloatForm.Text = value;
                }
            }
        }

        public new DockingStyle Dock
        {
            get { return _dock; }
            set
            {
                _dock = value;
                ApplyDock();
            }
        }

        public DockVisibility Visibility
        {
            get { return _visibility; }
            set
            {
                if (_visibility == value)
                {
                    return;
                }
                DockVisibility old = _visibility;
                if (old != DockVisibility.AutoHide)
                {
                    _fullSize = Size;
                }
                _visibility = value;
                _expanded = false;
                ApplyVisibility();
                Manager?.RaiseVisibilityChanged(this, value, old);
            }
        }

        // The size kept while the panel is collapsed to its caption.
        internal Size FullSize => _visibility == DockVisibility.AutoHide && _fullSize != Size.Empty ? _fullSize : Size;

        internal void UpdateCaption()
        {
            _closeButton.Visible = Options.ShowCloseButton;
        }

        internal void ApplyDock()
        {
            if (_dock == DockingStyle.Float)
            {
                Float();
                return;
            }
            if (FloatForm != null)
            {
                Form form = FloatForm;
                FloatForm = null;
                FloatLocation = form.Location;
                Control host = Manager?.Form;
                if (host != null)
                {
                    host.Controls.Add(this);
                }
                form.Controls.Remove(this);
                form.Dispose();
            }
            if (Parent is DockPanel container)
            {
                base.Dock = DockStyle.None;
                container.PerformLayout();
                return;
            }
            base.Dock = _dock == DockingStyle.Top ? DockStyle.Top
                : _dock == DockingStyle.Bottom ? DockStyle.Bottom
                : _dock == DockingStyle.Right ? DockStyle.Right
                : _dock == DockingStyle.Fill ? DockStyle.Fill : DockStyle.Left;
        }

        private void Float()
        {
            if (FloatForm != null || !Options.AllowFloating)
            {
                return;
            }
            var form = new Form
            {
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = FloatLocation,
                ClientSize = FloatSize,
                Text = Text,
            };
            form.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Manager?.ClosePanel(this);
                }
            };
            FloatForm = form;
            Parent?.Controls.Remove(this);
            base.Dock = DockStyle.Fill;
            form.Controls.Add(this);
            if (_visibility != DockVisibility.Hidden)
            {
                form.Show(Manager?.Form?.FindForm());
            }
        }

        internal void ApplyVisibility()
        {
            bool shown = _visibility != DockVisibility.Hidden;
            if (FloatForm != null)
            {
                FloatForm.Visible = shown;
            }
            base.Visible = shown;
            ApplyCollapsed();
            (Parent as DockPanel)?.UpdateContainer();
        }

        // An auto-hidden panel shrinks to its caption (a vertical strip on the left or right) until clicked.
        private bool Collapsed => _visibility == DockVisibility.AutoHide && !_expanded;

        private bool Vertical => _dock == DockingStyle.Left || _dock == DockingStyle.Right;

        private void ApplyCollapsed()
        {
            Size full = _fullSize != Size.Empty ? _fullSize : Size;
            Size = !Collapsed ? full : Vertical ? new Size(CaptionHeight, full.Height) : new Size(full.Width, CaptionHeight);
            _caption.Visible = !(Collapsed && Vertical);
            if (Collapsed)
            {
                foreach (Control child in Controls.Cast<Control>().Where(c => c != _caption && !(c is DockPanel) && !_hiddenByCollapse.Contains(c)))
                {
                    _hiddenByCollapse.Add(child);
                    child.Visible = false;
                }
            }
            else
            {
                _hiddenByCollapse.ForEach(c => c.Visible = true);
                _hiddenByCollapse.Clear();
            }
            Invalidate();
        }

        private void OnCaptionClick()
        {
            if (_visibility == DockVisibility.AutoHide)
            {
                _expanded = !_expanded;
                ApplyCollapsed();
            }
            Manager?.Activate(this);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            OnCaptionClick();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Collapsed && Vertical)
            {
                e.Graphics.TranslateTransform(CaptionHeight - 4, 4);
                e.Graphics.RotateTransform(90);
                e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, 0, 0);
                e.Graphics.ResetTransform();
            }
        }

        // A container shows while any of its panels shows.
        internal void UpdateContainer()
        {
            var children = Controls.OfType<DockPanel>().ToList();
            if (children.Count > 0)
            {
                base.Visible = _visibility != DockVisibility.Hidden && children.Any(c => c.Visibility != DockVisibility.Hidden);
                PerformLayout();
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is DockPanel child)
            {
                child.Manager = child.Manager ?? Manager;
                child.ApplyDock();
            }
            _caption.SendToBack();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Manager?.Activate(this);
        }

        // Panels inside a container share its room below the caption, one after the other
        // (top to bottom for a panel docked left or right, left to right otherwise).
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var children = Controls.OfType<DockPanel>().Where(c => c.Visibility != DockVisibility.Hidden).ToList();
            if (children.Count == 0)
            {
                return;
            }
            _caption.Visible = false;
            Rectangle area = DisplayRectangle;
            bool vertical = _dock != DockingStyle.Top && _dock != DockingStyle.Bottom;
            int total = vertical ? area.Height : area.Width;
            int offset = 0;
            for (int i = 0; i < children.Count; i++)
            {
                int extent = i == children.Count - 1 ? total - offset : total / children.Count;
                children[i].Bounds = vertical ? new Rectangle(area.Left, area.Top + offset, area.Width, extent)
                    : new Rectangle(area.Left + offset, area.Top, extent, area.Height);
                offset += extent;
            }
        }
    }
}
