// Stand-in for DevExpress WinForms: a combo box editor's item list, mirrored into the WinForms combo box.
using System.Collections.ObjectModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : Collection<object>
    {
        private readonly RepositoryItem _owner;

        public ComboBoxItemCollection(RepositoryItem owner)
        {
            _owner = owner;
        }

        private ComboBox Combo => _owner?.OwnerEdit as ComboBox;

        public void AddRange(object[] items)
        {
            foreach (object item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            Combo?.Items.Insert(index, item);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Combo?.Items.RemoveAt(index);
        }

        protected override void SetItem(int index, object item)
        {
            base.SetItem(index, item);
            if (Combo != null)
            {
                Combo.Items[index] = item;
            }
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Combo?.Items.Clear();
        }
    }
}
