// Stand-in for DevExpress WinForms: a navigation list of groups and items, drawn as captions and flat
// buttons; a click raises the element's Click and the control's ElementClick.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle
    {
        Group,
        Item,
    }

    public class AccordionElementImageOptions
    {
        public Image Image { get; set; }
        public Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class AccordionControlElement : System.ComponentModel.Component
    {
        private string _text;
        private bool _visible = true;
        private bool _enabled = true;
        private bool _expanded = true;

        public AccordionControlElement()
        {
            Elements = new AccordionControlElementCollection(this, null);
        }

        public AccordionControlElement(ElementStyle style)
            : this()
        {
            Style = style;
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public ElementStyle Style { get; set; } = ElementStyle.Group;
        public AccordionElementImageOptions ImageOptions { get; } = new AccordionElementImageOptions();
        public AccordionControlElementCollection Elements { get; }
        public AccordionControlElement OwnerElement { get; internal set; }
        public AccordionControl AccordionControl { get; internal set; }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                AccordionControl?.RefreshElements();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                AccordionControl?.RefreshElements();
            }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                AccordionControl?.RefreshElements();
            }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                _expanded = value;
                AccordionControl?.RefreshElements();
            }
        }

        public event EventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        internal void Attach(AccordionControl control)
        {
            AccordionControl = control;
            foreach (AccordionControlElement child in Elements)
            {
                child.Attach(control);
            }
        }
    }

    public class AccordionControlElementCollection : Collection<AccordionControlElement>
    {
        private readonly AccordionControlElement _ownerElement;
        private readonly AccordionControl _control;

        public AccordionControlElementCollection(AccordionControlElement ownerElement, AccordionControl control)
        {
            _ownerElement = ownerElement;
            _control = control;
        }

        public void AddRange(AccordionControlElement[] elements)
        {
            foreach (AccordionControlElement element in elements)
            {
                Add(element);
            }
        }

        protected override void InsertItem(int index, AccordionControlElement item)
        {
            item.OwnerElement = _ownerElement;
            base.InsertItem(index, item);
            AccordionControl control = _control ?? _ownerElement?.AccordionControl;
            if (control != null)
            {
                item.Attach(control);
                control.RefreshElements();
            }
        }
    }

    public class ElementClickEventArgs : EventArgs
    {
        public ElementClickEventArgs(AccordionControlElement element)
        {
            Element = element;
        }

        public AccordionControlElement Element { get; }
    }

    public delegate void ElementClickEventHandler(object sender, ElementClickEventArgs e);

    public class AccordionControl : Panel
    {
        private const int RowHeight = 30;

        public AccordionControl()
        {
            Elements = new AccordionControlElementCollection(null, this);
            AutoScroll = true;
            Width = 200;
        }

        public AccordionControlElementCollection Elements { get; }
        public AccordionControlElement SelectedElement { get; set; }

        public event ElementClickEventHandler ElementClick;

        private bool _refreshPending;

        // Rebuilds the rows (after the current event, when shown): a bold caption per group (click folds it),
        // a flat button per item.
        internal void RefreshElements()
        {
            if (!IsHandleCreated)
            {
                Rebuild();
            }
            else if (!_refreshPending)
            {
                _refreshPending = true;
                BeginInvoke(new Action(Rebuild));
            }
        }

        private void Rebuild()
        {
            _refreshPending = false;
            SuspendLayout();
            foreach (Control row in Controls.Cast<Control>().ToList())
            {
                Controls.Remove(row);
                row.Dispose();
            }
            int top = 0;
            foreach (AccordionControlElement element in Elements)
            {
                top = AddRows(element, 0, top);
            }
            ResumeLayout();
        }

        private int AddRows(AccordionControlElement element, int indent, int top)
        {
            if (!element.Visible)
            {
                return top;
            }
            bool group = element.Style == ElementStyle.Group;
            var row = new Button
            {
                Text = element.Text,
                Image = element.ImageOptions.Image,
                ImageAlign = ContentAlignment.MiddleLeft,
                TextImageRelation = TextImageRelation.ImageBeforeText,
                TextAlign = ContentAlignment.MiddleLeft,
                FlatStyle = FlatStyle.Flat,
                Enabled = element.Enabled,
                Bounds = new Rectangle(indent, top, Math.Max(ClientSize.Width - indent, 50), RowHeight),
                Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top,
                Font = group ? new Font(Font, FontStyle.Bold) : Font,
            };
            row.FlatAppearance.BorderSize = 0;
            row.Click += (s, e) => OnElementClick(element);
            Controls.Add(row);
            top += RowHeight;
            if (!group || element.Expanded)
            {
                foreach (AccordionControlElement child in element.Elements)
                {
                    top = AddRows(child, indent + 16, top);
                }
            }
            return top;
        }

        private void OnElementClick(AccordionControlElement element)
        {
            if (element.Style == ElementStyle.Group && element.Elements.Count > 0)
            {
                element.Expanded = !element.Expanded;
            }
            else
            {
                SelectedElement = element;
            }
            element.RaiseClick();
            ElementClick?.Invoke(this, new ElementClickEventArgs(element));
        }
    }
}
