// Stand-in for DevExpress WinForms: the fluent design form, its title bar of bar items (a ToolStrip),
// its content container and its navigation pane on the left.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.FluentDesignSystem
{
    public class FluentDesignFormContainer : Panel
    {
    }

    public class FluentFormDefaultManager : BarManager
    {
        public FluentFormDefaultManager()
        {
        }

        public FluentFormDefaultManager(IContainer container)
            : base(container)
        {
        }
    }

    public class FluentDesignFormControl : Control, ISupportInitialize
    {
        private readonly ToolStrip _strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill };

        public FluentDesignFormControl()
        {
            Dock = DockStyle.Top;
            Controls.Add(_strip);
            Height = _strip.PreferredSize.Height;
            TitleItemLinks = new BarItemLinkCollection(_strip.Items, null) { OwnerName = "TitleItemLinks" };
        }

        public FluentFormDefaultManager Manager { get; set; }
        public FluentDesignForm FluentDesignForm { get; set; }

        // The items of the title bar; TitleItemLinks says which of them show on it and in what order.
        public BarItemCollection Items => new BarItemCollection(Manager ?? (Manager = new FluentFormDefaultManager()));
        public BarItemLinkCollection TitleItemLinks { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Height = _strip.PreferredSize.Height;
        }
    }

    public class FluentDesignForm : XtraForm
    {
        private FluentDesignFormContainer _container;
        private FluentDesignFormControl _formControl;
        private AccordionControl _navigation;

        public FluentDesignFormContainer ControlContainer
        {
            get { return _container; }
            set
            {
                _container = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Fill;
                }
            }
        }

        public FluentDesignFormControl FluentDesignFormControl
        {
            get { return _formControl; }
            set
            {
                _formControl = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Top;
                }
            }
        }

        public AccordionControl NavigationControl
        {
            get { return _navigation; }
            set
            {
                _navigation = value;
                if (value != null)
                {
                    value.Dock = DockStyle.Left;
                }
            }
        }

        // The content container fills what the title bar and the navigation pane leave.
        protected override void OnLoad(EventArgs e)
        {
            _container?.BringToFront();
            base.OnLoad(e);
        }
    }
}
