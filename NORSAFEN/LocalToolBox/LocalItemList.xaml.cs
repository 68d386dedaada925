using System.Windows.Controls;
using Services;
using Services.Model;

namespace NORSAFEN.LocalToolBox
{
    /// <summary>
    /// LocalItemList.xaml 的交互逻辑
    /// </summary>
    public partial class LocalItemList : UserControl
    {
        public LocalItemList()
        {
            InitializeComponent();
            SystemDispatcher.Instance.LocalToolBoxItemSelectEvent += new SingleDelgate<object>(Instance_LocalToolBoxItemSelectEvent);
        }

        /// <summary>
        /// null shows the downloaded tools; a DesignType shows its items and the add tile.
        /// </summary>
        void Instance_LocalToolBoxItemSelectEvent(object obj)
        {
            this.box.Children.Clear();
            DesignType type = obj as DesignType;
            if (type == null)
            {
                foreach (ToolList tool in LocalService.Instance.GetList())
                {
                    LocalItem item = new LocalItem();
                    item.DataBind(tool);
                    this.box.Children.Add(item);
                }
            }
            else
            {
                foreach (DesignItem child in type.ChildRen.Values)
                {
                    LocalItem item = new LocalItem();
                    item.DataBind(child);
                    this.box.Children.Add(item);
                }
                LocalItemAdd add = new LocalItemAdd();
                add.InitData(type);
                this.box.Children.Add(add);
            }
        }
    }
}
