// Stand-in for DevExpress WinForms: a frame of pages (panels) showing the selected one.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Navigation
{
    public class NavigationPageBase : Panel
    {
        public string Caption { get; set; }
    }

    public class NavigationPage : NavigationPageBase
    {
    }

    public class NavigationPageCollection
    {
        private readonly NavigationFrame _frame;

        public NavigationPageCollection(NavigationFrame frame)
        {
            _frame = frame;
        }

        public int Count => _frame.PageList.Count;

        public NavigationPageBase this[int index] => _frame.PageList[index];

        public void Add(NavigationPageBase page)
        {
            _frame.AddPage(page);
        }

        public void AddRange(NavigationPageBase[] pages)
        {
            foreach (NavigationPageBase page in pages)
            {
                Add(page);
            }
        }
    }

    public class SelectedPageChangedEventArgs : EventArgs
    {
        public SelectedPageChangedEventArgs(NavigationPageBase oldPage, NavigationPageBase page)
        {
            OldPage = oldPage;
            Page = page;
        }

        public NavigationPageBase OldPage { get; }
        public NavigationPageBase Page { get; }
    }

    public delegate void SelectedPageChangedEventHandler(object sender, SelectedPageChangedEventArgs e);

    public class NavigationFrame : Panel
    {
        private NavigationPageBase _selectedPage;

        internal List<NavigationPageBase> PageList { get; } = new List<NavigationPageBase>();

        public NavigationPageCollection Pages => new NavigationPageCollection(this);

        public NavigationPageBase SelectedPage
        {
            get { return _selectedPage; }
            set
            {
                if (value == null || value == _selectedPage)
                {
                    return;
                }
                AddPage(value);
                NavigationPageBase old = _selectedPage;
                _selectedPage = value;
                foreach (NavigationPageBase page in PageList)
                {
                    page.Visible = page == value;
                }
                value.BringToFront();
                SelectedPageChanged?.Invoke(this, new SelectedPageChangedEventArgs(old, value));
            }
        }

        public event SelectedPageChangedEventHandler SelectedPageChanged;

        internal void AddPage(NavigationPageBase page)
        {
            if (PageList.Contains(page))
            {
                return;
            }
            PageList.Add(page);
            page.Dock = DockStyle.Fill;
            if (page.Parent != this)
            {
                Controls.Add(page);
            }
            if (_selectedPage == null)
            {
                SelectedPage = page;
            }
            else
            {
                page.Visible = false;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is NavigationPageBase page)
            {
                AddPage(page);
            }
        }
    }
}
