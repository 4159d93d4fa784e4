// Stand-in for DevExpress WinForms: the popup menu a tree list offers for nodes, columns and its empty area.
using DevExpress.Utils.Menu;

namespace DevExpress.XtraTreeList
{
    public enum TreeListMenuType
    {
        User,
        Column,
        Node,
    }
}

namespace DevExpress.XtraTreeList.Menu
{
    public class TreeListMenu : DXPopupMenu
    {
        public TreeListMenu(TreeList treeList)
        {
            TreeList = treeList;
        }

        public TreeList TreeList { get; }
    }
}
