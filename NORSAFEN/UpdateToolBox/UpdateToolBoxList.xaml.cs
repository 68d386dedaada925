using System.Data;
using System.Windows.Controls;
using Services;
using Services.Model;

namespace NORSAFEN.UpdateToolBox
{
    /// <summary>
    /// UpdateToolBoxList.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateToolBoxList : UserControl
    {
        public UpdateToolBoxList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// One item for each local tool whose server row has a higher version.
        /// </summary>
        public void DataBind()
        {
            List.Children.Clear();
            foreach (ToolList tool in LocalService.Instance.GetList())
            {
                DataRow row = DataService.Instance.GetRow(tool.F_ID);
                if (row != null && double.Parse(row["F_Version"].ToString()) > tool.F_Version)
                {
                    UpdateToolBoxListItem item = new UpdateToolBoxListItem();
                    item.DataBind(tool, row);
                    List.Children.Add(item);
                }
            }
        }
    }
}
