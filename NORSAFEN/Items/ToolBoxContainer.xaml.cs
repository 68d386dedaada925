/*
 * Builds the category sidebar: a header, a separator, an all-tools entry and one ToolBoxItem per
 * row of DataService's type table. It keeps exactly one entry selected. Every click goes through
 * item_MouseLeftButtonDown, which moves the selection and forwards the chosen item to
 * SystemDispatcher, and Refresh forwards the current one again.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Services;

namespace NORSAFEN.Items
{
    /// <summary>
    /// ToolBoxContainer.xaml 的交互逻辑
    /// </summary>
    public partial class ToolBoxContainer : UserControl
    {
        public ToolBoxContainer()
        {
            InitializeComponent();
            InitControl();
        }

        private ToolBoxItem CurrentItem;


        private void InitControl()
        {
            var title = new ToolBoxTitle();
            title.Title = "软件分类";
            title.Ico = new BitmapImage(new Uri("../Skin/bg/ico1.png", UriKind.Relative));
            box.Children.Add(title);
            box.Children.Add(new ToolBoxItemSplit());

            int count = 0;
            var tb = new ToolBoxItem();
            tb.MouseLeftButtonDown += item_MouseLeftButtonDown;
            //工具
            tb.Title = "所有工具";
            // A null Row marks this entry as the aggregate of all categories.
            tb.Row = null;
            box.Children.Add(tb);
            var dt = DataService.Instance.GetTypeTable();
            if (dt != null)
            {
                foreach (DataRow row in dt.Rows)
                {
                    var item = new ToolBoxItem();
                    item.MouseLeftButtonDown += item_MouseLeftButtonDown;
                    item.Title = row["F_Name"].ToString();
                    item.Desc = row["F_Count"].ToString();
                    item.Count = int.Parse(row["F_Count"].ToString());
                    item.Row = row;
                    box.Children.Add(item);
                    // Adds each category's F_Count to the all-tools total, so rows of 3 and 5 give
                    // 8. A non-integer value makes int.Parse throw.
                    count += int.Parse(row["F_Count"].ToString());
                }
                tb.Desc = count.ToString();
                tb.Count = count;
            }
            else
            {
                // With no type table, the aggregate entry shows a connection-failure message and a
                // zero count.
                tb.Count = 0;
                tb.Desc ="";
                tb.Title = "无法连接远程服务器";
            }
            // Selects the all-tools entry at startup by calling the click handler directly, and
            // the null event args are never read.
            this.item_MouseLeftButtonDown(tb, null);
        }

        private void item_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (CurrentItem != null)
                CurrentItem.Selected = false;
            var item = sender as ToolBoxItem;
            CurrentItem = item;
            CurrentItem.Selected = true;
            SystemDispatcher.Instance.ToolBoxItemSelect(item);
        }

        public void Refresh()
        {
            // Re-sends the current selection so listeners can reload without changing it.
            SystemDispatcher.Instance.ToolBoxItemSelect(CurrentItem);
        }
    }
}
