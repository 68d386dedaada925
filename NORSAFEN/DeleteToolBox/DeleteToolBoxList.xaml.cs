using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Services;
using Services.Model;

namespace NORSAFEN.DeleteToolBox
{
    /// <summary>
    /// DeleteToolBoxList.xaml 的交互逻辑
    /// </summary>
    public partial class DeleteToolBoxList : UserControl
    {
        public DeleteToolBoxList()
        {
            InitializeComponent();
            SystemDispatcher.Instance.DeleteToolBoxItemEvent += new SingleDelgate<ToolList>(Instance_DeleteToolBoxItemEvent);
        }

        /// <summary>
        /// Drops the item of the tool just deleted.
        /// </summary>
        void Instance_DeleteToolBoxItemEvent(ToolList list)
        {
            foreach (DeleteToolBoxListItem item in List.Children.OfType<DeleteToolBoxListItem>().Where(i => i.F_ID == list.F_ID.ToString()).ToList())
            {
                List.Children.Remove(item);
            }
        }

        public void DataBind()
        {
            List.Children.Clear();
            foreach (ToolList tool in LocalService.Instance.GetList())
            {
                DeleteToolBoxListItem item = new DeleteToolBoxListItem();
                item.DataBind(tool);
                List.Children.Add(item);
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("是否确认删除选中的工具", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                foreach (DeleteToolBoxListItem item in List.Children.OfType<DeleteToolBoxListItem>().Where(i => i.IsCheck).ToList())
                {
                    item.Delete();
                }
            }
        }
    }
}
